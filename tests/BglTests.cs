using System;
using System.IO;
using dorronor.BglAnalyser;
using Xunit;

namespace Tests
{
    public class BglTests
    {
        private static readonly string BglFileName = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
            "..", "..", "..", "stubs", "FlightSimulator", "Content", "Scenery", "Airports.bgl"));

        private static DirAirportData ReadScenery()
        {
            DirAirportData airports = new DirAirportData();
            DirNamelist namelist = new DirNamelist();
            DirIls ils = new DirIls();
            Assert.True(BglFile.extractAirports(BglFileName, airports, namelist, ils));
            BglFile.combineAirportData(airports, namelist, ils);
            return airports;
        }

        [Fact]
        public void ParsesAirportsWithNamesRunwaysIlsAndParkings()
        {
            DirAirportData airports = ReadScenery();

            Assert.Equal(new[] { "EDDH", "EDNY", "LOWS" }, airports.Keys);
            BglAirportData eddh = airports["EDDH"];
            Assert.Equal(new[] { "Hamburg", "Hamburg", "Germany", "Hamburg" }, new[] { eddh.name, eddh.city, eddh.country, eddh.state_Prov });
            Assert.Equal(53.6304, eddh.lat, 4);
            Assert.Equal(52, eddh.elevInFt);
            Assert.Equal(new[] { "05", "15", "23", "33" }, eddh.RwyIx.Keys);
            BglRunwayData rwy23 = eddh.RwyIx["23"];
            Assert.Equal(233.2, rwy23.hdg, 3);
            Assert.Equal(3250.0, rwy23.length);
            Assert.Equal(110.5, rwy23.ilsFrequency, 6);
            Assert.False(eddh.RwyIx["05"].hasILS);
            Assert.Equal("Gate A 5", eddh.ParkIx[0].name);
            Assert.Equal("Gate Medium", eddh.ParkIx[0].type);
            Assert.Equal("Baden-Württemberg", airports["EDNY"].state_Prov);
            Assert.Equal("Austria", airports["LOWS"].country);
        }

        [Fact]
        public void AirportCacheRoundTrips()
        {
            DirAirportData airports = ReadScenery();
            MemoryStream ms = new MemoryStream();
            airports.dump(new BinaryWriter(ms));
            ms.Position = 0;
            DirAirportData loaded = new DirAirportData();
            loaded.load(new BinaryReader(ms));

            Assert.Equal(ms.Length, ms.Position);
            BglAirportData eddh = loaded["EDDH"];
            Assert.Equal("Germany", eddh.country);
            Assert.Equal(airports["EDDH"].lon, eddh.lon);
            Assert.Equal(110.5, eddh.RwyIx["23"].ilsFrequency, 6);
            Assert.Equal(airports["EDDH"].RwyIx["33"].hdg, eddh.RwyIx["33"].hdg);
            Assert.Equal("Parking 2", eddh.ParkIx[2].name);
            BglDeleteData del = Assert.Single(loaded["EDNY"].delIx);
            Assert.True(del.deleteAllTaxiways);
            Assert.Equal(new[] { "06", "24" }, del.runwaysToDelete);
        }

        [Fact]
        public void DuplicateRunwayKeepsTheOneWhoseHeadingFitsItsNumber()
        {
            DirRunwayData runways = new DirRunwayData();
            runways.Add("36", new BglRunwayData(36, "36", 0, 0, 3.0, 2000, ""));
            runways.Add("36", new BglRunwayData(36, "36", 0, 0, 359.5, 2000, ""));
            Assert.Equal(359.5, runways["36"].hdg);
        }
    }
}
