using System;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dorronor.AirshowPilot;
using dorronor.AirshowPilotDataLib;
using dorronor.AirshowPilotEvalLib;
using sz.UI;
using Xunit;
using static dorronor.Aerobatics.AeroFigures;

namespace Tests
{
    /// <summary>Its tests open main windows: the web-service address is set first (see WebServiceSetting).</summary>
    [CollectionDefinition("FileMgrData")]
    public class FileMgrDataCollection : ICollectionFixture<WebServiceSetting> { }

    /// <summary>Part 005: start, main window, and the screens behind the side buttons.</summary>
    [Collection("FileMgrData")]
    public class MainProgramTests : IDisposable
    {
        /// <summary>
        /// A folder of its own for each instance; Dispose deletes it.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "MainProgramTests_" + Guid.NewGuid().ToString("N"));

        public MainProgramTests()
        {
            FileMgrData.ApplInstallDirectory = Path.Combine(OfflineTests.RepoDir(), "install");
            FileMgrData.UserDataDirectory = _dir;
            Directory.CreateDirectory(_dir);
            MsgMgr.MsgDirectory = FileMgr.MsgDirectory;
            AppData.ApplMsgMgr = new AppMsgMgr();
            AppData.ApplFontMgr = new AppFontMgr();
            AppData.ApplColorMgr = new AppColorMgr();
            AppData.EventList.Clear();
            AppData.TrainingList.Clear();
            // Offline is the mode every test expects at its start. The awards test switches to
            // online, and Dispose resets it.
            AppData.AppOptions.ModeOnOffline = AppOptions.ProgModeOnOffline.Offline;
        }

        public void Dispose()
        {
            AppData.EventList.Clear();
            AppData.TrainingList.Clear();
            AppData.AppOptions.ModeOnOffline = AppOptions.ProgModeOnOffline.Offline;
            FileMgrData.ApplInstallDirectory = null;
            FileMgrData.UserDataDirectory = null;
            Directory.Delete(_dir, true);
        }

        internal static T Field<T>(object pObject, string pName)
        {
            // GetField does not return private fields declared in a base class, so each type up
            // the chain is asked in turn.
            for (Type t = pObject.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(pName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(pObject);
            }
            // A renamed or removed field fails the test here, by name, rather than as a null
            // later.
            throw new MissingFieldException(pName);
        }

        /// <summary>Polls pCondition for up to 30 s; pDoEvents: handles work posted to this thread meanwhile.</summary>
        internal static bool WaitFor(Func<bool> pCondition, bool pDoEvents = false)
        {
            DateTime until = DateTime.Now.AddSeconds(30);
            while (!pCondition())
            {
                if (DateTime.Now > until) return false;
                if (pDoEvents) Application.DoEvents();
                Thread.Sleep(100);
            }
            return true;
        }

        internal static void Click(object pForm, string pButton)
        {
            Field<ToolStripItem>(pForm, pButton).PerformClick();
        }

        /// <summary>The sub-form on top of the main window's stack.</summary>
        internal static Control Top(FormMain pMain)
        {
            // Index 0 is the front of the z-order, where the latest sub-form sits.
            return Field<Panel>(pMain, "panelMain").Controls[0];
        }

        private static object[] Rows(DataGridView pGrid)
        {
            return pGrid.Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).ToArray();
        }

        internal static FormBackground ShowMain()
        {
            FormBackground back = new FormBackground();
            back.Show();
            // Lets the load and show handlers run before a test reads the controls.
            Application.DoEvents();
            return back;
        }

        internal static FlightEventOffline NewOffline(int pDays, string pIcao)
        {
            var progs = new FlightProgramInfoEvent[] {
                new FlightProgramInfoEventOffline(Category.Sportsman, "Sportsman001.xml", FlightProgramInfoEvent.SourceType.installed) };
            return new FlightEventOffline(DateTime.Now.AddDays(pDays), new Dictionary<string, string> { { "en", pIcao } },
                new SzRefPointRunway(53.6264, 9.9802, 52, 233.2, pIcao, "23"), new Dictionary<string, string> { { "en", "Show " + pIcao } }, progs, null);
        }

