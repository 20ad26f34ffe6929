// Stand-in for the flight simulator (FSX with SimConnect) that the recorder 006 talks to through
// sz.SimConnectUtils.SimConnectHandler. It listens on the loopback address, keeps the user
// aircraft's state, flies it from a script of timed steps, sends key and system events, answers
// data requests, keeps the objects that clients create, shows texts by logging them, and
// saves/loads flights. Its script language is in the README (stubs/FlightSimulator). Protocol:
// one line a message, fields separated by blanks, numbers with a decimal point.
//   client -> HELLO name | SUBKEY/UNSUBKEY key | EVENT objectId name data | TEXT color static seconds text
//             CREATE req lat lon alt hdg pitch bank onGround title | REMOVE id | SETPOS id lat lon alt hdg pitch bank
//             (id 0 = user aircraft) | REQDATA req ms (ms <= 0: one sample) | STOPDATA req | SAVE file | LOAD file
//   <- sim    CREATED req id (0 = refused) | KEY name data | SYS Sim|SimStop|Paused 0/1 | QUIT
//             DATA req lat lon alt hdg pitch bank onGround slew rate paused vs title
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace FlightSimulator
{
    class SimObject
    {
        public int Id;
        public string Title;
        public double Lat, Lon, Alt, Hdg, Pitch, Bank;
        public bool OnGround;
        public Client Owner;
    }

    class Client
    {
        public int Id;
        public string Name = "";
        public TcpClient Tcp;
        public StreamWriter Writer;
        public readonly HashSet<string> Keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>request id → (interval ms, next due in s); interval ≤ 0 = one sample.</summary>
        public readonly Dictionary<int, double[]> Requests = new Dictionary<int, double[]>();

        public void Send(string pLine)
        {
            try
            {
                lock (this)
                {
                    Writer.WriteLine(pLine);
                    Writer.Flush();
                }
            }
            catch (Exception)
            {
            }
        }
    }

    static class Program
    {
        const double EarthRadiusFt = 20902231d;
        const double FtPerSecPerKt = 1.68780986d;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static readonly object Lock = new object();
        static readonly Stopwatch Clock = Stopwatch.StartNew();
        static readonly List<Client> Clients = new List<Client>();
        static readonly SortedDictionary<int, SimObject> Objects = new SortedDictionary<int, SimObject>();
        static HashSet<string> _titles;
        static TextWriter _log;
        static int _nextObjectId = 1, _nextClientId = 1, _firstIdSinceKey = 1;
        static double _lastTick, _waitTimeoutSec = 60;
        static volatile bool _quit;

        // The user aircraft.
        static double Lat, Lon, Alt, Hdg, Pitch, Bank, SpeedKts, VsFpm, TurnDps, SimRate = 1;
        static bool OnGround = true, Slew, Paused;
        static string Title = "Stand-in Extra 300";

        static int Main(string[] pArgs)
        {
            string port = Env("FLIGHTSIM_PORT"), script = Env("FLIGHTSIM_SCRIPT"), log = Env("FLIGHTSIM_LOG");
            string content = Env("FLIGHTSIM_CONTENT") ?? Path.Combine(AppContext.BaseDirectory, "Content");
            string flight = null;
            for (int i = 0; i + 1 < pArgs.Length; i += 2)
            {
                switch (pArgs[i])
                {
                    case "--port": port = pArgs[i + 1]; break;
                    case "--script": script = pArgs[i + 1]; break;
                    case "--log": log = pArgs[i + 1]; break;
                    case "--content": content = pArgs[i + 1]; break;
                    case "--flight": flight = pArgs[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + pArgs[i]); return 2;
                }
            }
            // With a log file nothing goes to stdout: a program that starts us may use its stdout.
            _log = log != null ? new StreamWriter(log, true) { AutoFlush = true } : Console.Out;
            ReadTitles(content);
            if (flight != null)
                LoadFlight(flight);

            TcpListener listener = new TcpListener(IPAddress.Loopback, port != null ? int.Parse(port) : 50500);
            listener.Start();
            Log("listening on " + listener.LocalEndpoint + ", script " + (script ?? "(none)"));
            new Thread(() => AcceptLoop(listener)) { IsBackground = true }.Start();

            if (script != null)
            {
                foreach (string raw in File.ReadAllLines(script))
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#"))
                        continue;
                    Log("script: " + line);
                    RunStep(line);
                    if (_quit)
                        break;
                }
                Log("script end");
            }
            while (!_quit)
                Wait(1);
            listener.Stop();
            return 0;
        }

        static string Env(string pName)
        {
            string v = Environment.GetEnvironmentVariable(pName);
            return string.IsNullOrEmpty(v) ? null : v;
        }

        static void Log(string pText)
        {
            lock (_log)
                _log.WriteLine(Clock.Elapsed.TotalSeconds.ToString("F3", Inv).PadLeft(9) + " " + pText);
        }

        static string F(double pValue)
        {
            return pValue.ToString("0.#######", Inv);
        }

        static double D(string pText)
        {
            return double.Parse(pText, Inv);
        }

        /// <summary>Installed titles: the title= lines of Content/SimObjects/*/*/object.cfg.</summary>
        static void ReadTitles(string pContent)
        {
            string root = Path.Combine(pContent, "SimObjects");
            if (!Directory.Exists(root))
            {
                Log("no content folder " + root + ": every title is accepted");
                return;
            }
            _titles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string cfg in Directory.GetFiles(root, "object.cfg", SearchOption.AllDirectories))
                foreach (string line in File.ReadAllLines(cfg))
                    if (line.Trim().StartsWith("title=", StringComparison.OrdinalIgnoreCase))
                        _titles.Add(line.Trim().Substring(6).Trim());
            Log(_titles.Count + " objects installed (" + root + ")");
        }

        #region Script

        static void RunStep(string pLine)
        {
            string[] a = pLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            string rest = pLine.Substring(a[0].Length).Trim();
            lock (Lock)
            {
                switch (a[0])
                {
                    case "title": Title = rest; return;
                    case "pos": Lat = D(a[1]); Lon = D(a[2]); Alt = D(a[3]); Hdg = D(a[4]); return;
                    case "attitude": Pitch = D(a[1]); Bank = D(a[2]); return;
                    case "speed": SpeedKts = D(a[1]); return;
                    case "vs": VsFpm = D(a[1]); return;
                    case "turn": TurnDps = D(a[1]); return;
                    case "ground": OnGround = a[1] == "1"; return;
                    case "slew": Slew = a[1] == "1"; return;
                    case "rate": SimRate = D(a[1]); return;
                    case "pause": SetPaused(a[1] == "1"); return;
                    case "timeout": _waitTimeoutSec = D(a[1]); return;
                    case "lineup": Lineup(D(a[1]), rest.Substring(a[1].Length).Trim()); return;
                    case "key": SendKey(a[1], a.Length > 2 ? a[2] : "0"); return;
                    case "event": Broadcast("SYS " + a[1]); return;
                    case "quit": Quit(); return;
                }
            }
            switch (a[0])
            {
                case "wait": Wait(D(a[1])); return;
                case "waitfor":
                    string what = a[1], arg = rest.Substring(what.Length).Trim();
                    Func<bool> cond;
                    if (what == "key")
                        cond = () => Clients.Exists(c => c.Keys.Contains(arg));
                    else if (what == "data")
                        cond = () => Clients.Exists(c => c.Requests.Count > 0);
                    else if (what == "object")
                        cond = () => { SimObject o = FindObject(arg); return o != null && o.Id >= _firstIdSinceKey; };
                    else
                        break;
                    double end = Clock.Elapsed.TotalSeconds + _waitTimeoutSec;
                    while (true)
                    {
                        lock (Lock)
                            if (cond())
                                return;
                        if (Clock.Elapsed.TotalSeconds > end)
                        {
                            Log("TIMEOUT waiting for " + what + " " + arg);
                            return;
                        }
                        Wait(0.02);
                    }
            }
            Log("unknown step: " + pLine);
        }

        /// <summary>Lets the simulation run for pSec seconds of real time.</summary>
        static void Wait(double pSec)
        {
            double end = Clock.Elapsed.TotalSeconds + pSec;
            do
            {
                Tick();
                Thread.Sleep(10);
            } while (Clock.Elapsed.TotalSeconds < end && !_quit);
        }

        /// <summary>
        /// The aircraft moves only by the scripted ground speed, turn rate and vertical speed,
        /// scaled by elapsed time times SimRate. Unlike the real simulator, there is no flight
        /// model: pitch, bank and OnGround never change the path, and altitude keeps following
        /// VsFpm even while OnGround is set.
        /// </summary>
        static void Tick()
        {
            lock (Lock)
            {
                double now = Clock.Elapsed.TotalSeconds;
                double dt = (now - _lastTick) * SimRate;
                _lastTick = now;
                if (!Paused && !Slew)
                {
                    Hdg = Norm360(Hdg + TurnDps * dt);
                    Dest(Lat, Lon, Hdg, SpeedKts * FtPerSecPerKt * dt, out Lat, out Lon);
                    Alt += VsFpm / 60d * dt;
                }
                foreach (Client c in Clients)
                    foreach (KeyValuePair<int, double[]> r in new List<KeyValuePair<int, double[]>>(c.Requests))
                        if (now >= r.Value[1])
                        {
                            string line = "DATA " + r.Key + " " + F(Lat) + " " + F(Lon) + " " + F(Alt) + " " + F(Hdg) + " " +
                                F(Pitch) + " " + F(Bank) + " " + B(OnGround) + " " + B(Slew) + " " + F(SimRate) + " " +
                                B(Paused) + " " + F(Paused || Slew ? 0 : VsFpm) + " " + Title;
                            if (r.Value[1] == 0 || r.Value[0] <= 0)
                                Log("c" + c.Id + " <- " + line + (r.Value[0] > 0 ? "  (first sample, then every " + r.Value[0] + " ms)" : ""));
                            c.Send(line);
                            if (r.Value[0] <= 0)
                                c.Requests.Remove(r.Key);
                            else
                                r.Value[1] = Math.Max(r.Value[1] == 0 ? now : r.Value[1], now - 1) + r.Value[0] / 1000d;
                        }
            }
        }

        static string B(bool pValue)
        {
            return pValue ? "1" : "0";
        }

        static SimObject FindObject(string pTitle)
        {
            SimObject found = null;
            foreach (SimObject o in Objects.Values)
                if (string.Equals(o.Title, pTitle, StringComparison.OrdinalIgnoreCase))
                    found = o;
            return found;
        }

        /// <summary>Puts the aircraft pDistFt before the newest object titled pTitle, on its heading, level.</summary>
        static void Lineup(double pDistFt, string pTitle)
        {
            SimObject o = FindObject(pTitle);
            if (o == null)
            {
                Log("lineup: no object " + pTitle);
                return;
            }
            Dest(o.Lat, o.Lon, Norm360(o.Hdg + 180), pDistFt, out Lat, out Lon);
            Alt = o.Alt;
            Hdg = o.Hdg;
            Pitch = 0;
            VsFpm = 0;
            TurnDps = 0;
            Bank = Math.Abs(Bank) > 90 ? 180 : 0;
            Log("lineup: " + pDistFt + " ft before object " + o.Id + " " + o.Title + " -> " + F(Lat) + " " + F(Lon) + " " + F(Alt) + " hdg " + F(Hdg));
        }

        static void SendKey(string pName, string pData)
        {
            _firstIdSinceKey = _nextObjectId;
            int n = 0;
            foreach (Client c in Clients)
                if (c.Keys.Contains(pName))
                {
                    c.Send("KEY " + pName + " " + pData);
                    n++;
                }
            Log("key " + pName + " sent to " + n + " client(s)");
        }

        static void SetPaused(bool pPaused)
        {
            Paused = pPaused;
            Broadcast("SYS Paused " + B(pPaused));
        }

        static void Broadcast(string pLine)
        {
            foreach (Client c in Clients)
                c.Send(pLine);
            Log("to " + Clients.Count + " client(s): " + pLine);
        }

        static void Quit()
        {
            Broadcast("QUIT");
            foreach (Client c in Clients)
                c.Tcp.Close();
            Clients.Clear();
            _quit = true;
        }

        static double Norm360(double pDeg)
        {
            pDeg %= 360d;
            return pDeg < 0 ? pDeg + 360d : pDeg;
        }

        /// <summary>Great-circle destination from a position, a heading and a distance.</summary>
        static void Dest(double pLat, double pLon, double pHdg, double pDistFt, out double pLat2, out double pLon2)
        {
            double d = pDistFt / EarthRadiusFt, la = pLat * Math.PI / 180, lo = pLon * Math.PI / 180, h = pHdg * Math.PI / 180;
            double la2 = Math.Asin(Math.Sin(la) * Math.Cos(d) + Math.Cos(la) * Math.Sin(d) * Math.Cos(h));
            double lo2 = lo + Math.Atan2(Math.Sin(h) * Math.Sin(d) * Math.Cos(la), Math.Cos(d) - Math.Sin(la) * Math.Sin(la2));
            pLat2 = la2 * 180 / Math.PI;
            pLon2 = (lo2 * 180 / Math.PI + 540) % 360 - 180;
        }

        #endregion

        #region Clients

        static void AcceptLoop(TcpListener pListener)
        {
            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = pListener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Client c = new Client { Tcp = tcp, Writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { NewLine = "\n" } };
                lock (Lock)
                {
                    c.Id = _nextClientId++;
                    Clients.Add(c);
                }
                Log("c" + c.Id + " connected");
                new Thread(() => ClientLoop(c)) { IsBackground = true }.Start();
            }
        }

        static void ClientLoop(Client pClient)
        {
            try
            {
                StreamReader reader = new StreamReader(pClient.Tcp.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Log("c" + pClient.Id + " -> " + line);
                    lock (Lock)
                        Handle(pClient, line);
                }
            }
            catch (Exception)
            {
            }
            lock (Lock)
            {
                if (!Clients.Remove(pClient))
                    return;
                foreach (SimObject o in new List<SimObject>(Objects.Values))
                    if (o.Owner == pClient)
                        Objects.Remove(o.Id);
                pClient.Tcp.Close();
            }
            Log("c" + pClient.Id + " disconnected; its objects removed");
        }

        static void Handle(Client pClient, string pLine)
        {
            string[] a = pLine.Split(' ');
            switch (a[0])
            {
                case "HELLO":
                    pClient.Name = pLine.Substring(5).Trim();
                    return;
                case "SUBKEY":
                    pClient.Keys.Add(a[1]);
                    return;
                case "UNSUBKEY":
                    pClient.Keys.Remove(a[1]);
                    return;
                // Only SLEW_ON, SLEW_OFF, PAUSE_ON and PAUSE_OFF have an effect here; every other
                // event name is only logged, unlike the real simulator, which acts on its whole
                // set of key events.
                case "EVENT":
                    switch (a[2])
                    {
                        case "SLEW_ON": Slew = true; break;
                        case "SLEW_OFF": Slew = false; break;
                        case "PAUSE_ON": SetPaused(true); break;
                        case "PAUSE_OFF": SetPaused(false); break;
                        default: Log("event " + a[2] + " ignored"); break;
                    }
                    return;
                case "TEXT":
                    // TEXT color static seconds text
                    string[] t = pLine.Split(new char[] { ' ' }, 5);
                    Log("SHOW [" + t[1] + (t[2] == "1" ? "" : ", scrolling") + "] " + (t.Length > 4 ? t[4] : ""));
                    return;
                case "CREATE":
                    {
                        string title = string.Join(" ", a, 9, a.Length - 9);
                        int id = 0;
                        if (_titles == null || _titles.Contains(title))
                        {
                            id = _nextObjectId++;
                            Objects[id] = new SimObject
                            {
                                Id = id, Title = title, Lat = D(a[2]), Lon = D(a[3]), Alt = D(a[4]), Hdg = D(a[5]),
                                Pitch = D(a[6]), Bank = D(a[7]), OnGround = a[8] == "1", Owner = pClient
                            };
                            Log("object " + id + " created: " + title + " (" + Objects.Count + " objects)");
                        }
                        else
                            Log("object refused, title not installed: " + title);
                        pClient.Send("CREATED " + a[1] + " " + id);
                        return;
                    }
                case "REMOVE":
                    {
                        int id = int.Parse(a[1]);
                        SimObject o;
                        if (Objects.TryGetValue(id, out o))
                        {
                            Objects.Remove(id);
                            Log("object " + id + " removed: " + o.Title + " (" + Objects.Count + " objects)");
                        }
                        return;
                    }
                case "SETPOS":
                    {
                        int id = int.Parse(a[1]);
                        SimObject o;
                        if (id == 0)
                        {
                            Lat = D(a[2]); Lon = D(a[3]); Alt = D(a[4]); Hdg = D(a[5]); Pitch = D(a[6]); Bank = D(a[7]);
                        }
                        else if (Objects.TryGetValue(id, out o))
                        {
                            o.Lat = D(a[2]); o.Lon = D(a[3]); o.Alt = D(a[4]); o.Hdg = D(a[5]); o.Pitch = D(a[6]); o.Bank = D(a[7]);
                        }
                        return;
                    }
                case "REQDATA":
                    pClient.Requests[int.Parse(a[1])] = new double[] { D(a[2]), 0 };
                    return;
                case "STOPDATA":
                    pClient.Requests.Remove(int.Parse(a[1]));
                    return;
                case "SAVE":
                    SaveFlight(pLine.Substring(5));
                    return;
                case "LOAD":
                    LoadFlight(pLine.Substring(5));
                    Broadcast("SYS Sim");
                    return;
            }
            Log("unknown message: " + pLine);
        }

        #endregion

        #region Flight files

        /// <summary>
        /// Writes ten flat key=value lines, with positions in decimal degrees. This differs from
        /// the real simulator's flight files, which are divided into sections and hold much more of
        /// the simulation state.
        /// </summary>
        static void SaveFlight(string pFile)
        {
            File.WriteAllLines(pFile, new string[]
            {
                "; stand-in flight simulator flight",
                "title=" + Title, "lat=" + F(Lat), "lon=" + F(Lon), "alt=" + F(Alt), "hdg=" + F(Hdg),
                "pitch=" + F(Pitch), "bank=" + F(Bank), "speed=" + F(SpeedKts), "vs=" + F(VsFpm),
                "ground=" + B(OnGround)
            });
            Log("flight saved: " + pFile);
        }

        /// <summary>
        /// Reads only the ten keys that SaveFlight writes, matched case-sensitively. Other lines,
        /// and lines without '=', are skipped, so a real simulator flight file would not restore
        /// its state here.
        /// </summary>
        static void LoadFlight(string pFile)
        {
            if (!File.Exists(pFile))
            {
                Log("flight not found: " + pFile);
                return;
            }
            foreach (string line in File.ReadAllLines(pFile))
            {
                int i = line.IndexOf('=');
                if (i < 0)
                    continue;
                string k = line.Substring(0, i), v = line.Substring(i + 1);
                switch (k)
                {
                    case "title": Title = v; break;
                    case "lat": Lat = D(v); break;
                    case "lon": Lon = D(v); break;
                    case "alt": Alt = D(v); break;
                    case "hdg": Hdg = D(v); break;
                    case "pitch": Pitch = D(v); break;
                    case "bank": Bank = D(v); break;
                    case "speed": SpeedKts = D(v); break;
                    case "vs": VsFpm = D(v); break;
                    case "ground": OnGround = v == "1"; break;
                }
            }
            Log("flight loaded: " + pFile);
        }

        #endregion
    }
}
