/*
 * Reads one 20-byte ICAO entry of the name table: five indexes into its string lists and a coded
 * ICAO value that is decoded on request.
 */
using System.IO;

namespace dorronor.BglAnalyser
{
    class NamelistRecordICAO
    {
        private byte _indexRegion;
        private byte _indexCountry;
        private ushort _indexState;
        private ushort _indexCity;
        private ushort _indexAirport;
        private uint _ICAOCoded;

        public NamelistRecordICAO(BinaryReader reader)
        {
            decompile(reader);
        }

        protected void decompile(BinaryReader reader)
        {
            // The entry is 12 bytes of fields read here plus 8 bytes skipped at the end, 20 bytes
            // in all, so consecutive calls walk the ICAO list.
            _indexRegion = reader.ReadByte();
            _indexCountry = reader.ReadByte();
            _indexState = reader.ReadUInt16();
            _indexCity = reader.ReadUInt16();
            _indexAirport = reader.ReadUInt16();
            _ICAOCoded = reader.ReadUInt32();

            // division by 16
            uint t = _indexState;
            // Only the upper 12 bits become the index: a raw 0x0035 shifted right by 4 gives 3,
            // and the low four bits are discarded.
            t = t >> 4;
            _indexState = (ushort)t;

            // unknown 8 bytes
            reader.BaseStream.Seek(8, SeekOrigin.Current);
        }

        public ushort indexRegion { get { return _indexRegion; } }
        public ushort indexCountry { get { return _indexCountry; } }
        public ushort indexState { get { return _indexState; } }
        public ushort indexCity { get { return _indexCity; } }
        public ushort indexAirport { get { return _indexAirport; } }
        /// <summary>
        /// Decoded on every read from the stored coded value.
        /// </summary>
        public string icao { get { return BglConverter.icao(_ICAOCoded, 5); } }
    }
}