        internal static FlightFlownByMe NewFlight(FlightEventOnOffline pEvent, int pRank)
        {
            var result = new FlightAnalyseResult();
            result.FigureResults.Add(new FlightAnalyseFigureResult("szgate_line") { PointsMax = 100, PointsGot = 70 });
            // "log" + rank gives each flight its own log folder name.
            var flight = new FlightFlownByMe(pEvent.FlightPrograms[0], "log" + pRank, DateTime.UtcNow, TimeSpan.FromMinutes(5),
                "Stand-in Extra 300", "Extra 300 (stand-in)", true) { FlightResult = result };
            pEvent.AddFlight(flight);
            pEvent.SetFlightRank(flight, pRank);
            return flight;
        }

        [Fact]
        public void Start_SplashThenMainWindowWithEventList_EachSideButtonOpensItsScreen()
        {
            // An unclosed element: the splash has to name the broken file and still finish loading
            // the rest.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(FileMgrData.MyEventsDirectory).FullName, "Broken.xml"), "<FlightEvent>");
            using (FormSplash splash = new FormSplash())
            {
                splash.Show();
                splash.initApplication();
                Assert.Contains("Broken.xml", Field<Label>(splash, "labelStatus").Text);
            }
            Assert.True(Directory.Exists(FileMgrData.MyFlightsDirectory));
            Assert.NotEmpty(AppData.TrainingList);
            Assert.NotEmpty(AppData.EventList);

            using (FormBackground back = ShowMain())
            {
                FormMain main = back.FormMain;
                Assert.Same(back, main.Parent);
                Assert.IsType<FormEventList>(Top(main));

                AppData.EventList.Clear();
                Click(main, "buttonCurrEvent");
                // With no events there is no current event: no sub-form opens, and only the
                // message is shown.
                Assert.Equal(0, main.NrSubFormsVisible);
                ToolStripItem message = Field<ToolStripItem>(main, "labelMsg");
                Assert.Contains(MsgMgr.getMsg("100NoCurrentEvent"), new[] { message.Text, message.ToolTipText });

                FlightEventOffline next = NewOffline(2, "EDDH");
                // The later event is added first, so the event chosen as current is the one two
                // days ahead, not the first in the list.
                AppData.EventList.Add(NewOffline(9, "LOWS"));
                AppData.EventList.Add(next);
                Click(main, "buttonCurrEvent");
                Assert.Same(next, ((FormEvent)Top(main)).CurrEvent);
                Click(main, "buttonTrainings");
                Assert.IsType<FormTrainingList>(Top(main));
                Click(main, "buttonAwards");
                Assert.IsType<FormAwards>(Top(main));
                Click(main, "buttonOptions");
                Assert.IsType<FormOptions>(Top(main));
                Click(main, "buttonEventList");
                Assert.IsType<FormEventList>(Top(main));
            }
        }

