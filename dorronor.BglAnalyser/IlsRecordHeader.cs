/*
 * Parses the fixed fields of a navaid record, converting coordinates, elevation, frequency and
 * ICAO codes through BglConverter, and ends positioned at the record start plus its size field.
 */
using System;
using System.IO;

namespace dorronor.BglAnalyser
{
    class IlsRecordHeader
    {
        public IlsRecordHeader(BinaryReader reader)
        {
            long posStartSubsection = reader.BaseStream.Position;
            _id = reader.ReadUInt16();  // id
            // Any id other than 0x13 stops parsing with a FileLoadException before the size is
            // read.
            if (_id != 0x13)
            {
                string e = BglFile.getExceptionStrExpectedFound(this, "Id", "0x" + 0x13.ToString("X04"), "0x" + _id.ToString("X04"));
                throw new System.IO.FileLoadException(e);
            }
            _size = reader.ReadUInt32();    // size
            _type = (IlsRecord.IlsType)reader.ReadByte();  // type
            _flags = reader.ReadByte(); // flags
            // The read order fixes the byte layout: id, size, type and flags, then 32-bit
            // longitude, latitude, elevation and frequency, two floats, and two 32-bit coded ICAO
            // values, 40 bytes in all.
            _longitude = BglConverter.longitude(reader.ReadInt32());   // lon
            _latitude = BglConverter.latitude(reader.ReadInt32());    // lat
            _elevation = BglConverter.elevation(reader.ReadInt32());   // elev
            _frequency = BglConverter.frequency(reader.ReadInt32());   // freq
            _range = reader.ReadSingle();   // range
            _magVar = reader.ReadSingle();  // mag var
            _ilsIcao = BglConverter.icao(reader.ReadUInt32(), 5);  // ilsIcao
            _airportIcao = BglConverter.icao(reader.ReadUInt32(), 11); // airIcao

            // Seeking by the size field skips any bytes past the 40 read here.
            reader.BaseStream.Seek(posStartSubsection + _size, SeekOrigin.Begin);
        }

        public IlsRecord.IlsType type { get { return _type; } }
        public string ilsIcao { get { return _ilsIcao; } }
        public string airportIcao { get { return _airportIcao; } }
        public double frequency { get { return _frequency; } }

        // fields
        private UInt16 _id;
        private UInt32 _size;
        private  IlsRecord.IlsType _type;
        private byte _flags;
        private double _longitude;
        private double _latitude;
        private double _elevation;
        private double _frequency;
        private float _range;
        private float _magVar;
        private string _ilsIcao;    // e.g. "EB_EBBG"
        private string _airportIcao;    //e.g. "EBAV"

        /// <summary>
        /// IlsRecord uses this to skip the whole record.
        /// </summary>
        internal uint size {get{return _size;}}
    }
}
