using System;
using System.Collections.Generic;
using System.IO;
using dorronor.Aerobatics;
using dorronor.FDRLibFP;
using sz.FDRLib;
using sz.SimObjects;
using sz.UI;
using sz.Utils;
using Xunit;

namespace Tests
{
    /// <summary>sz.FDRLib with 004: a flight log written while recording and read back.</summary>
    [Collection("LogDirectoryRoot")]
    public class FdrTests : IDisposable
    {
        /// <summary>
        /// Each instance gets a root of its own under the temp folder, so a log from another run
        /// can never be found here; Dispose deletes the whole tree.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "FdrTests_" + Guid.NewGuid().ToString("N"));

        public FdrTests()
        {
            // LogDirectoryRoot is static, so every class that sets it shares the
            // "LogDirectoryRoot" collection, and xUnit never runs such classes at the same time.
            FDRFlightLogBase.LogDirectoryRoot = _root;
        }

        public void Dispose()
        {
            // A test that fails before writing leaves no root, and Directory.Delete would throw
            // DirectoryNotFoundException on it.
            if (Directory.Exists(_root))
            {
                Directory.Delete(_root, true);
            }
        }

        private static FSDataFDR Sample(int pSec)
        {
            // The longitude moves 0.001 per second, so each sample differs; Sample(6) lies at
            // 8.006.
            return new FSDataFDR { Pos = new PosAbs(47.0, 8.0 + pSec * 0.001, 1500, 90, 0, 0) };
        }

        [Fact]
        public void FlightLogWithFigureRecordsIsReadBack()
        {
            FDRFlightLogFP log = FDRFlightLogFP.CreateNew();
            log.AppendRecItem(new RecItemStartFP(0.125f, "prog", new SzRefPointRunway(47.0, 8.0, 500, 90.0, "LSZH", "09")));
            log.AppendRecItem(new RecItemFigureShown(TimeSpan.FromSeconds(1), 0,
                new SimObjAeroFigure("szgate_loop", 47.0, 8.002, 90, 1500, "Stand-in Extra 300")));
            // Nine position records, at seconds 0 through 8.
            for (int i = 0; i <= 8; i++)
            {
                log.AppendRecItem(new RecItemUAPos(TimeSpan.FromSeconds(i), Sample(i)));
            }
            log.AppendRecItem(new RecItemFigureStart(TimeSpan.FromSeconds(2.5), 0, Sample(2)));
            log.AppendRecItem(new RecItemFigureEnd(TimeSpan.FromSeconds(6.5), 0, Sample(6)));
            log.AppendRecItem(new RecItemSceneryPop(TimeSpan.FromSeconds(8), "crowd",
                new List<SimObjCrea> { new SimObjCrea("apDummyAircraft_small", 47.0, 8.0, 90, 500) }));
            DateTime start = new DateTime(2020, 6, 14, 10, 0, 5);
            log.UpdateSummary(new RecItemSummary(TimeSpan.FromSeconds(8), start, "Stand-in Extra 300", "Extra 300"));

            // 005 finds the log again as <root>\<last 2 chars of Key>\<Key>.
            Assert.Equal(Path.Combine(_root, log.Key.Substring(log.Key.Length - 2), log.Key), log.LogDirectory);

            FDRFlightLogFP read = FDRFlightLogFP.CreateFromLogDirectory(log.LogDirectory, true);
            read.LoadRecItems();
            Assert.Equal(start, read.StartTime);
            Assert.Equal(TimeSpan.FromSeconds(8), read.Duration);
            Assert.Equal("Extra 300", read.AcftName);
            List<RecItem> items = read.RecItemsAll;
            // 1 start + 1 shown + 9 positions + figure start + figure end + scenery = 14. They
            // come back in time order, with ties kept in append order: the figure shown at 1 s is
            // index 2, after the start and the 0 s position, and the figure end at 6.5 s is index
            // 10.
            Assert.Equal(14, items.Count);
            Assert.Equal("LSZH", Assert.IsType<RecItemStartFP>(items[0]).RefPointRunway.Icao);
            RecItemFigureShown shown = Assert.IsType<RecItemFigureShown>(items[2]);
            Assert.Equal("szgate_loop", shown.ShownFigure.title);
            Assert.Equal(20, shown.ShownFigure.PointsMax);
            Assert.Equal(0, Assert.IsType<RecItemFigureEnd>(items[10]).FigureIdx);
            Assert.Equal("apDummyAircraft_small", Assert.IsType<RecItemSceneryPop>(items[13]).SimObjects[0].title);

            // A figure's samples include its start and end records; the exact-type export leaves them out.
            Assert.Equal(6, read.GetRecItemPosForInterval(TimeSpan.FromSeconds(2.5), TimeSpan.FromSeconds(6.5), -1f, false).Count);
            // The positions inside 2.5..6.5 s lie at 3, 4, 5 and 6 s. A 2 s step from the first of
            // them keeps 3 and 5.
            List<RecItemUAPos> everyTwoSec = read.GetRecItemPosForInterval(TimeSpan.FromSeconds(2.5), TimeSpan.FromSeconds(6.5), 2f, true);
            Assert.Equal(new[] { 3.0, 5.0 }, everyTwoSec.ConvertAll(r => r.SpanSinceStart.TotalSeconds));

            // This deletes the log directory itself, not just the records in it.
            read.Remove();
            Assert.False(Directory.Exists(log.LogDirectory));
        }
    }
}