        [Fact]
        public void EventList_FiltersByOnOfflineAndState_OpensAnEventWithItsSelectors()
        {
            FlightEventOffline open = NewOffline(7, "EDDH");
            NewFlight(open, 2);
            // Seven days past and marked closed: the only event that counts as finished.
            FlightEventOffline closed = NewOffline(-7, "LOWS");
            closed.IsClosedSet = true;
            closed.BestFlights.Add(new FlightFlownBest(NewFlight(closed, 1), "Me", 0));
            FlightEventOnline online = new FlightEventOnline(DateTime.UtcNow.AddDays(5), new Dictionary<string, string> { { "en", "EDNY" } },
                new SzRefPointRunway(47.67, 9.51, 1368, 62.6, "EDNY", "06"), new Dictionary<string, string> { { "en", "Online" } },
                new FlightProgramInfoEvent[] { new FlightProgramInfoEventOnline(Category.Sportsman, "OnlineSportsman001.xml") }, null);
            AppData.EventList.Add(open);
            AppData.EventList.Add(closed);
            AppData.EventList.Add(online);

            using (FormBackground back = ShowMain())
            {
                FormMain main = back.FormMain;
                FormEventList list = (FormEventList)Top(main);
                ApDataGridView grid = Field<ApDataGridView>(list, "dataGridView");
                Assert.Equal(3, grid.Rows.Count);
                ToolStripComboBox onOffline = Field<ToolStripComboBox>(list, "comboBoxFilterOnOffline");
                onOffline.SelectedItem = FlightEventOnOffline.OnOffline.Online;
                Assert.Equal(new object[] { online }, Rows(grid));
                onOffline.SelectedItem = ComboBoxUtils.Filter.None;
                ToolStripComboBox state = Field<ToolStripComboBox>(list, "comboBoxFilterEventState");
                state.SelectedItem = FlightEventOnOffline.EventStatus.Finished;
                Assert.Equal(new object[] { closed }, Rows(grid));
                // Open leaves the open offline event and the online one.
                state.SelectedItem = FlightEventBase.OpenOrClosed.Open;
                Assert.Equal(2, grid.Rows.Count);

                grid.SelectObject(open);
                Click(list, "buttonGoToEvent");
                FormEvent form = (FormEvent)Top(main);
                Assert.Same(open, form.CurrEvent);
                Click(form, "buttonSelectFly");
                Assert.True(Field<Panel>(form, "panelFly").Visible);
                Assert.Same(open, Field<CntlFlyEvent>(form, "cntlFly").CurrEvent);
                Click(form, "buttonSelectMyFlights");
                Assert.True(Field<Panel>(form, "panelMyFlights").Visible);
                Assert.Equal(open.MyFlights.ToArray(), Rows(Field<ApDataGridView>(Field<CntlMyFlightsEvent>(form, "cntlMyFlights"), "dataGridView")));
                Assert.False(Field<ToolStripItem>(form, "buttonSelectRankingOffline").Enabled);

                form.CurrEvent = closed;
                Click(form, "buttonSelectRankingOffline");
                Assert.True(Field<Panel>(form, "panelRankingOffline").Visible);
                CntlRankingEventOffline offlineRanking = Field<CntlRankingEventOffline>(form, "cntlRankingEventOffline");
                Assert.Same(closed, offlineRanking.CurrEventOffline);
                Assert.Equal(closed.BestFlights.ToArray(), Rows(Field<ApDataGridView>(offlineRanking, "dataGridView")));

                form.CurrEvent = online;
                Assert.False(Field<ToolStripItem>(form, "buttonSelectRankingOffline").Available);
                Click(form, "buttonSelectRankingOnline");
                Assert.True(Field<Panel>(form, "panelRankingOnline").Visible);
                Assert.Same(online, Field<CntlRankingEventOnline>(form, "cntlRankingEventOnline").CurrEventOnline);
            }
        }

        [Fact]
        public void Trainings_FilterByCategory_OpenATrainingWithFlyDemoAndMyFlights()
        {
            FlightEventTraining sportsman = new FlightEventTraining(new Dictionary<string, string> { { "en", "Basics" } }, new Dictionary<string, string> { { "en", "Line" } },
                new FlightProgramInfoTraining(Category.Sportsman, "TrainingSportsman.xml"), null);
            FlightEventTraining advanced = new FlightEventTraining(new Dictionary<string, string> { { "en", "Rolls" } }, new Dictionary<string, string> { { "en", "Roll" } },
                new FlightProgramInfoTraining(Category.Advanced, "TrainingAdvanced.xml"), "NoSuchDemo");
            AppData.TrainingList.Add(sportsman);
            AppData.TrainingList.Add(advanced);

            using (FormBackground back = ShowMain())
            {
                FormMain main = back.FormMain;
                Click(main, "buttonTrainings");
                FormTrainingList list = (FormTrainingList)Top(main);
                ApDataGridView grid = Field<ApDataGridView>(list, "dataGridView");
                Assert.Equal(2, grid.Rows.Count);
                Field<ToolStripComboBox>(list, "comboBoxFilterCategory").SelectedItem = Category.Advanced;
                Assert.Equal(new object[] { advanced }, Rows(grid));

                grid.SelectObject(advanced);
                Click(list, "buttonGoToTraining");
                FormTraining form = (FormTraining)Top(main);
                Assert.Same(advanced, form.CurrEvent);
                Assert.True(Field<Panel>(form, "panelFly").Visible);
                CntlFlyTraining fly = Field<CntlFlyTraining>(form, "cntlFly");
                Assert.Same(advanced, fly.CurrEvent);
                ToolStripItem demo = Field<ToolStripItem>(fly, "buttonPlayBackDemo");
                Assert.Contains(demo, Field<ToolStrip>(form, "toolStripFunction").Items.Cast<ToolStripItem>());
                Assert.False(demo.Enabled);
                Click(form, "buttonSelectMyFlights");
                Assert.True(Field<Panel>(form, "panelMyFlights").Visible);
                Assert.Same(advanced, Field<CntlMyFlightsTraining>(form, "cntlMyFlights").CurrEvent);
            }
        }

