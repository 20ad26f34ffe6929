using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace sz.Utils
{
    /// <summary>
    /// Great-circle geometry, unit conversions and small helpers. Distances in "miles" are
    /// nautical miles throughout, as in aviation.
    /// </summary>
    public static class SzUtils
    {
        public const double EarthRadiusFt = 20902231d;
        public const double FeetPerMile = 6076.11549d;
        public const double FeetPerMeter = 3.2808399d;

        public static double DegreesToRadians(double pDegrees) { return pDegrees * Math.PI / 180d; }
        public static double RadiansToDegrees(double pRadians) { return pRadians * 180d / Math.PI; }

        public static double feetToMeters(double pFeet) { return pFeet / FeetPerMeter; }
        public static double metersToFeet(double pMeters) { return pMeters * FeetPerMeter; }
        public static double MilesToFeet(double pMiles) { return pMiles * FeetPerMile; }
        public static double FeetToMiles(double pFeet) { return pFeet / FeetPerMile; }

        /// <summary>Great-circle distance in feet (haversine).</summary>
        public static double GCDistanceInFeet(double pLat1, double pLon1, double pLat2, double pLon2)
        {
            double lat1 = DegreesToRadians(pLat1), lat2 = DegreesToRadians(pLat2);
            double dLat = lat2 - lat1, dLon = DegreesToRadians(pLon2 - pLon1);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                       Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return EarthRadiusFt * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        /// <summary>Great-circle distance in nautical miles.</summary>
        public static double GCDistance(double pLat1, double pLon1, double pLat2, double pLon2)
        {
            return FeetToMiles(GCDistanceInFeet(pLat1, pLon1, pLat2, pLon2));
        }

        public static double GCDistance(LatLon p1, LatLon p2)
        {
            return GCDistance(p1.Latitude, p1.Longitude, p2.Latitude, p2.Longitude);
        }

        /// <summary>Initial true course from point 1 to point 2 in degrees 0..360.</summary>
        public static double GCHeading(double pLat1, double pLon1, double pLat2, double pLon2)
        {
            double lat1 = DegreesToRadians(pLat1), lat2 = DegreesToRadians(pLat2);
            double dLon = DegreesToRadians(pLon2 - pLon1);
            double y = Math.Sin(dLon) * Math.Cos(lat2);
            double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon);
            return SzDegreeHeading.Normalize(RadiansToDegrees(Math.Atan2(y, x)));
        }

        /// <summary>Point at a distance (feet) and true course (degrees) from a start point.</summary>
        public static LatLon GCDestination(double pLat, double pLon, double pHeading, double pDistFt)
        {
            double d = pDistFt / EarthRadiusFt;
            double lat1 = DegreesToRadians(pLat), lon1 = DegreesToRadians(pLon), brg = DegreesToRadians(pHeading);
            double lat2 = Math.Asin(Math.Sin(lat1) * Math.Cos(d) + Math.Cos(lat1) * Math.Sin(d) * Math.Cos(brg));
            double lon2 = lon1 + Math.Atan2(Math.Sin(brg) * Math.Sin(d) * Math.Cos(lat1), Math.Cos(d) - Math.Sin(lat1) * Math.Sin(lat2));
            double lon = RadiansToDegrees(lon2);
            lon = (lon + 540d) % 360d - 180d;
            return new LatLon(RadiansToDegrees(lat2), lon);
        }

        /// <summary>
        /// Adds a position relative to pPos: the distance heading is taken relative to the heading
        /// of pPos, the attitude differences are added to its attitude.
        /// </summary>
        public static PosAbs GCAddPosAbsRelative(PosAbs pPos, PosAbsRelative pRel)
        {
            LatLon ll = GCDestination(pPos.Latitude, pPos.Longitude, pPos.Heading + pRel.DistanceHeading, pRel.DistanceInFt);
            return new PosAbs(ll.Latitude, ll.Longitude, pPos.Altitude + pRel.DiffAltutideInFt,
                SzDegreeHeading.Normalize(pPos.Heading + pRel.DiffHeading),
                pPos.Pitch + pRel.DiffPitch, SzDegreeBank.Normalize(pPos.Bank + pRel.DiffBank));
        }

        /// <summary>
        /// Position of pTo relative to pFrom: the inverse of GCAddPosAbsRelative.
        /// </summary>
        public static PosAbsRelative GCGetDiffPosAbs(PosAbs pFrom, PosAbs pTo)
        {
            double dist = GCDistanceInFeet(pFrom.Latitude, pFrom.Longitude, pTo.Latitude, pTo.Longitude);
            double hdg = dist == 0 ? 0 : GCHeading(pFrom.Latitude, pFrom.Longitude, pTo.Latitude, pTo.Longitude);
            return new PosAbsRelative(dist, SzDegreeHeading.Normalize(hdg - pFrom.Heading),
                pTo.Altitude - pFrom.Altitude, SzDegreeHeading.Normalize(pTo.Heading - pFrom.Heading),
                pTo.Pitch - pFrom.Pitch, SzDegreeBank.Normalize(pTo.Bank - pFrom.Bank));
        }

        public static TimeSpan TimeSpanCeiling(TimeSpan pSpan)
        {
            return TimeSpan.FromSeconds(Math.Ceiling(pSpan.TotalSeconds));
        }

        public static TimeSpan TimeSpanFloor(TimeSpan pSpan)
        {
            return TimeSpan.FromSeconds(Math.Floor(pSpan.TotalSeconds));
        }

        /// <summary>
        /// True when both objects are null, or are of the same type and all their public
        /// properties carrying pCategory have equal values.
        /// </summary>
        public static bool PropertiesEqual(object pObj1, object pObj2, CategoryAttribute pCategory)
        {
            if (pObj1 == null || pObj2 == null)
            {
                return pObj1 == pObj2;
            }
            if (pObj1.GetType() != pObj2.GetType())
            {
                return false;
            }
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(pObj1, new Attribute[] { pCategory }))
            {
                if (!Equals(pd.GetValue(pObj1), pd.GetValue(pObj2)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Index of the last item of type U in the sorted list that is not greater than pValue,
        /// or -1 when there is none.
        /// </summary>
        public static int BinarySearchInList_High<T, U>(List<T> pList, U pValue, IComparer<T> pComparer) where U : T
        {
            int lo = 0, hi = pList.Count - 1, found = -1;
            while (lo <= hi)
            {
                int mid = lo + (hi - lo) / 2;
                if (pComparer.Compare(pList[mid], pValue) <= 0)
                {
                    found = mid;
                    lo = mid + 1;
                }
                else
                {
                    hi = mid - 1;
                }
            }
            while (found >= 0 && !(pList[found] is U))
            {
                found--;
            }
            return found;
        }

        private static string FltToStrDegMin(double pValue, char pPos, char pNeg, bool pSeconds)
        {
            char hemi = pValue < 0 ? pNeg : pPos;
            double v = Math.Abs(pValue);
            int deg = (int)v;
            double min = (v - deg) * 60d;
            if (!pSeconds)
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}{1}° {2:00.000}'", hemi, deg, min);
            }
            int m = (int)min;
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}° {2:00}' {3:00.00}\"", hemi, deg, m, (min - m) * 60d);
        }

        public static string latFltToStrDegMin(double pLat) { return FltToStrDegMin(pLat, 'N', 'S', false); }
        public static string latFltToStrDegMinSec(double pLat) { return FltToStrDegMin(pLat, 'N', 'S', true); }
        public static string lonFltToStrDegMin(double pLon) { return FltToStrDegMin(pLon, 'E', 'W', false); }
        public static string lonFltToStrDegMinSec(double pLon) { return FltToStrDegMin(pLon, 'E', 'W', true); }
    }

    /// <summary>Headings in degrees 0..360.</summary>
    public static class SzDegreeHeading
    {
        public static double Normalize(double pDegrees)
        {
            double d = pDegrees % 360d;
            return d < 0 ? d + 360d : d;
        }

        /// <summary>Smallest angle between two headings, 0..180.</summary>
        public static double GetAbsDiff(double pDeg1, double pDeg2)
        {
            double d = Normalize(pDeg1 - pDeg2);
            return d > 180d ? 360d - d : d;
        }
    }

    /// <summary>Bank angles in degrees -180..180.</summary>
    public static class SzDegreeBank
    {
        public static double Normalize(double pDegrees)
        {
            double d = SzDegreeHeading.Normalize(pDegrees);
            return d > 180d ? d - 360d : d;
        }

        public static double GetAbsDiff(double pDeg1, double pDeg2)
        {
            return SzDegreeHeading.GetAbsDiff(pDeg1, pDeg2);
        }
    }

    /// <summary>Pitch angles in degrees -90..90.</summary>
    public static class SzDegreePitch
    {
        public static double GetAbsDiff(double pDeg1, double pDeg2)
        {
            return Math.Abs(pDeg1 - pDeg2);
        }
    }
}
