using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dorronor.AirshowPilot;
using dorronor.AirshowPilotDataLib;
using dorronor.AirshowPilotEvalLib;
using sz.UI;
using Xunit;
using static dorronor.Aerobatics.AeroFigures;

namespace Tests
{
    /// <summary>Runs alone: the tests set the static folders of FileMgrData and AppData's lists.</summary>
    [CollectionDefinition("OfflineAppData", DisableParallelization = true)]
    public class OfflineAppDataCollection : ICollectionFixture<WebServiceSetting> { }

    /// <summary>Part 005: offline events, private events, trainings, offline rankings and awards.</summary>
    [Collection("OfflineAppData")]
    public class OfflineTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own folder, because xUnit makes a new instance of the class for every
        /// test.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "OfflineTests_" + Guid.NewGuid().ToString("N"));

        public OfflineTests()
        {
            FileMgrData.ApplInstallDirectory = Path.Combine(RepoDir(), "install");
            FileMgrData.UserDataDirectory = _dir;
            // MyEventsDirectory and MyEventsFlightProgramDirectory are read from FileMgrData, so
            // UserDataDirectory must be set on the line before.
            Directory.CreateDirectory(FileMgrData.MyEventsDirectory);
            Directory.CreateDirectory(FileMgrData.MyEventsFlightProgramDirectory);
            // The install folder is set first, because FileMgr.MsgDirectory is read from
            // FileMgrData.
            MsgMgr.MsgDirectory = FileMgr.MsgDirectory;
            // These lists are static and outlive a test; clearing them keeps one test's events out
            // of another's counts.
            AppData.EventList.Clear();
            AppData.TrainingList.Clear();
        }

        public void Dispose()
        {
            AppData.EventList.Clear();
            AppData.TrainingList.Clear();
            // Resets the statics, so a later test that forgets to set them does not use this
            // test's folder, which is deleted next.
            FileMgrData.ApplInstallDirectory = null;
            FileMgrData.UserDataDirectory = null;
            Directory.Delete(_dir, true);
        }

