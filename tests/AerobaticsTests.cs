using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using dorronor.Aerobatics;
using sz.SimConnectUtils;
using sz.SimObjects;
using sz.UI;
using sz.Utils;
using Xunit;
using static Tests.MainProgramTests;

namespace Tests
{
    /// <summary>Part 007 and sz.FSPopulateUtils: figure catalogue, flight-program layout, gate passing, gates in the simulator.</summary>
    [Collection("Simulator")]
    public class AerobaticsTests
    {
        private static readonly string RepoDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", ".."));

        private static readonly SzRefPointRunway Runway = new SzRefPointRunway(50.9, 4.5, 184, 250d, "EBBR", "25R");

        // seqNr 2 is listed first: the figures are laid out in seqNr order, as 001 lists them.
        private const string ProgramXml =
            "<Aerobatic-Flight-Program>" +
            "<RefPoint><Latitude>47.0</Latitude><Longitude>8.0</Longitude><AltitudeFt>1400</AltitudeFt><Heading>90</Heading></RefPoint>" +
            "<PreferredAircraft>Stand-in Extra 300</PreferredAircraft>" +
            "<DistBetweenFiguresFt>1000</DistBetweenFiguresFt>" +
            "<AerobaticFigures>" +
            "<AerobaticFigure seqNr=\"2\"><title>szgate_turn180</title></AerobaticFigure>" +
            "<AerobaticFigure seqNr=\"1\"><title>szgate_line</title></AerobaticFigure>" +
            "<AerobaticFigure seqNr=\"3\"><title>szgate_loop</title></AerobaticFigure>" +
            "</AerobaticFigures></Aerobatic-Flight-Program>";

        [Fact]
        public void CatalogueHasFiguresOfEveryCategoryWithScorableTemplates()
        {
            var expected = new[]
            {
                Tuple.Create("szgate_line", AeroFigures.Category.Sportsman, 10),
                Tuple.Create("szgate_loop", AeroFigures.Category.Sportsman, 20),
                Tuple.Create("szgate_turn180", AeroFigures.Category.Sportsman, 15),
                Tuple.Create("szgate_roll", AeroFigures.Category.Advanced, 30),
                Tuple.Create("szgate_immelmann", AeroFigures.Category.Advanced, 30),
                Tuple.Create("szgate_flyby", AeroFigures.Category.Display, 10),
                Tuple.Create("szgate_flyby_inverted", AeroFigures.Category.Display, 20),
            };
            foreach (var e in expected)
            {
                SimObjAeroFigure figure = new SimObjAeroFigure(e.Item1, 0, 0, 0, 0, "");
                Assert.True(AeroFigures.IsAeroFigure(e.Item1), e.Item1);
                Assert.Equal(e.Item2, figure.AeroCategory);
                Assert.Equal(e.Item3, AeroFigures.GetPointsMaxForFigure(e.Item1));
                Assert.NotEmpty(figure.FlightCoordinateList);
                foreach (FlightCoordinate[] template in figure.FlightCoordinateList)
                {
                    Assert.Equal(1d, template.Max(c => Math.Max(Math.Abs(c.x), Math.Max(Math.Abs(c.y), Math.Abs(c.z)))), 6);
                    Assert.All(template, c => Assert.InRange(c.p, 0, 3));
                }
            }
            Assert.True(AeroFigures.GetIsFlyByForFigure("szgate_flyby"));
            Assert.True(AeroFigures.IsAeroFigureEndGate("szgate_fin"));
        }

        [Fact]
        public void FlightProgramIsLaidOutAtTheRunway()
        {
            FSPopulationFP program = new FSPopulationFP();
            program.Parse("Prog001.xml", ProgramXml, false);
            program.setRefPoint(Runway, true);

            Assert.Equal(new[] { "szgate_line", "szgate_turn180", "szgate_loop" },
                Enumerable.Range(0, program.Count).Select(i => program[i].title));
            Assert.Equal("Prog001", program.ShortName);
            SimObjAeroFigure line = (SimObjAeroFigure)program[0], turn = (SimObjAeroFigure)program[1], loop = (SimObjAeroFigure)program[2];

            // figure 0 at the start position: 1500 ft above the runway point, runway heading
            AssertNear(new PosAbs(50.9, 4.5, 184 + 1500, 250, 0, 0), line.Pos.Value);
            AssertNear(program.StartPos, line.Pos.Value);
            // figure i: 1000 ft beyond the end gate of figure i-1, in its heading
            AssertNear(line.Pos.Value.GCAddPosAbsRelative(new PosAbsRelative(3000, 0, 0, 0, 0, 0)), turn.Pos.Value);
            AssertNear(turn.GateEndPos.GCAddPosAbsRelative(new PosAbsRelative(1000, 0, 0, 0, 0, 0)), loop.Pos.Value);
            Assert.Equal(70d, loop.heading.Value, 6);
        }

