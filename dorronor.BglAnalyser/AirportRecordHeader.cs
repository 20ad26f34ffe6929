using System;
using System.IO;

namespace dorronor.BglAnalyser
{
    /// <summary>
    /// The 0x38-byte start of an airport record: id, record size, six counts, position,
    /// altitude [mm], tower position, magnetic variation, ICAO, region, fuel and misc flags.
    /// Leaves the reader at the first subrecord.
    /// </summary>
    class AirportRecordHeader
    {
        private const int _headerSize = 0x38;

        private UInt32 _size;
        private double _longitude;
        private double _latitude;
        private double _altitude;
        private string _ICAO;

        public AirportRecordHeader(BinaryReader reader)
        {
            long posStart = reader.BaseStream.Position;
            reader.ReadUInt16();    // id
            _size = reader.ReadUInt32();
            reader.BaseStream.Seek(6, SeekOrigin.Current);  // counts
            _longitude = BglConverter.longitude(reader.ReadInt32());
            _latitude = BglConverter.latitude(reader.ReadInt32());
            _altitude = BglConverter.elevation(reader.ReadInt32());
            reader.BaseStream.Seek(16, SeekOrigin.Current); // tower position, mag var
            _ICAO = BglConverter.icao(reader.ReadUInt32(), 5);
            reader.BaseStream.Seek(posStart + _headerSize, SeekOrigin.Begin);
        }

        /// <summary>size of the whole record, subrecords included</summary>
        public UInt32 size { get { return _size; } }
        public string ICAO { get { return _ICAO; } }
        public double latitude { get { return _latitude; } }
        public double longitude { get { return _longitude; } }

        /// <summary>meters</summary>
        public double altitude { get { return _altitude; } }
    }
}
