using System;
using System.Text;
using System.IO;
using sz.Utils;

namespace dorronor.BglAnalyser
{
    public class BglParkingData
    {
        public enum ParkName : byte
        {
            None = 0,
            Parking = 1,
            N_Parking = 2,
            NE_Parking = 3,
            E_Parking = 4,
            SE_Parking = 5,
            S_Parking = 6,
            SW_Parking = 7,
            W_Parking = 8,
            NW_Parking = 9,
            Gate = 10,
            Dock = 11,
            Gate_A = 12,
            Gate_B = 13,
            Gate_C = 14,
            Gate_D = 15,
            Gate_E = 16,
            Gate_F = 17,
            Gate_G = 18,
            Gate_H = 19,
            Gate_I = 20,
            Gate_J = 21,
            Gate_K = 22,
            Gate_L = 23,
            Gate_M = 24,
            Gate_N = 25,
            Gate_O = 26,
            Gate_P = 27,
            Gate_Q = 28,
            Gate_R = 29,
            Gate_S = 30,
            Gate_T = 31,
            Gate_U = 32,
            Gate_V = 33,
            Gate_W = 34,
            Gate_X = 35,
            Gate_Y = 36,
            Gate_Z = 37,
        };
        public enum ParkType : byte
        {
            Ramp_GA = 1,    //!< General parking area (Parking)
            Ramp_GA_Small = 2,  //!< Small aircraft parking area (Small Aircraft)
            Ramp_GA_Medium = 3, //!< Medium aircraft parking area (Medium Aircraft)
            Ramp_GA_Large = 4,  //!< Large aircraft parking area (Large Aircraft)
            Ramp_Cargo = 5, //!< Cargo loading area (Cargo)
            Ramp_Mil_Cargo = 6, //!< Military cargo loading area (Military Cargo)
            Ramp_Mil_Combat = 7,    //!< Military combat loading area (Military Combat)
            Gate_Small = 8, //!< Gate suitable for small aircraft (Gate Small)
            Gate_Medium = 9,    //!< Gate suitable for medium aircraft (Gate Medium)
            Gate_Heavy = 10,    //!< Gate suitable for heavy aircraft (Gate Large)
            Dock_GA = 11,   //!< A dock
            Fuel = 12,  //!< A fueling position
            Vehicle = 13,   //!< A vehicle access (tug) position
        };
        public enum Pushback : byte
        {
	        None = 0,	//!< no pushback
	        Left = 1,	//!< pushback towards left
	        Right = 2,	//!< pushback towards right
	        Both = 3    //!< pushback in either direction
        };

        protected ParkType _parkType;
        protected ParkName _parkName;
        protected ushort _parkingNumber;
        protected double _latitude;
        protected double _longitude;
        protected double _heading;
        protected int _radius;

        #region member functions
        public double hdg { get { return _heading; } }
        public double lat { get { return _latitude; } }
        public string LatitudeString { get { return SzUtils.latFltToStrDegMin(lat); } }
        public string LatitudeStringSec { get { return SzUtils.latFltToStrDegMinSec(lat); } }
        public double lon { get { return _longitude; } }
        public string LongitudeString { get { return SzUtils.lonFltToStrDegMin(lon); } }
        public string LongitudeStringSec { get { return SzUtils.lonFltToStrDegMinSec(lon); } }
        /// <summary>
        /// value in feet (as in file)
        /// </summary>
        public int radius { get { return _radius; } }

        /// <summary>
        /// value in meters; converted machinally from the value in feet (as in file)
        /// </summary>
        public float radiusInMeters { get { return (float)SzUtils.feetToMeters(_radius); } }
        public string name { get { return _name; } }
        #endregion

        #region properties
        public ParkName parkName { get { return _parkName; } }
        public ushort parkNumber { get { return _parkingNumber; } }
        public string type { get { return _type; } }
        public ParkType parkType { get { return _parkType; } }
        #endregion
        protected string _name = "";
        protected string _type = "";

        #region constructors
        public BglParkingData()
        { }

        internal BglParkingData(AirportParkingSubRecord parking)
        {
            this._parkType = parking.parkType;
            this._parkName = parking.parkName;
            this._parkingNumber = parking.parkingNumber;
            this._longitude = parking.longitude;
            this._latitude = parking.latitude;
            this._heading = parking.heading;
            this._radius = parking.radiusInFeet;
            fillMembers();
        }

        /// <summary>
        /// Builds display text from the enum names with underscores as spaces: Gate_A with number 5
        /// gives "Gate A 5". Values outside the enum show as digits.
        /// </summary>
        private void fillMembers()
        {
            StringBuilder sb = new StringBuilder(this._parkName.ToString());
            _name = sb.Replace('_', ' ').ToString() + " " + _parkingNumber.ToString();
            sb = new StringBuilder(this._parkType.ToString());
            _type = sb.Replace('_', ' ').ToString();
        }
        #endregion
        #region Backup and restore
        /// <summary>
        /// The layout is byte, byte, ushort, three doubles and an int, 31 bytes in all; _name and
        /// _type are not stored but rebuilt on read.
        /// </summary>
        internal void dump(BinaryWriter stream)
        {
            stream.Write((byte)_parkType);
            stream.Write((byte)_parkName);
            stream.Write(_parkingNumber);
            stream.Write(_latitude);
            stream.Write(_longitude);
            stream.Write(_heading);
            stream.Write(_radius);
        }
        internal BglParkingData(BinaryReader stream)
        {
            _parkType = (ParkType)stream.ReadByte();
            _parkName = (ParkName)stream.ReadByte();
            _parkingNumber = stream.ReadUInt16();
            _latitude = stream.ReadDouble();
            _longitude = stream.ReadDouble();
            _heading = stream.ReadDouble();
            _radius = stream.ReadInt32();
            fillMembers();
        }
        #endregion
    }
}
