using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Schema;
using dorronor.AirshowPilotDataLib;
using dorronor.AirshowPilotEvalLib;
using sz.UI;
using Xunit;
using static dorronor.Aerobatics.AeroFigures;

namespace Tests
{
    /// <summary>Part 001: event XML, event bookkeeping, stored data.</summary>
    public class DataTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "DataTests_" + Guid.NewGuid().ToString("N"));

        public DataTests()
        {
            Directory.CreateDirectory(_dir);
            FileMgrData.ApplInstallDirectory = Path.Combine(_dir, "install");
            FileMgrData.UserDataDirectory = Path.Combine(_dir, "user");
        }

        public void Dispose()
        {
            FileMgrData.ApplInstallDirectory = null;
            FileMgrData.UserDataDirectory = null;
            Directory.Delete(_dir, true);
        }

        private static Dictionary<string, string> Texts(string pEn, string pDe)
        {
            return new Dictionary<string, string> { { "en", pEn }, { "de", pDe } };
        }

        private static FlightEventOffline NewOfflineEvent(params FlightProgramInfoEvent[] pProgs)
        {
            return new FlightEventOffline(new DateTime(2020, 6, 14, 10, 0, 0, DateTimeKind.Local),
                Texts("Zurich", "Zürich"), new SzRefPointRunway(47.45, 8.55, 1416, 160.5, "LSZH", "16"),
                Texts("Summer show", "Sommershow"), pProgs,
                new[] { new PopulationInfo("crowd.xml", PopulationInfo.SourceType.installed) }, "Anna");
        }

        private static FlightAnalyseResult Result(int pPointsGot)
        {
            FlightAnalyseResult lRes = new FlightAnalyseResult();
            lRes.FigureResults.Add(new FlightAnalyseFigureResult("Loop") { PointsMax = 100, PointsGot = pPointsGot });
            return lRes;
        }

        private static FlightFlownByMe Flight(FlightProgramInfoBase pProg, int pSec, bool pCompetition, int pPoints)
        {
            FlightFlownByMe lFlt = new FlightFlownByMe(pProg, string.Format("2020-06-14_10-00-{0:D2}", pSec),
                new DateTime(2020, 6, 14, 10, 0, pSec, DateTimeKind.Local), TimeSpan.FromSeconds(95), "Extra 300", "Extra", pCompetition);
            lFlt.FlightResult = Result(pPoints);
            return lFlt;
        }

        [Fact]
        public void EventXml_WrittenAndReadBack_OfflineAndOnline_InvalidRefused()
        {
            // an installed flight program, read from <install>/Events/FlightPrograms/<Category>/
            string lProgDir = Path.Combine(FileMgrData.InstalledEventsFlightProgramDirectory, "Sportsman");
            Directory.CreateDirectory(lProgDir);
            File.WriteAllText(Path.Combine(lProgDir, "Sportsman001.xml"),
                "<Aerobatic-Flight-Program><RefPoint><Latitude>47.45</Latitude><Longitude>8.55</Longitude><AltitudeFt>1416</AltitudeFt>" +
                "<Heading>160</Heading></RefPoint><PreferredAircraft>Extra 300</PreferredAircraft><AerobaticFigures>" +
                "<AerobaticFigure seqNr=\"2\"><title>szgate_loop</title></AerobaticFigure>" +
                "<AerobaticFigure seqNr=\"1\"><title>szgate_line</title></AerobaticFigure></AerobaticFigures></Aerobatic-Flight-Program>");

            FlightEventOffline lOff = NewOfflineEvent(
                new FlightProgramInfoEventOffline(Category.Sportsman, "Sportsman001.xml", FlightProgramInfoEvent.SourceType.installed),
                new FlightProgramInfoEventOffline(Category.Advanced, "Mine.xml", FlightProgramInfoEvent.SourceType.myDefined));
            string lFile = Path.Combine(_dir, lOff.FileName);
            lOff.SaveXmlFile(lFile);

            FlightEventOffline lOff2 = FlightEventOffline.Load(lFile, new TimeSpan(14, 30, 0));
            Assert.Equal("2020-06-14_LSZH.xml", Path.GetFileName(lFile));
            Assert.Equal(new DateTime(2020, 6, 14, 14, 30, 0), lOff2.DateTimeOrig);
            Assert.Equal(DateTimeKind.Local, lOff2.DateTimeOrig.Kind);
            Assert.True(lOff2.IsOffline);
            Assert.Equal(lOff.LocsAirport, lOff2.LocsAirport);
            Assert.Equal(lOff.Descriptions, lOff2.Descriptions);
            Assert.Equal(new object[] { 47.45, 8.55, 1416, 160.5, "LSZH", "16" },
                new object[] { lOff2.RefPoint.Latitude, lOff2.RefPoint.Longitude, lOff2.RefPoint.AltitudeInFt, lOff2.RefPoint.Heading, lOff2.RefPoint.Icao, lOff2.RefPoint.RunwayId });
            Assert.Equal(new[] { "Sportsman/installed/Sportsman001.xml", "Advanced/myDefined/Mine.xml" },
                lOff2.FlightPrograms.Select(p => p.FigureCategory + "/" + p.Source + "/" + p.FlightProgFilename));
            Assert.Equal(new[] { "szgate_line", "szgate_loop" }, lOff2.FlightPrograms[0].AllFigureTitles);
            Assert.Equal(Path.Combine(FileMgrData.InstalledPopulationDirectory, "crowd.xml"), lOff2.PopulationFullFilenames.Single());
            Assert.Equal("Anna", lOff2.AuthorName);

            FlightEventOnline lOn = new FlightEventOnline(new DateTime(2021, 1, 2, 0, 0, 0, DateTimeKind.Utc),
                Texts("Bern", "Bern"), new SzRefPointRunway(46.91, 7.5, 1674, 140.0, "LSZB", "14"), Texts("Online", "Online"),
                new FlightProgramInfoEvent[] { new FlightProgramInfoEventOnline(Category.Display, "Display007.xml") }, null);
            FlightEventOnline lOn2 = FlightEventOnline.Parse(lOn.GetXmlString());
            Assert.Equal(new DateTime(2021, 1, 2, 0, 0, 0, DateTimeKind.Utc), lOn2.DateTimeOrig);
            Assert.Equal(DateTimeKind.Utc, lOn2.DateTimeOrig.Kind);
            Assert.Equal(Category.Display, Assert.IsType<FlightProgramInfoEventOnline>(lOn2.FlightPrograms.Single()).FigureCategory);
            Assert.Null(lOn2.Populations);
            Assert.Equal("", lOn2.AuthorName);

            // an offline file is no online event, and a file without its runway is refused
            Assert.ThrowsAny<XmlSchemaException>(() => FlightEventOnline.Load(lFile));
            File.WriteAllText(lFile, File.ReadAllText(lFile).Replace("Reference_Runway", "Runway"));
            Assert.ThrowsAny<XmlSchemaException>(() => FlightEventOffline.Load(lFile, TimeSpan.Zero));
        }

        [Fact]
        public void Event_AddFlights_StatusPointsRanksAwards()
        {
            FlightProgramInfoEvent lProg = new FlightProgramInfoEventOffline(Category.Sportsman, "Sportsman001.xml", FlightProgramInfoEvent.SourceType.installed);
            FlightEventOffline lEvt = NewOfflineEvent(lProg);
            List<string> lChanged = new List<string>();
            lEvt.PropertyChanged += (s, e) => lChanged.Add(e.PropertyName);

            lEvt.AddFlight(Flight(lProg, 1, false, 90));             // training flight: not attended
            Assert.Equal(FlightEventOnOffline.EventStatus.Open, lEvt.Status);
            Assert.Null(lEvt.BestPointsAttended);

            FlightFlownByMe lBest = Flight(lProg, 2, true, 70);
            lEvt.AddFlight(lBest);
            Assert.Equal(FlightEventOnOffline.EventStatus.Attended, lEvt.Status);
            Assert.Contains("Status", lChanged);
            FlightFlownByMe lDisq = Flight(lProg, 3, true, 99);
            lDisq.FlightResult.Disqualify(FlightAnalyseResult.DisqualificationReason.Slew, TimeSpan.FromSeconds(5));
            lEvt.AddFlight(lDisq);
            lEvt.AddFlight(Flight(lProg, 4, true, 40));
            Assert.Equal(FlightEventOnOffline.EventStatus.Complete, lEvt.Status);
            Assert.Equal(90, lEvt.BestPoints);
            Assert.Equal(70, lEvt.BestPointsAttended);
            Assert.Equal(FlightFlownByUser.FlightResultSummary.Disqualified, lDisq.FlightSummary);
            Assert.True(lEvt.AreCompetitionFlightsCompleteForCat(Category.Sportsman));

            // ranking: my best flight among simulated competitors
            FlightFlownBest lMine = new FlightFlownBest(lBest, "Me", 123) { IsMyFlightFlag = FlightFlownBest.IsMyFlight.Yes };
            lEvt.BestFlights.Add(new FlightFlownBestDummy(lProg, "Bob", Result(80)) { RankSet = 1 });
            lEvt.BestFlights.Add(lMine);
            lMine.RankSet = 2;
            lEvt.SetFlightRank(lBest.FlightLogName, 2);
            Assert.Equal(2, lEvt.BestRank);
            Assert.Null(lEvt.BestPointsAttended);
            Assert.Equal(FlightFlownByUser.Award.Two, lBest.AwardGot);
            Assert.Equal(FlightFlownByUser.Award.One, lEvt.BestFlights[0].AwardGot);
            Assert.Equal(FlightFlownByUser.Award.None, FlightFlownByUser.GetAwardForRank(9));
            Assert.True(lEvt.AreBestFlightsFinal);
            Assert.Equal(Path.Combine(FileMgrData.BestFlightsDirectory, "02", "32100_2020-06-14_10-00-02"), lMine.FlightLogDirectory);
            Assert.False(lEvt.BestFlights[0].FlightLogDirExists);

            lEvt.IsClosedSet = true;
            Assert.Equal(FlightEventOnOffline.EventStatus.Finished, lEvt.Status);
        }

        [Fact]
        public void StoredData_BinaryRoundTrip_KeepsEventsFlightsAndTrainings()
        {
            FlightProgramInfoEvent lProg = new FlightProgramInfoEventOffline(Category.Sportsman, "Sportsman001.xml", FlightProgramInfoEvent.SourceType.installed);
            FlightEventOffline lEvt = NewOfflineEvent(lProg);
            FlightFlownByMe lFlt = Flight(lProg, 2, true, 70);
            lEvt.AddFlight(lFlt);
            lEvt.SetFlightRank(lFlt, 3);
            lEvt.BestFlights.Add(new FlightFlownBestDummy(lProg, "Bob", Result(80)) { RankSet = 1 });
            lEvt.BestFlights.Add(new FlightFlownBest(lFlt, "Me", 123) { RankSet = 3, IsMyFlightFlag = FlightFlownBest.IsMyFlight.Yes });
            FlightEventTraining lTrn = new FlightEventTraining(Texts("Loop", "Looping"), Texts("Learn", "Lernen"),
                new FlightProgramInfoTraining(Category.Advanced, "Training1.xml"), "demo_01");

            BinaryFormatter lBf = new BinaryFormatter();
            MemoryStream lStrm = new MemoryStream();
            lBf.Serialize(lStrm, new object[] { lEvt, lTrn });
            lStrm.Position = 0;
            object[] lBack = (object[])lBf.Deserialize(lStrm);

            FlightEventOffline lEvt2 = Assert.IsType<FlightEventOffline>(lBack[0]);
            FlightFlownByMe lFlt2 = lEvt2.MyFlights.Single();
            Assert.Equal(new object[] { lFlt.FlightLogName, "Sportsman001.xml", 70, 3, true, lFlt.DateTimeLocal },
                new object[] { lFlt2.FlightLogName, lFlt2.FlightProgFilename, lFlt2.PointsGot, lFlt2.Rank, lFlt2.IsCompetition, lFlt2.DateTimeLocal });
            Assert.Equal(new[] { "Bob/1/80/No", "Me/3/70/Yes" },
                lEvt2.BestFlights.Select(f => f.UserName + "/" + f.Rank + "/" + f.PointsGot + "/" + f.IsMyFlightFlag));
            Assert.IsType<FlightFlownBestDummy>(lEvt2.BestFlights[0]);
            Assert.Equal(new object[] { "Anna", FlightEventOnOffline.EventStatus.Attended, false },
                new object[] { lEvt2.AuthorName, lEvt2.Status, lEvt2.IsNew });
            FlightEventTraining lTrn2 = Assert.IsType<FlightEventTraining>(lBack[1]);
            Assert.Equal(Path.Combine(FileMgrData.DemoFlightsDirectory, "demo_01"), lTrn2.DemoFlight.FlightLogDirectory);
            Assert.Equal(Category.Advanced, lTrn2.DemoFlight.FigureCategory);
        }

        [Fact]
        public void LocalizedText_FallsBackToEnglishThenFirst()
        {
            MsgLanguage lOld = MsgMgr.currMsgLanguage;
            try
            {
                FlightEventOffline lEvt = NewOfflineEvent(new FlightProgramInfoEventOffline(Category.Sportsman, "S.xml", FlightProgramInfoEvent.SourceType.installed));
                MsgMgr.currMsgLanguage = new MsgLanguage("de");
                Assert.Equal("Sommershow", lEvt.Description);
                MsgMgr.currMsgLanguage = new MsgLanguage("fr");
                Assert.Equal("Summer show", lEvt.Description);
                FlightEventTraining lTrn = new FlightEventTraining(new Dictionary<string, string> { { "it", "Giro" }, { "de", "Rolle" } },
                    Texts("a", "b"), new FlightProgramInfoTraining(Category.Advanced, "T.xml"), null);
                Assert.Equal("Giro", lTrn.Name);
            }
            finally
            {
                MsgMgr.currMsgLanguage = lOld;
            }
        }
    }
}
