using System;
using System.IO;

namespace dorronor.BglAnalyser
{
    /// <summary>
    /// One end of a runway, e.g. "23" of runway 05/23; both ends share centre and length.
    /// </summary>
    public class BglRunwayData
    {
        private short _number;
        private string _designator;
        private double _lat;
        private double _lon;
        private double _hdg;
        private double _length;
        private string _ilsICAO;
        private double _ilsFrequency;

        internal BglRunwayData(short pNumber, string pDesignator, double pLat, double pLon, double pHdg, double pLength, string pIlsICAO)
        {
            _number = pNumber;
            _designator = pDesignator;
            _lat = pLat;
            _lon = pLon;
            _hdg = pHdg;
            _length = pLength;
            _ilsICAO = pIlsICAO;
        }

        /// <summary>runway number, heading in tens of degrees (1..36)</summary>
        public short number { get { return _number; } }

        /// <summary>e.g. "05" or "18L"; the key in BglAirportData.RwyIx</summary>
        public string designator { get { return _designator; } }

        /// <summary>latitude of the runway centre</summary>
        public double lat { get { return _lat; } }

        /// <summary>longitude of the runway centre</summary>
        public double lon { get { return _lon; } }

        /// <summary>true heading in degrees</summary>
        public double hdg { get { return _hdg; } }

        /// <summary>value in meters</summary>
        public double length { get { return _length; } }

        public bool hasILS { get { return _ilsICAO.Length > 0; } }

        /// <summary>ILS ident, e.g. "HHW"; empty without ILS</summary>
        public string ilsICAO { get { return _ilsICAO; } }

        /// <summary>MHz; 0 until BglFile.combineAirportData has found the ILS record</summary>
        public double ilsFrequency { get { return _ilsFrequency; } set { _ilsFrequency = value; } }

        #region Backup and restore
        /// <summary>
        /// Layout (id 0x259): number, designator, lat, lon, hdg, length, ILS ident, ILS frequency.
        /// The older id 0x159 has no ILS fields.
        /// </summary>
        internal void dump(BinaryWriter stream)
        {
            stream.Write(_number);
            stream.Write(_designator);
            stream.Write(_lat);
            stream.Write(_lon);
            stream.Write(_hdg);
            stream.Write(_length);
            stream.Write(_ilsICAO);
            stream.Write(_ilsFrequency);
        }

        internal BglRunwayData(BinaryReader stream, Int16 pId)
        {
            _number = stream.ReadInt16();
            _designator = stream.ReadString();
            _lat = stream.ReadDouble();
            _lon = stream.ReadDouble();
            _hdg = stream.ReadDouble();
            _length = stream.ReadDouble();
            _ilsICAO = pId == DirRunwayData._id_old1 ? "" : stream.ReadString();
            _ilsFrequency = pId == DirRunwayData._id_old1 ? 0.0 : stream.ReadDouble();
        }
        #endregion
    }
}
