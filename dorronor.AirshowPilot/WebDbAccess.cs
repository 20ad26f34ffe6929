using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;

using dorronor.AirshowPilotDataLib;
using dorronor.AirshowPilotEvalLib;
using sz.UI;
using sz.Utils;
using static dorronor.Aerobatics.AeroFigures;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// Client of the web service at the WebServiceUrl setting (plain HTTP; answers are UTF-8 rows of
    /// tab-separated fields). Events are named by their FileName. Before the internet is used the
    /// user is asked (AskBeforeUsingInternet), once per call or once per usage group; on a refusal
    /// no request is sent and the call returns its "nothing" value.
    /// </summary>
    internal class WebDbAccess : INotifyPropertyChanged
    {
        public enum RegisterUserRc { UserNameRegistered, UserNameAlreadyExists, InternetUsageDenied }

        private readonly Uri _url;
        private int _nrUploads;
        private bool _inGroup;
        private bool? _groupAllowed;

        public WebDbAccess(string pUrl)
        {
            _url = new Uri(pUrl);
        }

        /// <summary>Asks the user (OK/Cancel) before the internet is used; set by the main window.</summary>
        public Func<string, DialogResult> ShowQuestion { get; set; }

        /// <summary>True while flights are being uploaded in the background (raises PropertyChanged).</summary>
        public bool AreUploadsInProgress
        {
            get { return _nrUploads > 0; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>A background upload failed; value = the error text.</summary>
        public event EventHandler<EventArgsString> UploadFlightCompletedWithError;

        /// <summary>The calls up to FinishInternetUsageGroup ask the user once.</summary>
        public void BeginInternetUsageGroup()
        {
            _inGroup = true;
            _groupAllowed = null;
        }

        public void FinishInternetUsageGroup()
        {
            _inGroup = false;
            _groupAllowed = null;
        }

        public RegisterUserRc RegisterUser(string pUserName, out int pUserId)
        {
            pUserId = 0;
            if (!IsInternetUsageAllowed())
            {
                return RegisterUserRc.InternetUsageDenied;
            }
            string answer;
            HttpStatusCode status = Send("register?name=" + Uri.EscapeDataString(pUserName), "", out answer);
            if (status == HttpStatusCode.Conflict)
            {
                return RegisterUserRc.UserNameAlreadyExists;
            }
            pUserId = int.Parse(Check(status, answer));
            return RegisterUserRc.UserNameRegistered;
        }

        /// <summary>Null when the user refuses to go online.</summary>
        public bool? CheckEventOpen(FlightEventOnline pEvent)
        {
            if (!IsInternetUsageAllowed())
            {
                return null;
            }
            return Get("open?event=" + Uri.EscapeDataString(pEvent.FileName))[0] == "1";
        }

        /// <summary>Open flags by position of the events; empty = not known.</summary>
        public bool[] CheckEventsOpen(FlightEventOnline[] pEvents)
        {
            if (!IsInternetUsageAllowed())
            {
                return new bool[0];
            }
            return Get("open?" + string.Join("&", pEvents.Select(e => "event=" + Uri.EscapeDataString(e.FileName))))
                .Select(r => r == "1").ToArray();
        }

        /// <summary>
        /// Sends the flight with its log files in the background; the flight is InProgress meanwhile,
        /// then Yes, or No again after an error (UploadFlightCompletedWithError).
        /// </summary>
        public void UploadFlightAsync(FlightEventOnline pEvent, FlightFlownByMe pFlight, string pUserName, int pUserId)
        {
            if (!IsInternetUsageAllowed())
            {
                return;
            }
            string query = "upload?event=" + Uri.EscapeDataString(pEvent.FileName) + "&user=" + pUserId;
            string row = string.Join("\t", pFlight.FigureCategory, pFlight.FlightLogName,
                pFlight.DateTimeLocal.ToUniversalTime().ToString("o"), pFlight.Duration.TotalSeconds.ToString(CultureInfo.InvariantCulture),
                pFlight.AircraftTitle, pFlight.AircraftDisplayName, pFlight.PointsGot, ToBase64(pFlight.FlightResult));
            string logDir = pFlight.FlightLogDirectory;

            pEvent.SetFlightUploaded(pFlight, FlightFlownByMe.Uploaded.InProgress);
            SetNrUploads(_nrUploads + 1);
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, e) =>
            {
                IEnumerable<string> files = Directory.GetFiles(logDir).Select(f => Path.GetFileName(f) + "\t" + Convert.ToBase64String(File.ReadAllBytes(f)));
                string answer;
                Check(Send(query, string.Join("\n", new[] { row }.Concat(files)), out answer), answer);
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                pEvent.SetFlightUploaded(pFlight, e.Error == null ? FlightFlownByMe.Uploaded.Yes : FlightFlownByMe.Uploaded.No);
                SetNrUploads(_nrUploads - 1);
                if (e.Error != null && UploadFlightCompletedWithError != null)
                {
                    UploadFlightCompletedWithError(this, new EventArgsString(e.Error.Message));
                }
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Replaces the event's best flights by the server's ranking (each user's best flight per
        /// category), marks mine and gives my flight its rank; my flights that it does not list lose theirs.
        /// </summary>
        public void DownloadEventRankings(FlightEventOnline pEvent, int pUserId)
        {
            if (!IsInternetUsageAllowed())
            {
                return;
            }
            string[] rows = Get("ranking?event=" + Uri.EscapeDataString(pEvent.FileName));
            List<FlightFlownBest> flights = new List<FlightFlownBest>();
            foreach (string row in rows.Skip(1))
            {
                // rank, user name, user id, category, log, time, duration, title, display, points, result
                string[] f = row.Split('\t');
                Category cat = (Category)Enum.Parse(typeof(Category), f[3]);
                FlightFlownBest flt = new FlightFlownBest(pEvent.FlightPrograms.First(p => p.FigureCategory == cat), f[4],
                    DateTime.Parse(f[5], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind), TimeSpan.FromSeconds(double.Parse(f[6], CultureInfo.InvariantCulture)),
                    f[7], f[8], f[1], int.Parse(f[2]), (FlightAnalyseResult)FromBase64(f[10]));
                flt.RankSet = int.Parse(f[0]);
                if (flt.UserId == pUserId)
                {
                    flt.IsMyFlightFlag = FlightFlownBest.IsMyFlight.Yes;
                    pEvent.SetFlightRank(flt.FlightLogName, flt.Rank.Value);
                }
                flights.Add(flt);
            }
            foreach (FlightFlownByMe myFlt in pEvent.MyFlights.Where(m => m.Rank != null && !flights.Any(f => f.IsMyFlightFlag == FlightFlownBest.IsMyFlight.Yes && f.FlightLogName == m.FlightLogName)).ToList())
            {
                pEvent.SetFlightRank(myFlt, null);
            }
            pEvent.BestFlights.RaiseListChangedEvents = false;
            pEvent.BestFlights.Clear();
            flights.ForEach(pEvent.BestFlights.Add);
            pEvent.BestFlights.RaiseListChangedEvents = true;
            pEvent.BestFlights.ResetBindings();

            bool isFinal = rows[0] == "1";
            if (isFinal && !pEvent.AreBestFlightsFinal)
            {
                pEvent.IsRankingNew = true;
            }
            pEvent.AreBestFlightsFinal = isFinal;
        }

        /// <summary>Writes the log files of another pilot's flight into its FlightLogDirectory.</summary>
        public void DownloadFlightLog(FlightEventOnline pEvent, FlightFlownBest pFlight)
        {
            if (!IsInternetUsageAllowed())
            {
                return;
            }
            string[] rows = Get("log?event=" + Uri.EscapeDataString(pEvent.FileName) + "&user=" + pFlight.UserId
                + "&log=" + Uri.EscapeDataString(pFlight.FlightLogName));
            Directory.CreateDirectory(pFlight.FlightLogDirectory);
            foreach (string row in rows)
            {
                string[] f = row.Split('\t');
                File.WriteAllBytes(Path.Combine(pFlight.FlightLogDirectory, f[0]), Convert.FromBase64String(f[1]));
            }
        }

        /// <summary>The season's points per pilot of one category; season 0 = all seasons. Null when refused.</summary>
        public SeasonRanking DownloadSeasonRanking(Category pCategory, int pSeasonId, int pUserId)
        {
            if (!IsInternetUsageAllowed())
            {
                return null;
            }
            string[] rows = Get("season?category=" + pCategory + "&season=" + pSeasonId);
            // rank, user id, user name, points
            SeasonRank[] ranks = rows.Skip(1).Select(r => r.Split('\t'))
                .Select(f => new SeasonRank(int.Parse(f[1]), f[2], int.Parse(f[3]), int.Parse(f[0]), int.Parse(f[1]) == pUserId)).ToArray();
            bool isFinal = rows[0] == "1";
            return new SeasonRanking(pCategory, pSeasonId, ranks, isFinal, isFinal ? (DateTime?)null : DateTime.Now);
        }

        /// <summary>The open online events that the server has beyond pKnownEvents.</summary>
        public FlightEventOnline[] GetNewEvents(FlightEventOnline[] pKnownEvents)
        {
            if (!IsInternetUsageAllowed())
            {
                return new FlightEventOnline[0];
            }
            return Get("events").Except(pKnownEvents.Select(e => e.FileName))
                .Select(name => FlightEventOnline.Parse(GetFile("Events", name))).ToArray();
        }

        /// <summary>Flight program file name → its XML, for the names the server has.</summary>
        public Dictionary<string, string> GetFlightProgramXmlStrings(string[] pFlightProgFilenames)
        {
            Dictionary<string, string> xmls = new Dictionary<string, string>();
            if (!IsInternetUsageAllowed())
            {
                return xmls;
            }
            foreach (string name in pFlightProgFilenames)
            {
                string xml = GetFile("FlightPrograms", name);
                if (xml != null)
                {
                    xmls[name] = xml;
                }
            }
            return xmls;
        }

        /// <summary>The populations the server has of pPopulationFilenames, infos and XML paired by index.</summary>
        public void GetPopulationXmlStrings(string[] pPopulationFilenames, out PopulationInfo[] pPopulationInfos, out string[] pXmlStrings)
        {
            List<PopulationInfo> infos = new List<PopulationInfo>();
            List<string> xmls = new List<string>();
            if (IsInternetUsageAllowed())
            {
                foreach (string name in pPopulationFilenames)
                {
                    string xml = GetFile("Populations", name);
                    if (xml != null)
                    {
                        infos.Add(new PopulationInfo(name, PopulationInfo.SourceType.download));
                        xmls.Add(xml);
                    }
                }
            }
            pPopulationInfos = infos.ToArray();
            pXmlStrings = xmls.ToArray();
        }

        /// <summary>Asks unless the user switched the question off; within a group only the first call asks.</summary>
        private bool IsInternetUsageAllowed()
        {
            if (!AppData.AppOptions.AskBeforeUsingInternet)
            {
                return true;
            }
            if (_groupAllowed.HasValue)
            {
                return _groupAllowed.Value;
            }
            // Before the main window exists (start-up) the question comes as a message box.
            string question = MsgMgr.getMsg("101AskUsingInternet");
            DialogResult rc = ShowQuestion != null ? ShowQuestion(question)
                : MessageBox.Show(question, MsgMgr.getMsg("100FormTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (_inGroup)
            {
                _groupAllowed = rc == DialogResult.OK;
            }
            return rc == DialogResult.OK;
        }

        /// <summary>Sends a request (POST when pBody is not null) and returns the status with the answer text.</summary>
        private HttpStatusCode Send(string pQuery, string pBody, out string pAnswer)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(_url, pQuery));
            if (pBody != null)
            {
                byte[] body = Encoding.UTF8.GetBytes(pBody);
                request.Method = "POST";
                request.ContentLength = body.Length;
                using (Stream s = request.GetRequestStream())
                {
                    s.Write(body, 0, body.Length);
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                response = (HttpWebResponse)ex.Response;
            }
            using (response)
            using (StreamReader r = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                pAnswer = r.ReadToEnd();
                return response.StatusCode;
            }
        }

        /// <summary>The answer of a successful request; any other status throws with the server's text.</summary>
        private static string Check(HttpStatusCode pStatus, string pAnswer)
        {
            if (pStatus != HttpStatusCode.OK)
            {
                throw new WebException(pAnswer.Length > 0 ? pAnswer : pStatus.ToString());
            }
            return pAnswer;
        }

        /// <summary>The answer's rows.</summary>
        private string[] Get(string pQuery)
        {
            string answer;
            return Check(Send(pQuery, null, out answer), answer).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>A file of the server's data folder; null if it has none of that name.</summary>
        private string GetFile(string pKind, string pName)
        {
            string answer;
            HttpStatusCode status = Send("file?kind=" + pKind + "&name=" + Uri.EscapeDataString(pName), null, out answer);
            return status == HttpStatusCode.NotFound ? null : Check(status, answer);
        }

        private void SetNrUploads(int pNrUploads)
        {
            _nrUploads = pNrUploads;
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("AreUploadsInProgress"));
            }
        }

        private static string ToBase64(object pValue)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, pValue);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        private static object FromBase64(string pText)
        {
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(pText)))
            {
                return new BinaryFormatter().Deserialize(ms);
            }
        }
    }
}