        /// <summary>The repository's root: the nearest folder above the tests' that holds install/Events.</summary>
        internal static string RepoDir()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "install", "Events")))
            {
                // At the drive root GetDirectoryName returns null, and Path.Combine then throws;
                // this happens only if no folder above holds install/Events.
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }

        private static FlightEventOffline NewEvent(DateTime pDate, string pIcao)
        {
            var progs = new FlightProgramInfoEvent[] {
                new FlightProgramInfoEventOffline(Category.Sportsman, "Sportsman001.xml", FlightProgramInfoEvent.SourceType.installed),
                new FlightProgramInfoEventOffline(Category.Advanced, "Advanced001.xml", FlightProgramInfoEvent.SourceType.installed) };
            // The kind is Local, so the past and future events below are judged against
            // DateTime.Now.
            return new FlightEventOffline(DateTime.SpecifyKind(pDate, DateTimeKind.Local), new Dictionary<string, string> { { "en", pIcao } },
                new SzRefPointRunway(53.6264, 9.9802, 52, 233.2, pIcao, "23"), new Dictionary<string, string> { { "en", "Test" } }, progs, null);
        }

        private static FlightFlownByMe NewFlight(FlightEventOffline pEvent, int pProg, int pPoints, bool pCompetition)
        {
            var result = new FlightAnalyseResult();
            // There is a single figure worth 100, so the flight's points equal pPoints.
            result.FigureResults.Add(new FlightAnalyseFigureResult("szgate_line") { PointsMax = 100, PointsGot = pPoints });
            var flight = new FlightFlownByMe(pEvent.FlightPrograms[pProg], "log" + pPoints, DateTime.UtcNow, TimeSpan.FromMinutes(5),
                "Stand-in Extra 300", "Extra 300 (stand-in)", pCompetition) { FlightResult = result };
            // Adds the flight to the event, so the event's rankings include it.
            pEvent.AddFlight(flight);
            return flight;
        }

        internal static IEnumerable<Control> AllControls(Control pParent)
        {
            // Walks the whole tree depth first and lists each parent before its children.
            return pParent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }

        [Fact]
        public void OfflineEvents_AreGeneratedForTheProfileWeeks_WithoutDuplicates()
        {
            var updater = new ProgUpdaterOfflineEvents();
            // The next three Saturdays after this Wednesday are days 6, 13 and 20, as the assert
            // below expects.
            DateTime wednesday = new DateTime(2026, 6, 3);

            updater.GenerateEventsFromMaster(wednesday, DayOfWeek.Saturday, TimeSpan.FromHours(14), 3);
            // A second run with the same arguments must add no events; the exact day list below
            // checks this.
            updater.GenerateEventsFromMaster(wednesday, DayOfWeek.Saturday, TimeSpan.FromHours(14), 3);

            Assert.Equal(new[] { 6, 13, 20 }, AppData.EventList.Select(e => e.DateTimeOrig.Day).OrderBy(d => d).ToArray());
            foreach (FlightEventOnOffline evnt in AppData.EventList)
            {
                Assert.Equal(DayOfWeek.Saturday, evnt.DateTimeOrig.DayOfWeek);
                Assert.Equal(14, evnt.DateTimeOrig.Hour);
                Assert.Equal(new[] { Category.Sportsman, Category.Advanced, Category.Display }, evnt.FlightPrograms.Select(p => p.FigureCategory).ToArray());
                Assert.All(evnt.FlightPrograms, p => Assert.NotEmpty(p.AllFigureTitles));
                Assert.StartsWith(evnt.LocICAO, evnt.Populations.Single().PopulationFileName);
                Assert.True(File.Exists(evnt.Populations.Single().PopulationFullFileName));
            }
        }

        [Fact]
        public void PrivateEvents_AreImported_ProblemsAreReportedAndSkipped()
        {
            // The date is a week ahead, so the import does not see the event as past.
            string date = DateTime.Now.AddDays(7).ToString("yyyy-MM-dd");
            Action<string, string, string> write = (pIcao, pProg, pPop) => File.WriteAllText(Path.Combine(FileMgrData.MyEventsDirectory, pIcao + ".xml"),
                "<FlightEvent><Date>" + date + "</Date><Description language=\"en\">Mine</Description><Airport language=\"en\">" + pIcao + "</Airport>"
                + "<Reference_Runway><latitude>47.7933</latitude><longitude>13.0043</longitude><heading>157.1</heading><altitudeFt>1411</altitudeFt>"
                + "<airportIcao>" + pIcao + "</airportIcao><runwayId>15</runwayId></Reference_Runway>" + pProg
                + "<Population type=\"installed\">" + pPop + "</Population></FlightEvent>");
            // Only LOWS is valid. Each of the other three fails in one way: a missing program, an
            // unreadable program or a missing population.
            write("LOWS", "<FlightProgram category=\"Sportsman\" type=\"installed\">Sportsman001.xml</FlightProgram>", "LOWS001.xml");
            write("EDDH", "<FlightProgram category=\"Sportsman\" type=\"installed\">Missing001.xml</FlightProgram>", "EDDH001.xml");
            write("EDNY", "<FlightProgram category=\"Display\" type=\"myDefined\">Bad.xml</FlightProgram>", "EDNY001.xml");
            write("EDDF", "<FlightProgram category=\"Sportsman\" type=\"installed\">Sportsman001.xml</FlightProgram>", "EDDF001.xml");
            // This is unfinished XML, so Bad.xml exists but cannot be read.
            File.WriteAllText(Path.Combine(FileMgrData.MyEventsFlightProgramDirectory, "Bad.xml"), "<Aerobatic-Flight-Program>");
            var errors = new Dictionary<string, string>();
            var updater = new ProgUpdaterPrivateEvents();
            // Errors are keyed by file name. Dictionary.Add throws on a second error for the same
            // file, so each file may report only once.
            updater.ErrorOccurred += (s, e) => errors.Add(Path.GetFileNameWithoutExtension(e.value[0]), e.value[1]);

            // The event file holds only a date; the time of day comes from this argument, and the
            // assert below checks hour 15.
            updater.ImportEvents(DateTime.Now, TimeSpan.FromHours(15));

            Assert.Equal("LOWS", AppData.EventList.Single().LocICAO);
            Assert.Equal(15, AppData.EventList.Single().DateTimeOrig.Hour);
            Assert.Equal(MsgMgr.getMsg("021FlightProgNotFound", "Missing001.xml"), errors["EDDH"]);
            Assert.Equal(MsgMgr.getMsg("021FlightProgInvalid", "Bad.xml"), errors["EDNY"]);
            Assert.Equal(MsgMgr.getMsg("021PopulationNotFound", "EDDF001.xml"), errors["EDDF"]);
        }

        [Fact]
        public void Trainings_ComeFromTheMasterFile_AChangedOneIsUpdated()
        {
            new ProgUpdaterTrainings().UpdateTrainings();
            // This reference is kept so that the last assert checks that the same object was
            // changed in place, not replaced.
            FlightEventTraining sportsman = AppData.TrainingList.Single(t => t.FlightProgram.FlightProgFilename == "TrainingSportsman.xml");
            Assert.Equal(3, AppData.TrainingList.Count);

            // The changed master file is written to the temp folder, so the file in the repository
            // stays as it is.
            string changedInstall = Path.Combine(_dir, "install");
            Directory.CreateDirectory(Path.Combine(changedInstall, "Trainings"));
            File.WriteAllText(Path.Combine(changedInstall, "Trainings", "Trainings.xml"),
                File.ReadAllText(FileMgr.TrainingsMasterFile).Replace("Sportsman basics", "Sportsman first steps"));
            FileMgrData.ApplInstallDirectory = changedInstall;
            new ProgUpdaterTrainings().UpdateTrainings();

            // The count is still 3: the changed training was updated, not added again.
            Assert.Equal(3, AppData.TrainingList.Count);
            Assert.Equal("Sportsman first steps", sportsman.Name);
        }

        [Fact]
        public void PastOfflineEvents_AreClosedAndRanked()
        {
            FlightEventOffline past = NewEvent(DateTime.Now.AddDays(-2), "EDDH");
            FlightEventOffline future = NewEvent(DateTime.Now.AddDays(5), "LOWS");
            FlightFlownByMe best = NewFlight(past, 0, 70, true);
            // A lower competition flight and a higher non-competition one: my ranked flight must
            // be the 70.
            NewFlight(past, 0, 50, true);
            NewFlight(past, 0, 99, false);
            AppData.EventList.Add(past);
            AppData.EventList.Add(future);
            var updater = new EventUpdaterOffline();

            updater.CloseEvents(DateTime.Now);
            updater.UpdateRankings();
            // This runs a second time; the counts and ranks below must still hold after it.
            updater.UpdateRankings();

            Assert.True(past.IsClosed);
            Assert.False(future.IsClosed);
            Assert.Empty(future.BestFlights);
            Assert.Equal(FlightEventBase.IsNewStatus.IsRankingNew, past.NewStatus);
            FlightFlownBest[] sportsman = past.BestFlights.Where(f => f.FigureCategory == Category.Sportsman).ToArray();
            // The count is checked as a range. It is one above Advanced's range, and Advanced
            // holds no flight of mine.
            Assert.InRange(sportsman.Length, 21, 30);
            FlightFlownBest mine = sportsman.Single(f => f.IsMyFlightFlag == FlightFlownBest.IsMyFlight.Yes);
            Assert.Equal(70, mine.PointsGot);
            Assert.Equal(mine.Rank, best.Rank);
            // A flight's rank is 1 plus the number of flights with more points, so ties share a
            // rank. For example 90, 70, 70, 50 gives ranks 1, 2, 2, 4.
            Assert.All(sportsman, f => Assert.Equal(1 + sportsman.Count(o => o.PointsGot > f.PointsGot), f.Rank));
            Assert.InRange(past.BestFlights.Count(f => f.FigureCategory == Category.Advanced), 20, 29);

            var page = new CntlRankingEventOffline();
            page.CurrEventOffline = past;
            DataGridView grid = AllControls(page).OfType<ApDataGridView>().Single();
            // The page shows one row for each Sportsman entry.
            Assert.Equal(sportsman.Length, grid.Rows.Count);
        }

        [Fact]
        public void MyAwards_ShowATileForEachAward_FilteredByCategory()
        {
            FlightEventOffline evnt = NewEvent(DateTime.Now.AddDays(-9), "EDNY");
            // Program 0 is Sportsman and program 1 is Advanced, as built in NewEvent.
            evnt.SetFlightRank(NewFlight(evnt, 0, 80, true), 1);
            evnt.SetFlightRank(NewFlight(evnt, 1, 60, true), 3);
            // Rank 12 earns no award, so only two tiles are expected.
            evnt.SetFlightRank(NewFlight(evnt, 1, 20, true), 12);
            AppData.EventList.Add(evnt);
            var awards = new CntlAwardsMine();

            awards.PrepareData();
            ApAwardBox[] tiles = AllControls(awards).OfType<ApAwardBox>().ToArray();
            Assert.Equal(2, tiles.Length);
            Assert.Equal(new[] { FlightFlownByUser.Award.One, FlightFlownByUser.Award.Three }, tiles.Select(t => t.EventAndFlight.MyFlight.AwardGot).ToArray());
            TableLayoutPanel layout = MainProgramTests.Field<TableLayoutPanel>(tiles[0], "tableLayoutPanel");
            // The category sits in row 4, column 0, and the ICAO code beside it in column 1.
            Assert.Equal(new TableLayoutPanelCellPosition(0, 4), layout.GetPositionFromControl(MainProgramTests.Field<Control>(tiles[0], "labelCategory")));
            Assert.Equal(new TableLayoutPanelCellPosition(1, 4), layout.GetPositionFromControl(MainProgramTests.Field<Control>(tiles[0], "labelIcao")));

            // Filtering by Advanced leaves only the rank-3 flight; the rank-1 flight is Sportsman.
            awards.toolStripMyFilter.Items.OfType<ApToolStripComboBoxForIcons>().First().SelectedItem = Category.Advanced;
            Assert.Equal(FlightFlownByUser.Award.Three, AllControls(awards).OfType<ApAwardBox>().Single().EventAndFlight.MyFlight.AwardGot);
        }
    }
}
