using System;
using System.IO;

namespace dorronor.BglAnalyser
{
    /// <summary>
    /// Runway subrecord (id 0x04): surface, primary and secondary number/designator, primary and
    /// secondary ILS ident, centre position, elevation, length [m], width [m], true heading of
    /// the primary end, ... Gives one BglRunwayData per runway end.
    /// </summary>
    class AirportRunwayHeader
    {
        private BglRunwayData _primary;
        private BglRunwayData _secondary;

        public AirportRunwayHeader(BinaryReader reader)
        {
            reader.ReadUInt16();    // id
            reader.ReadUInt32();    // size
            reader.ReadUInt16();    // surface
            byte primNumber = reader.ReadByte();
            byte primDesignator = reader.ReadByte();
            byte secNumber = reader.ReadByte();
            byte secDesignator = reader.ReadByte();
            string primIls = BglConverter.icao(reader.ReadUInt32(), 5);
            string secIls = BglConverter.icao(reader.ReadUInt32(), 5);
            double lon = BglConverter.longitude(reader.ReadInt32());
            double lat = BglConverter.latitude(reader.ReadInt32());
            reader.ReadInt32();     // elevation
            double length = reader.ReadSingle();
            reader.ReadSingle();    // width
            double hdg = reader.ReadSingle();

            _primary = new BglRunwayData(primNumber, BglConverter.runwayDesignator(primNumber, primDesignator), lat, lon, hdg, length, primIls);
            _secondary = new BglRunwayData(secNumber, BglConverter.runwayDesignator(secNumber, secDesignator), lat, lon, (hdg + 180.0) % 360.0, length, secIls);
        }

        public void extractRunways(DirRunwayData runways)
        {
            runways.Add(_primary.designator, _primary);
            runways.Add(_secondary.designator, _secondary);
        }
    }
}
