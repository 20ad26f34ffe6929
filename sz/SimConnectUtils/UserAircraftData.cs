using System;

using sz.Utils;

namespace sz.SimConnectUtils
{
    /// <summary>One sample of the user aircraft as the simulator sends it (degrees, feet, ft/min).</summary>
    [Serializable]
    public class UserAircraftData
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double AltitudeFt { get; set; }
        public double Heading { get; set; }
        public double Pitch { get; set; }
        public double Bank { get; set; }
        public bool OnGround { get; set; }
        public bool IsSlewActive { get; set; }
        public double SimRate { get; set; }
        public bool IsPaused { get; set; }
        public double VerticalSpeedFtPerMin { get; set; }
        /// <summary>Title of the user aircraft (the key into the installed objects).</summary>
        public string Title { get; set; }

        public PosAbs Pos
        {
            get { return new PosAbs(Latitude, Longitude, AltitudeFt, Heading, Pitch, Bank); }
        }
    }
}
