using System;
using System.Collections.Generic;
using System.IO;
using sz.Utils;

namespace dorronor.BglAnalyser
{
    /// <summary>
    /// Taxiway-parking subrecord (id 0x1B, or 0x3D with four tee offsets per parking): id, size,
    /// WORD number of parkings, then the parkings.
    /// </summary>
    class AirportParkingRecord
    {
        private List<AirportParkingSubRecord> _parkings = new List<AirportParkingSubRecord>();

        public AirportParkingRecord(BinaryReader reader)
        {
            UInt16 id = reader.ReadUInt16();
            reader.ReadUInt32();    // size
            ushort nrParkings = reader.ReadUInt16();
            for (int i = 0; i < nrParkings; ++i)
                _parkings.Add(new AirportParkingSubRecord(reader, id == (UInt16)AirportRecord.SubrecordType.Parking_FSX));
        }

        public void extractParkings(List<BglParkingData> parkings)
        {
            foreach (AirportParkingSubRecord p in _parkings)
                parkings.Add(new BglParkingData(p));
        }
    }

    /// <summary>
    /// One parking: DWORD flags (bits 0-5 name, 6-7 pushback, 8-11 type, 12-23 number, 24-31
    /// number of airline codes), FLOAT radius [m], FLOAT true heading, (0x3D only: 4 FLOAT tee
    /// offsets), lon, lat, then the airline codes (4 bytes each).
    /// </summary>
    class AirportParkingSubRecord
    {
        public AirportParkingSubRecord(BinaryReader reader, bool pWithTeeOffsets)
        {
            UInt32 flags = reader.ReadUInt32();
            parkName = (BglParkingData.ParkName)(flags & 0x3F);
            parkType = (BglParkingData.ParkType)((flags >> 8) & 0x0F);
            parkingNumber = (ushort)((flags >> 12) & 0x0FFF);
            radiusInFeet = (int)Math.Round(SzUtils.metersToFeet(reader.ReadSingle()));
            heading = reader.ReadSingle();
            if (pWithTeeOffsets)
                reader.BaseStream.Seek(16, SeekOrigin.Current);
            longitude = BglConverter.longitude(reader.ReadInt32());
            latitude = BglConverter.latitude(reader.ReadInt32());
            reader.BaseStream.Seek(4 * (flags >> 24), SeekOrigin.Current);
        }

        public readonly BglParkingData.ParkType parkType;
        public readonly BglParkingData.ParkName parkName;
        public readonly ushort parkingNumber;
        public readonly double longitude, latitude, heading;
        public readonly int radiusInFeet;
    }
}
