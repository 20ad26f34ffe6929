using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using dorronor.AirshowPilot;
using dorronor.AirshowPilot.Properties;
using dorronor.AirshowPilotDataLib;
using dorronor.AirshowPilotEvalLib;
using sz.UI;
using Xunit;
using static dorronor.Aerobatics.AeroFigures;
using static Tests.MainProgramTests;
using static Tests.OfflineTests;

namespace Tests
{
    /// <summary>
    /// AppData makes its WebDbAccess once, from the WebServiceUrl setting: the collections whose tests
    /// open a main window set it first, to this run's stand-in port.
    /// </summary>
    public class WebServiceSetting
    {
        /// <summary>
        /// This is static, so every test in the run uses the same port, and the URL set below
        /// matches the port the service starts on.
        /// </summary>
        internal static readonly int Port = RecorderTests.FreePort();

        public WebServiceSetting()
        {
            Settings.Default.WebServiceUrl = "http://127.0.0.1:" + Port + "/";
        }
    }

    /// <summary>Part 005 online: WebDbAccess against the web-service stand-in (registration, upload, rankings, start-up updates).</summary>
    [Collection("OfflineAppData")]
    public class OnlineTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "OnlineTests_" + Guid.NewGuid().ToString("N"));
        private readonly string _data;
        private readonly Process _service;
        private readonly WebDbAccess _web;
        private readonly FormBackground _back;
        /// <summary>
        /// This is captured before PostToThisThread replaces it, so that Dispose can restore it.
        /// </summary>
        private readonly SynchronizationContext _oldContext = SynchronizationContext.Current;
        /// <summary>
        /// Each name is registered only once per test, because the service refuses a name it
        /// already has.
        /// </summary>
        private readonly Dictionary<string, int> _ids = new Dictionary<string, int>();

        public OnlineTests()
        {
            string repo = RepoDir();
            FileMgrData.ApplInstallDirectory = Path.Combine(repo, "install");
            FileMgrData.UserDataDirectory = Path.Combine(_dir, "User");
            // DownloadPopulationDirectory is read from UserDataDirectory, so that directory is set
            // first.
            Directory.CreateDirectory(FileMgrData.DownloadPopulationDirectory);
            MsgMgr.MsgDirectory = FileMgr.MsgDirectory;
            AppData.EventList.Clear();
            AppData.SeasonRankings.Clear();

            // The service's data: the shipped flight programs and populations, the events of each test.
            _data = Path.Combine(_dir, "Data");
            foreach (string kind in new[] { "FlightPrograms", "Populations" })
            {
                Directory.CreateDirectory(Path.Combine(_data, kind));
                foreach (string file in Directory.GetFiles(Path.Combine(repo, "stubs", "WebService", "Data", kind)))
                {
                    // File.Copy does not overwrite. The folder is new for each test, so no copy is
                    // made twice.
                    File.Copy(file, Path.Combine(_data, kind, Path.GetFileName(file)));
                }
            }
            Directory.CreateDirectory(Path.Combine(_data, "Events"));
            // Standard output is redirected so that BeginOutputReadLine below can watch for the
            // "listening" line.
            _service = Process.Start(new ProcessStartInfo("dotnet", string.Format("\"{0}\" --port {1} --data \"{2}\"",
                Path.Combine(repo, "install", "WebService", "WebService.dll"), WebServiceSetting.Port, _data)) { UseShellExecute = false, RedirectStandardOutput = true });
            // A call while its HttpListener starts crashes the stand-in.
            ManualResetEvent listening = new ManualResetEvent(false);
            // e.Data is null when the stream ends, so it is checked before StartsWith.
            _service.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("listening")) listening.Set(); };
            // Reading starts only after the handler is attached, so the "listening" line is not
            // missed.
            _service.BeginOutputReadLine();
            _web = AppData.WebDbAccess;
            // xUnit never calls Dispose when the constructor throws, so the process is killed here
            // before the throw.
            if (!listening.WaitOne(30000))
            {
                _service.Kill();
                throw new Exception("web-service stand-in not reached");
            }

            _back = new FormBackground();
            _back.Show();
            _web.ShowQuestion = pQuestion => DialogResult.OK;   // the main window has set its own
            AppData.AppOptions.ModeOnOffline = AppOptions.ProgModeOnOffline.Online;
        }

        public void Dispose()
        {
            // The old context is restored first, before the window and its controls are disposed.
            SynchronizationContext.SetSynchronizationContext(_oldContext);
            _back.Dispose();
            _service.Kill();
            // Waiting for the exit lets the process let go of the data folder that is deleted
            // below.
            _service.WaitForExit();
            AppData.EventList.Clear();
            AppData.TrainingList.Clear();
            AppData.SeasonRankings.Clear();
            // AppOptions are static; the registration and online mode set by a test would
            // otherwise carry into the next one.
            AppData.AppOptions.UserName = string.Empty;
            AppData.AppOptions.UserId = 0;
            AppData.AppOptions.AskBeforeUsingInternet = true;
            AppData.AppOptions.ModeOnOffline = AppOptions.ProgModeOnOffline.Offline;
            FileMgrData.ApplInstallDirectory = null;
            FileMgrData.UserDataDirectory = null;
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Work posted to this thread (a background upload's completion) runs on it, as on the program's UI
        /// thread. Mono's WinForms context, which every new control sets again, posts to the first thread that made one.
        /// </summary>
        private void PostToThisThread()
        {
            SynchronizationContext.SetSynchronizationContext(new FormContext(_back));
        }

        /// <summary>An online event that the service has (in its data folder) and, if pKnown, the client too.</summary>
        private FlightEventOnline NewEvent(DateTime pDay, string pIcao, bool pKnown = true)
        {
            var progs = new FlightProgramInfoEvent[] {
                new FlightProgramInfoEventOnline(Category.Sportsman, "OnlineSportsman001.xml"),
                new FlightProgramInfoEventOnline(Category.Display, "OnlineDisplay001.xml") };
            // Only the day is kept, in UTC, so events made a day apart close on different days.
            var evnt = new FlightEventOnline(DateTime.SpecifyKind(pDay.Date, DateTimeKind.Utc), new Dictionary<string, string> { { "en", pIcao } },
                new SzRefPointRunway(53.6264, 9.9802, 52, 233.2, pIcao, "23"), new Dictionary<string, string> { { "en", "Online test" } }, progs,
                new[] { new PopulationInfo(pIcao + "Online001.xml", PopulationInfo.SourceType.download) });
            // The event is written to the service's Events folder; pKnown only decides whether the
            // client has it too.
            evnt.SaveXmlFile(Path.Combine(_data, "Events", evnt.FileName));
            if (pKnown)
            {
                AppData.EventList.Add(evnt);
            }
            return evnt;
        }

        /// <summary>A valid competition flight with a log folder.</summary>
        private static FlightFlownByMe NewFlight(FlightEventOnline pEvent, string pLog, int pPoints)
        {
            var result = new FlightAnalyseResult();
            result.FigureResults.Add(new FlightAnalyseFigureResult("szgate_line") { PointsMax = 100, PointsGot = pPoints });
            var flight = new FlightFlownByMe(pEvent.FlightPrograms[0], pLog, DateTime.UtcNow, TimeSpan.FromMinutes(4),
                "Stand-in Extra 300", "Extra 300 (stand-in)", true) { FlightResult = result };
            // The upload needs a log file in the flight's folder; its text is read back later to
            // check a download.
            Directory.CreateDirectory(flight.FlightLogDirectory);
            File.WriteAllText(Path.Combine(flight.FlightLogDirectory, "AirshowPilot.fdrlog"), "records of " + pLog);
            return flight;
        }

        /// <summary>Registers a pilot and uploads a flight of his (not in the event's own flights).</summary>
        private void UploadOf(string pUser, FlightEventOnline pEvent, string pLog, int pPoints)
        {
            int id;
            // Registering a taken name fails, even with different case, so the id from the first
            // registration is reused.
            if (!_ids.TryGetValue(pUser, out id))
            {
                _web.RegisterUser(pUser, out id);
                _ids[pUser] = id;
            }
            // This is set just before the async call, so the upload's completion runs on this
            // thread.
            PostToThisThread();
            _web.UploadFlightAsync(pEvent, NewFlight(pEvent, pLog, pPoints), pUser, id);
            // Waits until the upload is done, so the next upload or download sees it.
            Assert.True(WaitFor(() => !_web.AreUploadsInProgress, true));
        }

        private void RegisterMe()
        {
            int id;
            _web.RegisterUser("Pilot Jane", out id);
            _ids["Pilot Jane"] = id;
            AppData.AppOptions.UserName = "Pilot Jane";
            AppData.AppOptions.UserId = id;
        }

        /// <summary>Shows the control in the main window.</summary>
        private T Host<T>(T pControl) where T : Control
        {
            _back.Controls.Add(pControl);
            pControl.BringToFront();
            // This comes after the control is made and added, because each new control sets Mono's
            // context again.
            PostToThisThread();
            return pControl;
        }

        private static ToolStripItem Item(Control pParent, string pName)
        {
            // First throws if no tool strip has an item of that name.
            return AllControls(pParent).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Name == pName);
        }

        private string Message
        {
            get { return Item(_back.FormMain, "labelMsg").Text; }
        }

        private static ApDataGridView Grid(Control pParent)
        {
            return AllControls(pParent).OfType<ApDataGridView>().First();
        }

        private static void Select(DataGridView pGrid, Func<object, bool> pWhich)
        {
            // The loop sets every row, so after ClearSelection the selection is exactly the rows
            // pWhich accepts.
            pGrid.ClearSelection();
            foreach (DataGridViewRow row in pGrid.Rows)
            {
                row.Selected = pWhich(row.DataBoundItem);
            }
        }

        [Fact]
        public void RegisterUser_NewNameGetsAnId_TakenOrShortNameOrRefusalDoNot()
        {
            var profile = Host(new CntlOptProfile());
            ToolStripItem register = Item(profile, "buttonRegisterUser");

            // "Bob" is refused as a name, and then the Cancel answer refuses the call. Neither
            // reaches the service, as the missing Users.txt shows.
            AppData.AppOptions.UserName = "Bob";
            register.PerformClick();
            AppData.AppOptions.UserName = "Pilot Jane";
            AppData.AppOptions.AskBeforeUsingInternet = true;
            _web.ShowQuestion = pQuestion => DialogResult.Cancel;
            register.PerformClick();
            Assert.False(File.Exists(Path.Combine(_data, "Users.txt")));

            _web.ShowQuestion = pQuestion => DialogResult.OK;
            register.PerformClick();
            // The first name the service registers gets id 1.
            Assert.Equal(1, AppData.AppOptions.UserId);
            Assert.True(((CheckBox)profile.Controls.Find("checkBoxUserRegistered", true).Single()).Checked);
            Assert.Equal(MsgMgr.getMsg("420SuccessRegisterUser", "Pilot Jane", 1), Message);

            AppData.AppOptions.UserId = 0;
            // The name differs only in case and is still taken.
            AppData.AppOptions.UserName = "pilot JANE";
            register.PerformClick();
            Assert.Equal(0, AppData.AppOptions.UserId);
            Assert.Equal(MsgMgr.getMsg("420ErrorRegisterUserDuplicate", "pilot JANE"), Message);
        }

        [Fact]
        public void UploadFlight_OpenEventUploads_ClosedEventOrNoUserShowTheirMessage_ExitAsksMeanwhile()
        {
            RegisterMe();
            FlightEventOnline open = NewEvent(DateTime.UtcNow.AddDays(7), "EDDH");
            FlightEventOnline closed = NewEvent(DateTime.UtcNow.AddDays(-1), "LOWS");
            FlightFlownByMe flight = NewFlight(open, "2026-12-01_10-00-00", 60);
            open.AddFlight(flight);
            closed.AddFlight(NewFlight(closed, "2026-12-02_10-00-00", 50));
            var myFlights = Host(new CntlMyFlightsEvent());
            ToolStripItem upload = Item(myFlights, "buttonUploadFlight");
            ToolStripItem icon = Item(_back.FormMain, "labelUpload");

            myFlights.CurrEvent = open;
            Select(Grid(myFlights), f => true);
            upload.PerformClick();
            // InProgress right after the click shows that the upload runs in the background.
            Assert.Equal(FlightFlownByMe.Uploaded.InProgress, flight.UploadFlag);
            Assert.True(icon.Visible);
            // The click is queued before Close, so it answers the exit question that Close shows;
            // Cancel keeps the window open.
            _back.BeginInvoke(new Action(() => Item(_back.FormMain, "buttonMsgCancel").PerformClick()));
            _back.Close();
            Assert.Equal(MsgMgr.getMsg("101AskExitWhileUploading"), Message);
            Assert.False(_back.IsDisposed);
            Assert.True(WaitFor(() => !_web.AreUploadsInProgress, true));
            Assert.Equal(FlightFlownByMe.Uploaded.Yes, flight.UploadFlag);
            Assert.False(icon.Visible);
            Assert.True(open.Attended);
            open.MyFlights.ResetItem(0);   // an item change without a property

            myFlights.CurrEvent = closed;
            Select(Grid(myFlights), f => true);
            upload.PerformClick();
            Assert.Equal(MsgMgr.getMsg("221UploadEventClosed"), Message);
            // The event is a day old, so the upload attempt finds it closed.
            Assert.True(closed.IsClosed);

            open.AddFlight(NewFlight(open, "2026-12-03_10-00-00", 70));
            // UserId 0 means no registered user.
            AppData.AppOptions.UserId = 0;
            myFlights.CurrEvent = open;
            // Selects only the new flight; the first one is already uploaded.
            Select(Grid(myFlights), f => ((FlightFlownByMe)f).UploadFlag == FlightFlownByMe.Uploaded.No);
            upload.PerformClick();
            Assert.Equal(MsgMgr.getMsg("221UploadNoUser"), Message);
        }

        [Fact]
        public void EventRanking_IsDownloaded_MyFlightAndUsersFound_OtherPilotsLogsDownloadedAndEvaluated()
        {
            RegisterMe();
            FlightEventOnline evnt = NewEvent(DateTime.UtcNow.AddDays(3), "EDDH");
            UploadOf("Alice Ace", evnt, "2026-12-01_11-00-00", 80);
            UploadOf("Bob Builder", evnt, "2026-12-01_12-00-00", 40);
            UploadOf("Pilot Jane", evnt, "2026-12-01_13-00-00", 60);
            // Jane's 30 is below her 60, so only the 60 counts: the order is 80, 60, 40.
            UploadOf("Pilot Jane", evnt, "2026-12-01_14-00-00", 30);
            // Same log name as the uploaded 60, so this local flight is matched to the ranked one
            // and gets rank 2.
            FlightFlownByMe older = NewFlight(evnt, "2026-12-01_13-00-00", 60);
            evnt.AddFlight(older);
            var ranking = Host(new CntlRankingEventOnline());
            ranking.CurrEventOnline = evnt;
            ApDataGridView grid = Grid(ranking);

            Item(ranking, "buttonDownloadRanking").PerformClick();
            Assert.Equal(new[] { "Alice Ace", "Pilot Jane", "Bob Builder" }, evnt.BestFlights.OrderBy(f => f.Rank).Select(f => f.UserName).ToArray());
            FlightFlownBest mine = evnt.BestFlights.Single(f => f.IsMyFlightFlag == FlightFlownBest.IsMyFlight.Yes);
            Assert.Equal(2, mine.Rank);
            Assert.Equal(2, older.Rank);
            Assert.Equal(60, mine.PointsGot);
            Assert.Equal(MsgMgr.getMsg("230RankingStatusCutOffDate", evnt.BestFlightsCutOffDateTime), AllControls(ranking).Single(c => c.Name == "labelRankingStatus").Text);
            Item(ranking, "buttonGoToMyFlight").PerformClick();
            Assert.Same(mine, grid.GetSelectedObject<FlightFlownBest>());
            Item(ranking, "textBoxGoToUserFlight").Text = "bob";
            // The lower-case "bob" still finds Bob Builder.
            Assert.Equal("Bob Builder", grid.GetSelectedObject<FlightFlownBest>().UserName);

            // Selects the other pilots' flights only.
            Select(grid, f => ((FlightFlownBest)f).UserName != "Pilot Jane");
            Item(ranking, "buttonDownloadFlight").PerformClick();
            FlightFlownBest alice = evnt.BestFlights.Single(f => f.UserName == "Alice Ace");
            Assert.Equal("records of 2026-12-01_11-00-00", File.ReadAllText(Path.Combine(alice.FlightLogDirectory, "AirshowPilot.fdrlog")));
            Assert.True(evnt.BestFlights.Single(f => f.UserName == "Bob Builder").FlightLogDirExists);
            Select(grid, f => f == alice);
            Item(ranking, "buttonFlightEval").PerformClick();
            Assert.Equal(80, AllControls(_back.FormMain).OfType<CntlFlightEvaluation>().Single().CurrFlight.PointsGot);

            // My better flight replaces the older, which loses its rank.
            UploadOf("Pilot Jane", evnt, "2026-12-01_15-00-00", 90);
            Item(ranking, "buttonDownloadRanking").PerformClick();
            Assert.Null(older.Rank);
        }

        [Fact]
        public void SeasonRanking_IsDownloadedForCategoryAndSeason_MyRankFound()
        {
            RegisterMe();
            FlightEventOnline first = NewEvent(DateTime.UtcNow, "EDDH");
            FlightEventOnline second = NewEvent(DateTime.UtcNow, "LOWS");
            UploadOf("Pilot Jane", first, "2026-12-01_11-00-00", 50);
            UploadOf("Bob Builder", first, "2026-12-01_12-00-00", 40);
            UploadOf("Bob Builder", second, "2026-12-01_13-00-00", 30);
            var season = Host(new CntlAwardsSeasonRanking());
            season.PrepareData();
            ((ToolStripComboBox)Item(season, "comboBoxFilterCategory")).SelectedItem = Category.Sportsman;
            ((ToolStripComboBox)Item(season, "comboBoxFilterSeason")).ComboBox.SelectedValue = first.DateTimeOrig.Year;

            Item(season, "buttonDownloadSeasonRanking").PerformClick();
            SeasonRank[] ranks = AppData.SeasonRankings.Single().UserRanks;
            // Bob's points add up over both events: 40 + 30 = 70, ahead of Jane's 50.
            Assert.Equal(new[] { "Bob Builder:70:1", "Pilot Jane:50:2" }, ranks.Select(r => r.UserName + ":" + r.PointsInSeason + ":" + r.RankSeason).ToArray());
            Item(season, "buttonGoToMyRank").PerformClick();
            Assert.True(Grid(season).GetSelectedObject<SeasonRank>().ItsMe);
        }

        [Fact]
        public void StartInOnlineMode_NewEventsComeWithProgramsAndPopulations_ClosedEventsGetTheirFinalRanking()
        {
            RegisterMe();
            FlightEventOnline open = NewEvent(DateTime.UtcNow.AddDays(7), "EDDH");
            FlightEventOnline closed = NewEvent(DateTime.UtcNow.AddDays(-1), "EDNY");
            FlightFlownByMe mine = NewFlight(closed, "2026-12-01_10-00-00", 60);
            closed.AddFlight(mine);
            // The flight is marked as uploaded on the client, matching the service copy made
            // below.
            closed.SetFlightUploaded(mine, FlightFlownByMe.Uploaded.Yes);
            // The flight was uploaded while the event was open: the service keeps it under the closed event.
            PostToThisThread();
            _web.UploadFlightAsync(open, mine, "Pilot Jane", 1);
            Assert.True(WaitFor(() => !_web.AreUploadsInProgress, true));
            // The service keeps flights in a folder named after the event file, so moving it files
            // the flight under the closed event.
            Directory.Move(Path.Combine(_data, "Flights", Path.GetFileNameWithoutExtension(open.FileName)),
                Path.Combine(_data, "Flights", Path.GetFileNameWithoutExtension(closed.FileName)));
            // The client does not know this event, so it must come in with the start-up update.
            NewEvent(DateTime.UtcNow.AddDays(14), "LOWS", false);

            // Runs the start-up updates the program does when it starts in online mode.
            new FormSplash().initApplication();

            FlightEventOnline added = AppData.EventList.OfType<FlightEventOnline>().Single(e => e.LocICAO == "LOWS");
            Assert.All(added.FlightPrograms, p => Assert.NotEmpty(p.AllFigureTitles));
            Assert.True(File.Exists(added.Populations.Single().PopulationFullFileName));
            Assert.False(open.IsClosed);
            Assert.True(closed.IsClosed);
            Assert.True(closed.AreBestFlightsFinal);
            Assert.Equal(FlightFlownBest.IsMyFlight.Yes, closed.BestFlights.Single().IsMyFlightFlag);
            // Mine is the closed event's only flight, so its final rank is 1.
            Assert.Equal(1, mine.Rank);
        }
    }
}
