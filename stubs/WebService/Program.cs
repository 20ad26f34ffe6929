// Stand-in for the Airshow Pilot web service that 005's WebDbAccess talks to. A plain HTTP server on
// 127.0.0.1: it registers users, takes uploaded competition flights with their log files, ranks them
// by points per event and category, sums season rankings, serves the flight logs, and serves the
// online events, flight programs and populations of its data folder. Every answer is UTF-8 text:
// one row a line, fields separated by tabs. Requests (relative to the service URL):
//   POST register?name=N                 → the new user id; 409 when the name is taken
//   GET  open?event=E[&event=E...]       → 1 (open) or 0 (closed) per event; open = known and its day not past
//   GET  events                          → file names of the open events
//   GET  file?kind=K&name=N              → a file of Data/K (K = Events, FlightPrograms, Populations); 404 if missing
//   POST upload?event=E&user=U           → body: flight row (category, log, time, duration, title, display, points, result),
//                                          then one row per log file (name, base64); 409 when the event is closed
//   GET  ranking?event=E                 → 1/0 (final), then rank, user name and the flight row with the user id first,
//                                          for each user's best flight per category
//   GET  log?event=E&user=U&log=L        → one row per log file (name, base64); 404 if missing
//   GET  season?category=C&season=Y      → 1/0 (final), then rank, user id, user name, points (sum of the best points
//                                          per event of season Y; 0 = all seasons)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace WebService
{
    static class Program
    {
        static readonly string[] Kinds = { "Events", "FlightPrograms", "Populations" };
        static string _data;

        static int Main(string[] pArgs)
        {
            string port = Env("WEBSERVICE_PORT") ?? "50600";
            _data = Env("WEBSERVICE_DATA") ?? Path.Combine(AppContext.BaseDirectory, "Data");
            for (int i = 0; i + 1 < pArgs.Length; i += 2)
            {
                switch (pArgs[i])
                {
                    case "--port": port = pArgs[i + 1]; break;
                    case "--data": _data = pArgs[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + pArgs[i]); return 2;
                }
            }
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("listening on http://127.0.0.1:" + port + "/, data " + _data);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                string answer;
                int status;
                try
                {
                    status = Handle(ctx.Request, out answer);
                }
                catch (Exception ex)
                {
                    status = 500;
                    answer = ex.Message;
                }
                string url = ctx.Request.Url.PathAndQuery;
                Console.WriteLine(ctx.Request.HttpMethod + " " + (url.Length > 100 ? url.Substring(0, 100) + "..." : url) + " -> " + status);
                try
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    ctx.Response.StatusCode = status;
                    ctx.Response.ContentType = "text/plain; charset=utf-8";
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("  answer not sent: " + ex.Message);
                }
            }
        }

        static string Env(string pName)
        {
            string v = Environment.GetEnvironmentVariable(pName);
            return string.IsNullOrEmpty(v) ? null : v;
        }

        static int Handle(HttpListenerRequest pRequest, out string pAnswer)
        {
            NameValueCollection q = pRequest.QueryString;
            pAnswer = "";
            switch (pRequest.Url.Segments.Last())
            {
                case "register":
                    string name = q["name"].Trim();
                    List<string[]> users = Users();
                    if (users.Any(u => string.Equals(u[1], name, StringComparison.OrdinalIgnoreCase)))
                    {
                        pAnswer = "The user name " + name + " is taken.";
                        return 409;
                    }
                    pAnswer = (users.Count + 1).ToString();
                    File.AppendAllText(Path.Combine(_data, "Users.txt"), pAnswer + "\t" + name + "\n");
                    return 200;
                case "open":
                    pAnswer = Rows(q.GetValues("event").Select(e => IsOpen(e) ? "1" : "0"));
                    return 200;
                case "events":
                    pAnswer = Rows(Directory.GetFiles(Path.Combine(_data, "Events"), "*.xml").Select(Path.GetFileName).Where(IsOpen).OrderBy(e => e));
                    return 200;
                case "file":
                    string file = Path.Combine(_data, Kinds.Single(k => k == q["kind"]), Path.GetFileName(q["name"]));
                    if (!File.Exists(file))
                        return 404;
                    pAnswer = File.ReadAllText(file);
                    return 200;
                case "upload":
                    return Upload(q["event"], int.Parse(q["user"]), new StreamReader(pRequest.InputStream, Encoding.UTF8).ReadToEnd(), out pAnswer);
                case "ranking":
                    pAnswer = Rows(new[] { IsOpen(q["event"]) ? "0" : "1" }.Concat(Ranking(q["event"])));
                    return 200;
                case "log":
                    string dir = Path.Combine(FlightsDir(q["event"]), int.Parse(q["user"]) + "_" + Path.GetFileName(q["log"]));
                    if (!Directory.Exists(dir))
                        return 404;
                    pAnswer = Rows(Directory.GetFiles(dir).Select(f => Path.GetFileName(f) + "\t" + Convert.ToBase64String(File.ReadAllBytes(f))));
                    return 200;
                case "season":
                    int season = int.Parse(q["season"]);
                    bool final = season != 0 && season < DateTime.UtcNow.Year;
                    pAnswer = Rows(new[] { final ? "1" : "0" }.Concat(Season(q["category"], season)));
                    return 200;
            }
            return 404;
        }

        static string Rows(IEnumerable<string> pRows)
        {
            return string.Join("\n", pRows);
        }

        /// <summary>Rows: id, name.</summary>
        static List<string[]> Users()
        {
            string file = Path.Combine(_data, "Users.txt");
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToList() : new List<string[]>();
        }

        /// <summary>An event is open while it is known and its day (the file name's yyyy-MM-dd) has not passed.</summary>
        static bool IsOpen(string pEvent)
        {
            pEvent = Path.GetFileName(pEvent);
            return File.Exists(Path.Combine(_data, "Events", pEvent))
                && DateTime.ParseExact(pEvent.Substring(0, 10), "yyyy-MM-dd", CultureInfo.InvariantCulture) >= DateTime.UtcNow.Date;
        }

        static string FlightsDir(string pEvent)
        {
            return Path.Combine(_data, "Flights", Path.GetFileNameWithoutExtension(pEvent));
        }

        /// <summary>Keeps the log files in Flights/&lt;event&gt;/&lt;user&gt;_&lt;log&gt;/ and the flight row beside them (.txt).</summary>
        static int Upload(string pEvent, int pUserId, string pBody, out string pAnswer)
        {
            pAnswer = "";
            if (!Users().Any(u => u[0] == pUserId.ToString()))
            {
                pAnswer = "The user id " + pUserId + " is not registered.";
                return 403;
            }
            if (!IsOpen(pEvent))
            {
                pAnswer = "The event is closed.";
                return 409;
            }
            string[] lines = pBody.Split('\n', StringSplitOptions.RemoveEmptyEntries);
            string dir = Path.Combine(FlightsDir(pEvent), pUserId + "_" + Path.GetFileName(lines[0].Split('\t')[1]));
            Directory.CreateDirectory(dir);
            foreach (string line in lines.Skip(1))
            {
                string[] f = line.Split('\t');
                File.WriteAllBytes(Path.Combine(dir, Path.GetFileName(f[0])), Convert.FromBase64String(f[1]));
            }
            File.WriteAllText(dir + ".txt", pUserId + "\t" + lines[0]);
            return 200;
        }

        /// <summary>Each user's best flight per category of the event; rows: user, category, log, time, duration, title, display, points, result.</summary>
        static IEnumerable<string[]> BestFlights(string pEventDir)
        {
            return Directory.GetFiles(pEventDir, "*.txt").Select(f => File.ReadAllText(f).Split('\t'))
                .GroupBy(r => r[0] + "\t" + r[1])
                .Select(g => g.OrderByDescending(r => int.Parse(r[7])).First());
        }

        /// <summary>Rows: rank, user name, flight row; equal points share a rank (90, 80, 80, 70 → 1, 2, 2, 4).</summary>
        static IEnumerable<string> Ranking(string pEvent)
        {
            string dir = FlightsDir(pEvent);
            if (!Directory.Exists(dir))
                return new string[0];
            Dictionary<string, string> names = Users().ToDictionary(u => u[0], u => u[1]);
            string[][] best = BestFlights(dir).ToArray();
            return best.OrderBy(r => r[1]).ThenByDescending(r => int.Parse(r[7]))
                .Select(r => (1 + best.Count(o => o[1] == r[1] && int.Parse(o[7]) > int.Parse(r[7]))) + "\t" + names[r[0]] + "\t" + string.Join("\t", r));
        }

        /// <summary>Rows: rank, user id, user name, points.</summary>
        static IEnumerable<string> Season(string pCategory, int pSeason)
        {
            string flights = Path.Combine(_data, "Flights");
            if (!Directory.Exists(flights))
                return new string[0];
            Dictionary<string, int> points = Directory.GetDirectories(flights)
                .Where(d => pSeason == 0 || Path.GetFileName(d).StartsWith(pSeason + "-"))
                .SelectMany(BestFlights).Where(r => r[1] == pCategory)
                .GroupBy(r => r[0]).ToDictionary(g => g.Key, g => g.Sum(r => int.Parse(r[7])));
            Dictionary<string, string> names = Users().ToDictionary(u => u[0], u => u[1]);
            return points.OrderByDescending(p => p.Value)
                .Select(p => (1 + points.Count(o => o.Value > p.Value)) + "\t" + p.Key + "\t" + names[p.Key] + "\t" + p.Value);
        }
    }
}
