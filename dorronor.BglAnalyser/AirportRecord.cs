/*
 * Parses one airport record from a BGL stream into a BglAirportData. It reads the record header,
 * then walks the subrecords up to the end given by the header size. Runway, parking and delete
 * subrecords go to their own parsers, and any other kind is skipped by its size. The shared
 * BinaryReader is moved as a side effect.
 */
using System;
using System.IO;

namespace dorronor.BglAnalyser
{
    class AirportRecord
    {
        public enum SubrecordType : ushort
        {
            Runway = 0x04,
            Parking = 0x1B,
            Parking_FSX = 0x3d,
            DeleteAirport = 0x33,
        };

        protected BinaryReader _reader = null;
        protected long posStartRecord;
        protected AirportRecordHeader header;

        public AirportRecord(BinaryReader reader)
        {
            _reader = reader;
            // The record start is captured here, so the reader must already sit on the record's
            // first byte when the object is built; the record end is later computed from it.
            posStartRecord = _reader.BaseStream.Position;
            header = null;
        }

        public BglAirportData extractAirportData()
        {
            if (header == null)
                header = new AirportRecordHeader(_reader);

            BglAirportData airport = new BglAirportData(header);

            // Example: a record starting at offset 1000 with header size 300 has its subrecords
            // read while the position is below 1300.
            long posEndRecord = posStartRecord + header.size;
            long posCurrent = _reader.BaseStream.Position;
            while (posCurrent < posEndRecord)
            {
                UInt16 id;
                UInt32 size;

                // parse sub-record, assuming the format Id-word, Size-dword, {data}
                id = _reader.ReadUInt16();
                size = _reader.ReadUInt32();
                // Id and size are only peeked here; seeking back to the subrecord start lets each
                // subrecord parser read its own id and size.
                _reader.BaseStream.Seek(posCurrent, SeekOrigin.Begin);

                switch ((SubrecordType)id)
                {
                    case SubrecordType.Runway:
                        AirportRunwayHeader runwayHeader = new AirportRunwayHeader(_reader);
                        runwayHeader.extractRunways(airport.runwayList);
                        break;

                    case SubrecordType.Parking:
                    case SubrecordType.Parking_FSX:
                        AirportParkingRecord parkingHeader = new AirportParkingRecord(_reader);
                        parkingHeader.extractParkings(airport.ParkIx);
                        break;

                    case SubrecordType.DeleteAirport:
                        AirportDeleteRecord delRecord = new AirportDeleteRecord(_reader);
                        BglDeleteData delData = new BglDeleteData(delRecord);
                        airport.delIx.Add(delData);
                        break;
                }

                // adjust pointer
                posCurrent += size;
                // Advancing by the peeked size, rather than by what the parser consumed, keeps the
                // loop aligned and also skips ids the switch does not list.
                _reader.BaseStream.Seek(posCurrent, SeekOrigin.Begin);
            }
            return airport;
        }
    }
}
