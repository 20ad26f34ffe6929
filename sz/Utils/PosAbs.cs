using System;

namespace sz.Utils
{
    /// <summary>An absolute position and attitude: degrees, altitude in feet.</summary>
    [Serializable]
    public struct PosAbs
    {
        public double Latitude;
        public double Longitude;
        public double Altitude;
        public double Heading;
        public double Pitch;
        public double Bank;

        public PosAbs(double pLatitude, double pLongitude, double pAltitude, double pHeading, double pPitch, double pBank)
        {
            Latitude = pLatitude;
            Longitude = pLongitude;
            Altitude = pAltitude;
            Heading = pHeading;
            Pitch = pPitch;
            Bank = pBank;
        }

        public PosAbs GCAddPosAbsRelative(PosAbsRelative pRel)
        {
            return SzUtils.GCAddPosAbsRelative(this, pRel);
        }

        /// <summary>Linear interpolation, pFraction 0 giving p1 and 1 giving p2.</summary>
        public static PosAbs Interpolate(PosAbs p1, PosAbs p2, double pFraction)
        {
            return new PosAbs(
                p1.Latitude + (p2.Latitude - p1.Latitude) * pFraction,
                p1.Longitude + (p2.Longitude - p1.Longitude) * pFraction,
                p1.Altitude + (p2.Altitude - p1.Altitude) * pFraction,
                SzDegreeHeading.Normalize(p1.Heading + SzDegreeBank.Normalize(p2.Heading - p1.Heading) * pFraction),
                p1.Pitch + (p2.Pitch - p1.Pitch) * pFraction,
                SzDegreeBank.Normalize(p1.Bank + SzDegreeBank.Normalize(p2.Bank - p1.Bank) * pFraction));
        }
    }

    /// <summary>
    /// A position relative to another: distance and its heading relative to the other's heading,
    /// and the differences of altitude and attitude.
    /// </summary>
    [Serializable]
    public class PosAbsRelative
    {
        public double DistanceInFt { get; set; }
        public double DistanceHeading { get; set; }
        public double DiffAltutideInFt { get; set; }
        public double DiffHeading { get; set; }
        public double DiffPitch { get; set; }
        public double DiffBank { get; set; }

        public PosAbsRelative() { }

        public PosAbsRelative(double pDistanceInFt, double pDistanceHeading, double pDiffAltitudeInFt,
            double pDiffHeading, double pDiffPitch, double pDiffBank)
        {
            DistanceInFt = pDistanceInFt;
            DistanceHeading = pDistanceHeading;
            DiffAltutideInFt = pDiffAltitudeInFt;
            DiffHeading = pDiffHeading;
            DiffPitch = pDiffPitch;
            DiffBank = pDiffBank;
        }

        public bool PropertiesEqual(PosAbsRelative pOther)
        {
            return pOther != null && DistanceInFt == pOther.DistanceInFt && DistanceHeading == pOther.DistanceHeading &&
                DiffAltutideInFt == pOther.DiffAltutideInFt && DiffHeading == pOther.DiffHeading &&
                DiffPitch == pOther.DiffPitch && DiffBank == pOther.DiffBank;
        }
    }

    [Serializable]
    public struct LatLon
    {
        public double Latitude;
        public double Longitude;

        public LatLon(double pLatitude, double pLongitude)
        {
            Latitude = pLatitude;
            Longitude = pLongitude;
        }
    }
}
