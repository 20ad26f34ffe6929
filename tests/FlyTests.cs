using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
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

namespace Tests
{
    /// <summary>
    /// Part 005 with the recorder 006 and the simulator stand-in: fly, evaluate, play back and delete
    /// flights, print the flight programme. The user's data lie in a folder of their own; the recorder
    /// and the simulator that 005 starts get their script through the environment.
    /// </summary>
    [Collection("OfflineAppData")]
    public class FlyTests : IDisposable
    {
        /// <summary>1500 ft above the runway of NewOffline's event, which is also the home base here.</summary>
        const string StartPos = "53.6264 9.9802 1552 233.2";
        /// <summary>
        /// The same order as the values in Sim. Dispose clears all three so that no later test
        /// starts a simulator with this script.
        /// </summary>
        static readonly string[] SimVars = { "FLIGHTSIM_PORT", "FLIGHTSIM_SCRIPT", "FLIGHTSIM_LOG" };
        readonly string _dir = Path.Combine(Path.GetTempPath(), "FlyTests_" + Guid.NewGuid().ToString("N"));

        public FlyTests()
        {
            FileMgrData.ApplInstallDirectory = Path.Combine(OfflineTests.RepoDir(), "install");
            FileMgrData.UserDataDirectory = _dir;
            // These are emptied before initApplication, so only what it loads from the install and
            // user folders ends up in them.
            AppData.EventList.Clear();
            AppData.TrainingList.Clear();
            using (FormSplash splash = new FormSplash())
            {
                splash.Show();
                splash.initApplication();
            }
            // Trainings are kept because CopyDemoLog and OpenTraining need them. Events are
            // dropped so that each test adds only its own.
            AppData.EventList.Clear();
            AppData.AppOptions.UserName = "Pilot";
            // The same runway as NewOffline. Without a user name and a home base, flying is
            // refused; see Fly_RefusedWithoutUserNameOrHomeBase….
            AppData.AppOptions.HomeRefPoint = new SzRefPointExt(53.6264, 9.9802, 52, 233.2, "EDDH", "23", "Hamburg");
        }

        public void Dispose()
        {
            AppData.EventList.Clear();
            AppData.TrainingList.Clear();
            AppData.AppOptions.UserName = string.Empty;
            AppData.AppOptions.HomeRefPoint = null;
            Settings.Default.FDRUseStdIn = true;
            foreach (string name in SimVars)
                Environment.SetEnvironmentVariable(name, null);
            FileMgrData.ApplInstallDirectory = null;
            FileMgrData.UserDataDirectory = null;
            Directory.Delete(_dir, true);
        }

        /// <summary>The simulator that the recorder starts runs this script and logs to sim.log.</summary>
        private void Sim(string pScript)
        {
            File.WriteAllText(Path.Combine(_dir, "script.txt"), pScript);
            // A new free port for each script, so a simulator left over from an earlier run cannot
            // hold it.
            string[] values = { RecorderTests.FreePort().ToString(), Path.Combine(_dir, "script.txt"), Path.Combine(_dir, "sim.log") };
            for (int i = 0; i < SimVars.Length; i++)
                Environment.SetEnvironmentVariable(SimVars[i], values[i]);
        }

