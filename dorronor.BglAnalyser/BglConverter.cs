using System.Text;

namespace dorronor.BglAnalyser
{
    /// <summary>
    /// Decodes the packed values of BGL records: coordinates, elevation, frequency, ICAO idents
    /// and runway designators.
    /// </summary>
    static class BglConverter
    {
        private static readonly string[] _designators = { "", "L", "R", "C", "W", "A", "B" };

        /// <summary>degrees east; the file holds (lon + 180) * 3 * 2^28 / 360</summary>
        internal static double longitude(int pValue)
        {
            return pValue * 360.0 / (3 * 0x10000000) - 180.0;
        }

        /// <summary>degrees north; the file holds (90 - lat) * 2 * 2^28 / 180</summary>
        internal static double latitude(int pValue)
        {
            return 90.0 - pValue * 180.0 / (2 * 0x10000000);
        }

        /// <summary>meters; the file holds millimeters</summary>
        internal static double elevation(int pValue)
        {
            return pValue / 1000.0;
        }

        /// <summary>MHz; the file holds Hz</summary>
        internal static double frequency(int pValue)
        {
            return pValue / 1000000.0;
        }

        /// <summary>
        /// The ident is a base-38 number (blank 0, '0'..'9' 2..11, 'A'..'Z' 12..37), first
        /// character highest, shifted left by pShift bits.
        /// </summary>
        internal static string icao(uint pValue, int pShift)
        {
            uint v = pValue >> pShift;
            StringBuilder sb = new StringBuilder();
            while (v > 0)
            {
                uint d = v % 38;
                v /= 38;
                sb.Insert(0, d >= 12 ? (char)('A' + d - 12) : d >= 2 ? (char)('0' + d - 2) : ' ');
            }
            return sb.ToString().Trim();
        }

        /// <summary>runway number and designator code (0 none, 1 L, 2 R, 3 C, 4 W, 5 A, 6 B), e.g. "05" or "18L"</summary>
        internal static string runwayDesignator(byte pNumber, byte pDesignator)
        {
            return pNumber.ToString("00") + (pDesignator < _designators.Length ? _designators[pDesignator] : "");
        }
    }
}