        [Fact]
        public void GatePassedOnlyThroughTheGateInItsDirection()
        {
            PosAbs gatePos = new PosAbs(50.9, 4.5, 1684, 250, 0, 0);
            GateInSim gate = new GateInSim("szgate_loop", gatePos);
            Func<double, double, double, PosAbs> at = (dist, brg, hdg) =>
            {
                PosAbs p = gatePos.GCAddPosAbsRelative(new PosAbsRelative(dist, brg, 0, 0, 0, 0));
                p.Heading = hdg;
                return p;
            };

            Assert.True(AeroFigures.GatePassed(gate, at(200, 180, 250), at(200, 0, 250)));
            Assert.False(AeroFigures.GatePassed(gate, at(200, 180, 250), at(30, 180, 250)));   // not yet there
            Assert.False(AeroFigures.GatePassed(gate,
                at(200, 180, 250).GCAddPosAbsRelative(new PosAbsRelative(200, 270, 0, 0, 0, 0)),
                at(200, 0, 250).GCAddPosAbsRelative(new PosAbsRelative(200, 270, 0, 0, 0, 0))));   // 200 ft beside
            Assert.False(AeroFigures.GatePassed(gate, at(200, 0, 70), at(200, 180, 70)));        // reversed
        }

        [Fact]
        public void FlightProgramGatesAreCreatedInTheSimulatorAndRemoved()
        {
            string dir = Path.Combine(Path.GetTempPath(), "aerotest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string log = Path.Combine(dir, "sim.log");
            int port = RecorderTests.FreePort();
            Process sim = Process.Start(new ProcessStartInfo("dotnet",
                string.Format("\"{0}\" --port {1} --log \"{2}\" --content \"{3}\"",
                    Path.Combine(RepoDir, "install", "Simulator", "FlightSimulator.dll"), port, log,
                    Path.Combine(RepoDir, "stubs", "FlightSimulator", "Content")))
            { UseShellExecute = false });
            try
            {
                SimConnectHandler.ServerPort = port;
                SimConnectHandler handler = new SimConnectHandler();
                ManualResetEventSlim connected = new ManualResetEventSlim();
                handler.StatusChanged += (s, e) => { if (handler.status == SimConnectHandler.Status.connected) connected.Set(); };
                Assert.True(WaitFor(() => handler.connect("AerobaticsTests")), "stand-in simulator not reached");
                Assert.True(connected.Wait(5000));

                FSPopulationFP program = new FSPopulationFP();
                program.Parse("Prog001", ProgramXml, false);
                program.setRefPoint(Runway, true);
                program.CreateInFS = true;

                SimObjAeroFigure line = (SimObjAeroFigure)program[0];
                Assert.All(Enumerable.Range(0, program.Count), i => Assert.Equal(SimObjBase.Status.Created, program[i].status));
                Assert.True(line.GateEndIsCreatedInFS && line.ExampleIsCreatedInFS);
                Assert.True(WaitFor(() => ReadLog(log).Contains("created: szgate_loop")));
                string created = ReadLog(log);
                foreach (string title in new[] { "szgate_line", "szgate_turn180", "szgate_fin", "Stand-in Extra 300" })
                {
                    Assert.Contains("created: " + title, created);
                }

                program.CreateInFS = false;
                Assert.Equal(SimObjBase.Status.NotCreated, line.status);
                Assert.False(line.GateEndIsCreatedInFS || line.ExampleIsCreatedInFS);
                Assert.True(WaitFor(() => ReadLog(log).Contains("(0 objects)")), "objects left in the simulator");
                handler.disconnect();
            }
            finally
            {
                sim.Kill();
                sim.WaitForExit();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>A gate that is in the simulator (FSPos known).</summary>
        private class GateInSim : SimObjBase
        {
            public GateInSim(string pTitle, PosAbs pPos)
                : base(pTitle)
            {
                PosSet = pPos;
                _fsPos = pPos;
            }
        }

        private static void AssertNear(PosAbs pExpected, PosAbs pActual)
        {
            Assert.InRange(SzUtils.GCDistanceInFeet(pExpected.Latitude, pExpected.Longitude, pActual.Latitude, pActual.Longitude), 0d, 1d);
            Assert.Equal(pExpected.Altitude, pActual.Altitude, 3);
            Assert.Equal(pExpected.Heading, pActual.Heading, 3);
        }

        private static string ReadLog(string pFile)
        {
            if (!File.Exists(pFile))
            {
                return "";
            }
            using (StreamReader r = new StreamReader(new FileStream(pFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return r.ReadToEnd();
            }
        }
    }
}