        private static void Pump(Func<bool> pDone)
        {
            // A whole recorder run, with the simulated flight in it, has to finish within this
            // bound.
            DateTime until = DateTime.Now.AddSeconds(150);
            while (!pDone())
            {
                Assert.True(DateTime.Now < until, "timed out");
                // Handles the completions that FormContext posts; without it the panel would never
                // be enabled again.
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        private static string Message(FormMain pMain)
        {
            ToolStripItem label = Field<ToolStripItem>(pMain, "labelMsg");
            // When the label has a tooltip, the message to compare is there; otherwise it is the
            // label text.
            return label.ToolTipText == string.Empty ? label.Text : label.ToolTipText;
        }

        /// <summary>
        /// Presses the button that starts the recorder; the main window is disabled (and minimised, which
        /// Xvfb without a window manager does not show) until the recorder has ended. The worker that waits
        /// for the recorder reports to this thread: Mono's WinForms context would post to the first thread
        /// that made a control, maybe another test's.
        /// </summary>
        private static void RunRecorder(FormMain pMain, object pControl, string pButton)
        {
            Panel panel = Field<Panel>(pMain, "panelMain");
            SynchronizationContext old = SynchronizationContext.Current;
            // Set before the click: a BackgroundWorker captures the current context when it starts
            // and reports its completion through it.
            SynchronizationContext.SetSynchronizationContext(new FormContext(pMain));
            try
            {
                Click(pControl, pButton);
                // First wait for the disable. Waiting only for Enabled would return at once,
                // before the recorder has started.
                Pump(() => !panel.Enabled);
                Pump(() => panel.Enabled);
            }
            finally
            {
                // Restored even on a timeout, so the next test does not post to a disposed form.
                SynchronizationContext.SetSynchronizationContext(old);
            }
        }

        private static void CopyDemoLog(string pToDir)
        {
            // Single: exactly one installed training must carry a demo flight.
            string demo = AppData.TrainingList.Select(t => t.DemoFlight).Single(d => d != null).FlightLogDirectory;
            Directory.CreateDirectory(pToDir);
            foreach (string file in Directory.GetFiles(demo))
                File.Copy(file, Path.Combine(pToDir, Path.GetFileName(file)));
        }

        private static FormTraining OpenTraining(FormMain pMain, FlightEventTraining pTraining)
        {
            Click(pMain, "buttonTrainings");
            FormTrainingList list = (FormTrainingList)Top(pMain);
            Field<ApDataGridView>(list, "dataGridView").SelectObject(pTraining);
            Click(list, "buttonGoToTraining");
            return (FormTraining)Top(pMain);
        }

        [Fact]
        public void FlyEventFlight_InputFile_RecordedEvaluatedSavedRatedAndInMyFlights()
        {
            FlightEventOffline evnt = NewOffline(2, "EDDH");
            // The flight flown here is the third.
            for (int rank = 1; rank <= 2; rank++)
                NewFlight(evnt, rank).FlightResult.FigureResults[0].PointsGot = 0;
            AppData.EventList.Add(evnt);
            // False: the recorder gets its input through FDRInputFileRec, which must exist
            // afterwards. On stdin it must not; see the training test.
            Settings.Default.FDRUseStdIn = false;
            // The shared script starts at 47.0 8.0; here it starts at StartPos, above this event's
            // runway.
            Sim(RecorderTests.ScriptToFirstFigure.Replace("47.0 8.0 1500 90", StartPos) + RecorderTests.ScriptFlyFigures);
            using (FormBackground back = ShowMain())
            {
                FormMain main = back.FormMain;
                Click(main, "buttonCurrEvent");
                FormEvent form = (FormEvent)Top(main);
                CntlFlyEvent fly = Field<CntlFlyEvent>(form, "cntlFly");
                Field<ComboBox>(fly, "comboCompetition").SelectedItem = FlightFlownByMe.CompetitionOrTraining.Competition;
                RunRecorder(main, fly, "buttonFly");

                FlightFlownByMe flight = evnt.MyFlights.Last();
                // With this one the event has three flights, the count at which the refusal test
                // finds flying blocked. So the button stays off.
                Assert.False(Field<ToolStripItem>(fly, "buttonFly").Enabled);
                // The simulator log holds the colour the flight was shown with: yellow for this
                // competition flight, green for the training flight.
                Assert.Contains("SHOW [yellow] ", File.ReadAllText(Path.Combine(_dir, "sim.log")));
                Assert.True(flight.IsCompetition);
                Assert.True(flight.PointsGot > 0);
                Assert.Equal(MsgMgr.getMsg("210NewFlightRating", flight.FlightResult.TotalPctGot, flight.PointsGot), Message(main));
                Assert.True(File.Exists(FileMgr.FDRInputFileRec));
                // The result is already in the user data file, not only in memory.
                Assert.Equal(flight.PointsGot, UserData.LoadUserData(FileMgr.UserDataFile).EventList.Single().MyFlights.Last().PointsGot);
                Click(form, "buttonSelectMyFlights");
                DataGridViewRow row = Field<ApDataGridView>(Field<CntlMyFlightsEvent>(form, "cntlMyFlights"), "dataGridView").Rows.Cast<DataGridViewRow>().Single(r => r.DataBoundItem == flight);
                Assert.Equal(flight.PointsGot, row.Cells["PointsGot"].Value);
                // Once the event is over, the ranking gives the flight its rank, drawn as its award.
                EventUpdaterOffline ranking = new EventUpdaterOffline();
                // Three days on, the event set two days ahead is over. Only closed events are
                // ranked.
                ranking.CloseEvents(DateTime.Now.AddDays(3));
                ranking.UpdateRankings();
                Assert.NotNull(flight.Rank);
                Assert.Equal((object)flight.Rank, row.Cells["Rank"].Value);
            }
        }

        [Fact]
        public void FlyTrainingFlight_InputOnStdIn_SlewDisqualifies()
        {
            FlightEventTraining training = AppData.TrainingList.First(t => t.FigureCategory == Category.Sportsman);
            Settings.Default.FDRUseStdIn = true;
            Sim(RecorderTests.ScriptToFirstFigure.Replace("47.0 8.0 1500 90", StartPos) +
                RecorderTests.ScriptFlyFigures.Replace("szgate_line\nwait 11", "szgate_line\nwait 3\nslew 1\nwait 1\nslew 0\nwait 7"));
            using (FormBackground back = ShowMain())
            {
                FormMain main = back.FormMain;
                FormTraining form = OpenTraining(main, training);
                RunRecorder(main, Field<CntlFlyTraining>(form, "cntlFly"), "buttonFly");

                FlightFlownByMe flight = training.MyFlights.Single();
                Assert.False(flight.IsCompetition);
                Assert.Contains("SHOW [green] ", File.ReadAllText(Path.Combine(_dir, "sim.log")));
                Assert.Equal(FlightAnalyseResult.DisqualificationReason.Slew, flight.FlightResult.DisqualReason);
                Assert.Equal(MsgMgr.getMsg("210NewFlightDisqualified"), Message(main));
                Assert.False(File.Exists(FileMgr.FDRInputFileRec));
                Click(form, "buttonSelectMyFlights");
                Assert.Same(flight, Field<ApDataGridView>(Field<CntlMyFlightsTraining>(form, "cntlMyFlights"), "dataGridView").Rows[0].DataBoundItem);
            }
        }

        [Fact]
        public void Fly_RefusedWithoutUserNameOrHomeBaseAndAfterTheLastCompetitionFlight()
        {
            FlightEventOffline evnt = NewOffline(2, "EDDH");
            // Three flights: after these, a competition flight is refused.
            for (int rank = 1; rank <= 3; rank++)
                NewFlight(evnt, rank);
            AppData.EventList.Add(evnt);
            Settings.Default.FDRUseStdIn = false;
            using (FormBackground back = ShowMain())
            {
                FormMain main = back.FormMain;
                Click(main, "buttonCurrEvent");
                Click(Top(main), "buttonSelectFly");
                CntlFlyEvent fly = Field<CntlFlyEvent>(Top(main), "cntlFly");
                // Each missing item is refused on the click, before the worker starts. The last
                // two asserts prove that nothing ran.
                AppData.AppOptions.UserName = string.Empty;
                Click(fly, "buttonFly");
                Assert.Equal(MsgMgr.getMsg("210NoNewFlightHomeBaseOrUserNull"), Message(main));
                AppData.AppOptions.UserName = "Pilot";
                AppData.AppOptions.HomeRefPoint = null;
                Click(fly, "buttonFly");
                Assert.Equal(MsgMgr.getMsg("210NoNewFlightHomeBaseOrUserNull"), Message(main));

                // Choosing competition alone disables the button and shows the limit message.
                Field<ComboBox>(fly, "comboCompetition").SelectedItem = FlightFlownByMe.CompetitionOrTraining.Competition;
                Assert.False(Field<ToolStripItem>(fly, "buttonFly").Enabled);
                Assert.Equal(MsgMgr.getMsg("213NoNewFlightMaxNumber", Category.Sportsman.ToString()), Message(main));
                Assert.False(Field<BackgroundWorker>(fly, "backgroundWorker").IsBusy);
                Assert.False(File.Exists(FileMgr.FDRInputFileRec));
                Assert.Equal(3, evnt.MyFlights.Count);
            }
        }

        [Fact]
        public void Evaluation_FiguresWithThumbnailPointsAndRemark_TotalAndRating_OrTheDisqualification()
        {
            FlightEventOffline evnt = NewOffline(2, "EDDH");
            FlightFlownByMe valid = NewFlight(evnt, 1);
            // The loop adds to the level line from NewFlight: 70 + 5 = 75 of 100 + 20 = 120.
            valid.FlightResult.FigureResults.Add(new FlightAnalyseFigureResult("szgate_loop") { PointsMax = 20, PointsGot = 5, NrStartGateRepositions = 2 });
            FlightFlownByMe disqualified = NewFlight(evnt, 2);
            disqualified.FlightResult.Disqualify(FlightAnalyseResult.DisqualificationReason.SimRate, TimeSpan.FromSeconds(12.7));
            AppData.EventList.Add(evnt);
            using (FormBackground back = ShowMain())
            {
                FormMain main = back.FormMain;
                Click(main, "buttonCurrEvent");
                FormEvent form = (FormEvent)Top(main);
                Click(form, "buttonSelectMyFlights");
                CntlMyFlightsEvent myFlights = Field<CntlMyFlightsEvent>(form, "cntlMyFlights");
                Field<ApDataGridView>(myFlights, "dataGridView").SelectObject(valid);
                Click(myFlights, "buttonFlightEval");
                CntlFlightEvaluation eval = Field<CntlFlightEvaluation>(Top(main), "cntlFlightEvaluation");
                DataGridViewRow[] rows = Field<ApDataGridView>(eval, "dataGridView").Rows.Cast<DataGridViewRow>().ToArray();
                Func<DataGridViewRow, string[]> texts = r => new[] { "Figure", "PointsxOfy", "Remark" }.Select(c => (string)r.Cells[c].Value).ToArray();
                Assert.Equal(new[] { "Level line", "70 of 100", "" }, texts(rows[0]));
                Assert.Equal(new[] { "Loop", "5 of 20", MsgMgr.getMsg("300Repositions", 2) }, texts(rows[1]));
                Assert.Equal(new[] { "Total", "75 of 120", MsgMgr.getMsg("300TotalRatingVal", valid.FlightResult.TotalPctGot) }, texts(rows[3]));
                Assert.IsAssignableFrom<Image>(rows[0].Cells["ThumbImage"].Value);
                Assert.True(Field<Panel>(eval, "panelValid").Visible);

                Click(Top(main), "buttonBack");
                Field<ApDataGridView>(myFlights, "dataGridView").SelectObject(disqualified);
                Click(myFlights, "buttonFlightEval");
                Assert.True(Field<Panel>(eval, "panelDisqual").Visible);
                Assert.Equal(MsgMgr.getMsg("300DisqualSimRate", "00:00:12"), Field<Label>(eval, "labelDisqual2").Text);

                // Another pilot's flight in a training gets the ranking layout.
                FormFlightEvaluation evalForm = (FormFlightEvaluation)Top(main);
                evalForm.CurrEvent = AppData.TrainingList.First();
                // Setting a training as the event and another pilot's best flight switches the
                // grid to the online ranking layout.
                evalForm.CurrFlight = new FlightFlownBest(valid, "Other pilot", 2);
                Assert.Equal(ApDataGridViewBase.ColumnSequenceType.RankingOnline, evalForm.ApColumnSequence);
            }
        }

        [Fact]
        public void PlayBack_DemoOwnAndBestFlight_InThePlayingRecorder_MainWindowWaitsForIt()
        {
            FlightEventOffline evnt = NewOffline(2, "EDDH");
            FlightFlownByMe own = NewFlight(evnt, 1);
            // Playing a flight back needs its log folder, so the demo log is copied into it.
            CopyDemoLog(own.FlightLogDirectory);
            FlightEventOnline online = new FlightEventOnline(DateTime.UtcNow.AddDays(9), new Dictionary<string, string> { { "en", "EDNY" } },
                new SzRefPointRunway(47.67, 9.51, 1368, 62.6, "EDNY", "06"), new Dictionary<string, string> { { "en", "Online" } },
                new FlightProgramInfoEvent[] { new FlightProgramInfoEventOnline(Category.Sportsman, "OnlineSportsman001.xml") }, null);
            FlightFlownBest best = new FlightFlownBest(own, "Ace", 4711);
            online.BestFlights.Add(best);
            CopyDemoLog(best.FlightLogDirectory);
            AppData.EventList.Add(evnt);
            AppData.EventList.Add(online);
            FlightEventTraining training = AppData.TrainingList.Single(t => t.DemoFlight != null);
            // The simulator quits after 5 s, so each playing recorder ends on its own and the main
            // window comes back.
            Sim("wait 5\nquit\n");
            using (FormBackground back = ShowMain())
            {
                FormMain main = back.FormMain;
                // Four playbacks, in the order checked below: demo, own flight from the list, own
                // flight from its evaluation, best flight from the online ranking.
                RunRecorder(main, Field<CntlFlyTraining>(OpenTraining(main, training), "cntlFly"), "buttonPlayBackDemo");

                Click(main, "buttonCurrEvent");
                FormEvent form = (FormEvent)Top(main);
                Click(form, "buttonSelectMyFlights");
                CntlMyFlightsEvent myFlights = Field<CntlMyFlightsEvent>(form, "cntlMyFlights");
                Field<ApDataGridView>(myFlights, "dataGridView").SelectObject(own);
                RunRecorder(main, myFlights, "buttonPlayBack");
                Click(myFlights, "buttonFlightEval");
                RunRecorder(main, Field<CntlFlightEvaluation>(Top(main), "cntlFlightEvaluation"), "buttonPlayBackMyFlight");

                Click(Top(main), "buttonBack");
                form.CurrEvent = online;
                Click(form, "buttonSelectRankingOnline");
                CntlRankingEventOnline ranking = Field<CntlRankingEventOnline>(form, "cntlRankingEventOnline");
                Field<ApDataGridView>(ranking, "dataGridView").SelectObject(best);
                RunRecorder(main, ranking, "buttonPlayBack");
            }
            // All four runs append to the one sim.log. 15 is the length of "flight loaded: ".
            string[] played = File.ReadAllLines(Path.Combine(_dir, "sim.log")).Where(l => l.Contains("flight loaded: ")).ToArray();
            Assert.Equal(new[] { training.DemoFlight.FlightLogDirectory, own.FlightLogDirectory, own.FlightLogDirectory, best.FlightLogDirectory }
                .Select(d => Path.Combine(d, "AirshowPilot.FLT")), played.Select(l => l.Substring(l.IndexOf("flight loaded: ") + 15)));
        }

        [Fact]
        public void DeleteLogs_OneOrSeveralSelectedAfterTheQuestion_FoldersGoneAndShownInTheGrid()
        {
            FlightEventOffline evnt = NewOffline(2, "EDDH");
            FlightFlownByMe[] flights = Enumerable.Range(1, 3).Select(rank => NewFlight(evnt, rank)).ToArray();
            foreach (FlightFlownByMe flight in flights)
                CopyDemoLog(flight.FlightLogDirectory);
            AppData.EventList.Add(evnt);
            using (FormBackground back = ShowMain())
            {
                FormMain main = back.FormMain;
                Click(main, "buttonCurrEvent");
                FormEvent form = (FormEvent)Top(main);
                Click(form, "buttonSelectMyFlights");
                CntlMyFlightsEvent myFlights = Field<CntlMyFlightsEvent>(form, "cntlMyFlights");
                ApDataGridView grid = Field<ApDataGridView>(myFlights, "dataGridView");
                Func<FlightFlownByMe, DataGridViewRow> row = f => grid.Rows.Cast<DataGridViewRow>().Single(r => r.DataBoundItem == f);
                string question = null;
                // The delete question is modal, so Click returns only after it closes. The answer
                // is queued beforehand and runs inside the modal loop, where it also records the
                // question shown.
                Action<string> answer = button => main.BeginInvoke(new Action(() => { question = Message(main); Click(main, button); }));

                grid.SelectObject(flights[0]);
                // Cancel first: the folder must survive, and the single-flight wording is checked.
                answer("buttonMsgCancel");
                Click(myFlights, "buttonDeleteLog");
                Assert.Equal(MsgMgr.getMsg("090AskDeleteFlightLogSingle"), question);
                Assert.True(Directory.Exists(flights[0].FlightLogDirectory));

                grid.ClearSelection();
                row(flights[1]).Selected = true;
                row(flights[2]).Selected = true;
                answer("buttonMsgOk");
                Click(myFlights, "buttonDeleteLog");
                Assert.Equal(MsgMgr.getMsg("090AskDeleteFlightLogs", 2), question);
                Assert.Equal(new[] { true, false, false }, flights.Select(f => Directory.Exists(f.FlightLogDirectory)));
                // The grid shows the new state at once, without being reopened.
                Assert.Equal(new object[] { FlightFlownBase.FlightLogDirExist.Yes, FlightFlownBase.FlightLogDirExist.No, FlightFlownBase.FlightLogDirExist.No },
                    flights.Select(f => row(f).Cells["FlightLogDirExistFlag"].Value));
            }
        }

        [Fact]
        public void PrintFlightProgram_FromTheFlyPage_RendersHeaderAndFigures()
        {
            FlightEventTraining training = AppData.TrainingList.First(t => t.FigureCategory == Category.Sportsman);
            using (FormBackground back = ShowMain())
            {
                CntlFlyTraining fly = Field<CntlFlyTraining>(OpenTraining(back.FormMain, training), "cntlFly");
                Assert.True(Field<ToolStripItem>(fly, "buttonPrintFlightProg").Enabled);
                // Mono prints only to an installed printer; here the page is drawn into a bitmap, as a
                // print controller hands it to the device.
                PrintDocument doc = Field<ApFigureList>(fly, "flightProgFigureList").FlightProgPrintDocument;
                // Page bounds of 850 x 1100 with margins of 100 leave the 650 x 900 margin bounds
                // that the drawing uses.
                Bitmap bitmap = new Bitmap(850, 1100);
                PrintPageEventArgs page = new PrintPageEventArgs(Graphics.FromImage(bitmap), new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null);
                // Both are protected, hence reflection. BeginPrint goes first, as a print
                // controller calls it, so the document starts at its first page.
                typeof(PrintDocument).GetMethod("OnBeginPrint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(doc, new object[] { new PrintEventArgs() });
                typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(doc, new object[] { page });
                Assert.False(page.HasMorePages);
                // Dark text in the left column, line by line: description, category, aircraft, maximum points, 1., 2.
                Func<int, bool> inked = y => Enumerable.Range(100, 12).Select(x => bitmap.GetPixel(x, y)).Any(c => c.A > 128 && c.GetBrightness() < 0.5f);
                // A line of text starts where a row is inked and the row above is not, so each
                // text line counts once, however tall it is.
                Assert.Equal(6, Enumerable.Range(100, 900).Count(y => inked(y) && !inked(y - 1)));
            }
        }
    }
}
