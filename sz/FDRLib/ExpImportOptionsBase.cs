using System;
using System.Globalization;

namespace sz.FDRLib
{
    /// <summary>
    /// Options and helpers of the text export/import of flight logs. The program supplies the
    /// stored values through the abstract *Property members; the keys are built from TagPrefix.
    /// </summary>
    public abstract class ExpImportOptionsBase
    {
        protected abstract bool ExpUseTabSeparatorProperty { get; set; }
        protected abstract bool ExpUseMetricUnitsProperty { get; set; }
        protected abstract float ExpFrequencyProperty { get; set; }
        protected abstract bool ExpUseInvariantCultureProperty { get; set; }
        protected abstract bool ImpUseInvariantCultureProperty { get; set; }
        protected abstract bool ShowOptionsAtExportProperty { get; set; }
        protected abstract bool ShowOptionsAtImportProperty { get; set; }

        public bool ExpUseTabSeparator { get { return ExpUseTabSeparatorProperty; } set { ExpUseTabSeparatorProperty = value; } }
        public bool ExpUseMetricUnitsForAltitude { get { return ExpUseMetricUnitsProperty; } set { ExpUseMetricUnitsProperty = value; } }

        /// <summary>Prefix of every record key in an export file.</summary>
        public string TagPrefix { get { return "FDR_"; } }
        /// <summary>Key of the start record (RecItemStart).</summary>
        public string TagStart { get { return TagPrefix + "Start"; } }
        /// <summary>Key of the position samples (RecItemUAPos).</summary>
        public string TagUAPos { get { return TagPrefix + "Positions"; } }

        public CultureInfo ExpCultureInfo
        {
            get { return ExpUseInvariantCultureProperty ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture; }
        }

        public CultureInfo ImpCultureInfo
        {
            get { return ImpUseInvariantCultureProperty ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture; }
        }

        /// <summary>Puts a string in double quotes; null gives "".</summary>
        public string QuoteString(string pValue)
        {
            return "\"" + pValue + "\"";
        }

        /// <summary>Parses an integer in pMin..pMax; throws a FormatException naming the tag otherwise.</summary>
        public int ParseInt(string pTag, string pValue, int pMin, int pMax)
        {
            int val;
            if (!int.TryParse(pValue, NumberStyles.Integer, ImpCultureInfo, out val) || val < pMin || val > pMax)
            {
                throw new FormatException(String.Format("{0}: \"{1}\" is not an integer in {2}..{3}", pTag, pValue, pMin, pMax));
            }
            return val;
        }

        /// <summary>Parses a number in pMin..pMax; throws a FormatException naming the tag otherwise.</summary>
        public double ParseDouble(string pTag, string pValue, double pMin, double pMax)
        {
            double val;
            if (!double.TryParse(pValue, NumberStyles.Float, ImpCultureInfo, out val) || val < pMin || val > pMax)
            {
                throw new FormatException(String.Format("{0}: \"{1}\" is not a number in {2}..{3}", pTag, pValue, pMin, pMax));
            }
            return val;
        }

        /// <summary>Parses a non-negative number of seconds.</summary>
        public TimeSpan ParseTimeSpanFromSeconds(string pTag, string pValue)
        {
            return TimeSpan.FromSeconds(ParseDouble(pTag, pValue, 0.0, int.MaxValue));
        }

        /// <summary>Throws a FormatException when the value of a required column is missing.</summary>
        public void CheckImportValueSpecified(string pTag, object pValue)
        {
            if (pValue == null)
            {
                throw new FormatException(String.Format("{0}: value missing", pTag));
            }
        }

        /// <summary>Throws unless both arrays exist and every data field has a header.</summary>
        public void CheckParseParameters(string[] pHeaderTags, string[] pDataStrings)
        {
            if (pHeaderTags == null || pDataStrings == null)
            {
                throw new ArgumentNullException(pHeaderTags == null ? "pHeaderTags" : "pDataStrings");
            }
            if (pHeaderTags.Length < pDataStrings.Length)
            {
                throw new FormatException(String.Format("{0} data fields but only {1} headers", pDataStrings.Length, pHeaderTags.Length));
            }
        }
    }
}
