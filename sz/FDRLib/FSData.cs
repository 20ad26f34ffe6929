using System;
using sz.Utils;

namespace sz.FDRLib
{
    /// <summary>
    /// Position and attitude of an object in the simulator: degrees, altitude in feet (MSL).
    /// </summary>
    [Serializable]
    public class FSDataPosAbs
    {
        public double latitude;
        public double longitude;
        public double altitude;
        public double heading;
        public double pitch;
        public double bank;

        /// <summary>The same values as a PosAbs; setting it sets all six fields.</summary>
        public PosAbs Pos
        {
            get { return new PosAbs(latitude, longitude, altitude, heading, pitch, bank); }
            set
            {
                latitude = value.Latitude;
                longitude = value.Longitude;
                altitude = value.Altitude;
                heading = value.Heading;
                pitch = value.Pitch;
                bank = value.Bank;
            }
        }
    }

    /// <summary>Position and attitude plus the on-ground flag.</summary>
    [Serializable]
    public class FSDataPosAll : FSDataPosAbs
    {
        public bool onGround;
    }

    /// <summary>
    /// One sample of the user aircraft as the flight data recorder stores it.
    /// </summary>
    [Serializable]
    public class FSDataFDR : FSDataPosAll
    {
        public bool IsSlewActive;
        /// <summary>Simulation rate; 1.0 is real time.</summary>
        public float SimRate = 1.0f;
        public double VerticalSpeedFtPerMin;
    }
}