        [Fact]
        public void Awards_ShowMyAwards_SeasonRankingSelectorOnlyInOnlineMode()
        {
            FlightEventOffline evnt = NewOffline(-3, "EDNY");
            evnt.IsClosedSet = true;
            FlightFlownByMe won = NewFlight(evnt, 1);
            // Only the rank 1 flight gets a tile; rank 15 gets none, hence Single.
            NewFlight(evnt, 15);
            AppData.EventList.Add(evnt);

            using (FormBackground back = ShowMain())
            {
                FormMain main = back.FormMain;
                Click(main, "buttonAwards");
                FormAwards awards = (FormAwards)Top(main);
                Assert.True(Field<Panel>(awards, "panelMyAwards").Visible);
                ApAwardBox tile = Field<Control>(Field<CntlAwardsMine>(awards, "cntlMyAwards"), "flowLayoutPanel").Controls.OfType<ApAwardBox>().Single();
                Assert.Same(won, tile.EventAndFlight.MyFlight);
                Assert.False(Field<ToolStripItem>(awards, "buttonSelectSeasonRanking").Available);

                AppData.AppOptions.ModeOnOffline = AppOptions.ProgModeOnOffline.Online;
                // The selector is updated only when the screen is opened again.
                Click(main, "buttonAwards");
                Assert.True(Field<ToolStripItem>(awards, "buttonSelectSeasonRanking").Available);
            }
        }

        [Fact]
        public void Options_ProfileAndSettingsPages_UserDataSavedOnLeaving_SettingsSavedAtExitAndReadBack()
        {
            var settings = dorronor.AirshowPilot.Properties.Settings.Default;
            // Settings persist beyond the test run, so the old value is put back and saved in
            // finally.
            string contentDir = settings.SimulatorContentDirectory;
            try
            {
                FormBackground back = ShowMain();
                FormMain main = back.FormMain;
                Click(main, "buttonOptions");
                FormOptions options = (FormOptions)Top(main);
                Assert.True(Field<Panel>(options, "panelProfile").Visible);
                Click(options, "buttonSelectSettings");
                Assert.True(Field<Panel>(options, "panelSettings").Visible);

                AppData.AppOptions.NrFutureWeeksOfflineEvents = 7;
                Click(main, "buttonEventList");
                Assert.Equal(7, UserData.LoadUserData(FileMgr.UserDataFile).AppOptions.NrFutureWeeksOfflineEvents);

                File.Delete(FileMgr.UserDataFile);
                settings.SimulatorContentDirectory = "TestContent";
                back.Close();
                Assert.True(File.Exists(FileMgr.UserDataFile));
                // A new Settings instance reads the stored values, which shows that closing the
                // window saved them.
                Assert.Equal("TestContent", new dorronor.AirshowPilot.Properties.Settings().SimulatorContentDirectory);
            }
            finally
            {
                AppData.AppOptions.NrFutureWeeksOfflineEvents = 4;
                settings.SimulatorContentDirectory = contentDir;
                settings.Save();
            }
        }

        /// <summary>Posts to pControl's thread: Mono hands background completions to the first UI thread otherwise.</summary>
        internal class FormContext : SynchronizationContext
        {
            private readonly Control _control;

            public FormContext(Control pControl)
            {
                _control = pControl;
            }

            public override void Post(SendOrPostCallback pCallback, object pState)
            {
                // BeginInvoke queues the callback to the control's thread, where DoEvents in Pump
                // runs it. Send is not overridden and still runs on the caller.
                _control.BeginInvoke(pCallback, pState);
            }
        }
    }
}
