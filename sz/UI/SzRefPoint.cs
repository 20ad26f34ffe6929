using System;
using System.ComponentModel;
using sz.Utils;

namespace sz.UI
{
    /// <summary>A reference point on the ground with a heading.</summary>
    [Serializable]
    public class SzRefPoint
    {
        private double latitude;
        private double longitude;
        private int altitudeInFt;
        private double heading;

        public SzRefPoint(double pLatitude, double pLongitude, int pAltitudeInFt, double pHeading)
        {
            latitude = pLatitude;
            longitude = pLongitude;
            altitudeInFt = pAltitudeInFt;
            heading = pHeading;
        }

        [Category("Data")]
        public double Latitude { get { return latitude; } }

        [Category("Data")]
        public double Longitude { get { return longitude; } }

        [Category("Data")]
        public int AltitudeInFt { get { return altitudeInFt; } }

        [Category("Data")]
        public double Heading { get { return heading; } }

        public PosAbs Pos { get { return new PosAbs(latitude, longitude, altitudeInFt, heading, 0, 0); } }
    }

    /// <summary>The threshold of a runway: a reference point with airport and runway.</summary>
    [Serializable]
    public class SzRefPointRunway : SzRefPoint
    {
        private string icao;
        private string runwayId;

        public SzRefPointRunway(double pLatitude, double pLongitude, int pAltitudeInFt, double pHeading, string pIcao, string pRunwayId)
            : base(pLatitude, pLongitude, pAltitudeInFt, pHeading)
        {
            icao = pIcao;
            runwayId = pRunwayId;
        }

        public SzRefPointRunway(double pLatitude, double pLongitude, double pAltitudeInMeters, double pHeading, string pIcao, string pRunwayId)
            : this(pLatitude, pLongitude, (int)Math.Round(SzUtils.metersToFeet(pAltitudeInMeters)), pHeading, pIcao, pRunwayId)
        {
        }

        [Category("Data")]
        public string Icao { get { return icao; } }

        [Category("Data")]
        public string RunwayId { get { return runwayId; } }
    }
}
