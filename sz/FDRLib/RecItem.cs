using System;
using System.Collections.Generic;
using System.Globalization;

namespace sz.FDRLib
{
    /// <summary>
    /// One record of a flight log. Its text form is a header row (first record of a block only)
    /// and a data row; the first column of both is the record key.
    /// </summary>
    [Serializable]
    public abstract class RecItem
    {
        private TimeSpan _spanSinceStart;

        protected RecItem(TimeSpan pSpanSinceStart)
        {
            _spanSinceStart = pSpanSinceStart;
        }

        /// <summary>Time elapsed since the beginning of the recording.</summary>
        public TimeSpan SpanSinceStart { get { return _spanSinceStart; } }

        /// <summary>Export/import options shared by all records; set by the program.</summary>
        public static ExpImportOptionsBase ExpOptions { get; set; }

        /// <summary>Key of the record type in the export file.</summary>
        protected virtual string ExportKey { get { return GetType().Name; } }

        protected virtual string GetExportStringHeader()
        {
            // The trailing ":" tells the header row from a data row starting with the same key.
            return ExportKey + ":";
        }

        protected virtual string GetExportStringData()
        {
            return ExportKey;
        }

        /// <summary>The data row, preceded by the header row when pFirst; each ends with a line break.</summary>
        public string GetExportString(bool pFirst)
        {
            string s = GetExportStringData() + Environment.NewLine;
            // Only the first record of a block carries the header row.
            return pFirst ? GetExportStringHeader() + Environment.NewLine + s : s;
        }
    }

    /// <summary>
    /// A sample of the user aircraft (position, attitude, flags).
    /// </summary>
    [Serializable]
    public class RecItemUAPos : RecItem
    {
        private const string TagTimeStamp = "timestamp(sec)";
        private const string TagLatitude = "latitude";
        private const string TagLongitude = "longitude";
        private const string TagAltitudeFt = "altitude(ft)";
        private const string TagAltitudeM = "altitude(m)";
        private const string TagHeading = "heading";
        private const string TagPitch = "pitch";
        private const string TagBank = "bank";
        private const string TagOnGround = "onGround";
        private const string TagSlew = "slew";
        private const string TagSimRate = "simRate";
        private const string TagVerticalSpeed = "vertSpeed(ft/min)";

        private FSDataFDR _dataFDR;

        public RecItemUAPos(TimeSpan pSpanSinceStart, FSDataFDR pData)
            : base(pSpanSinceStart)
        {
            _dataFDR = pData;
        }

        public FSDataFDR DataFDR { get { return _dataFDR; } }

        /// <summary>
        /// ExpOptions must be set before any export or parse, or this throws a
        /// NullReferenceException.
        /// </summary>
        protected override string ExportKey { get { return ExpOptions.TagUAPos; } }

        protected override string GetExportStringHeader()
        {
            // Uses the same format as the data row. Strings ignore the F specifiers but keep the
            // widths, so the tags line up over the values.
            return String.Format(FormatString, base.GetExportStringHeader(), TagTimeStamp, TagLatitude, TagLongitude,
                ExpOptions.ExpUseMetricUnitsForAltitude ? TagAltitudeM : TagAltitudeFt,
                TagHeading, TagPitch, TagBank, TagOnGround, TagSlew, TagSimRate, TagVerticalSpeed);
        }

        protected override string GetExportStringData()
        {
            FSDataFDR d = DataFDR;
            // ExpCultureInfo decides the decimal separator of the numbers.
            return String.Format(ExpOptions.ExpCultureInfo, FormatString, base.GetExportStringData(),
                SpanSinceStart.TotalSeconds, d.latitude, d.longitude,
                ExpOptions.ExpUseMetricUnitsForAltitude ? sz.Utils.SzUtils.feetToMeters(d.altitude) : d.altitude,
                d.heading, d.pitch, d.bank, d.onGround ? 1 : 0, d.IsSlewActive ? 1 : 0, d.SimRate, d.VerticalSpeedFtPerMin);
        }

        /// <summary>
        /// Builds a sample from its text columns; timestamp, position and attitude are required,
        /// the flags default to airborne, no slew, rate 1, vertical speed 0.
        /// </summary>
        public static RecItemUAPos Parse(string[] pHeaderTags, string[] pDataStrings)
        {
            ExpImportOptionsBase o = ExpOptions;
            o.CheckParseParameters(pHeaderTags, pDataStrings);
            TimeSpan? span = null;
            double? lat = null, lon = null, alt = null, hdg = null, pitch = null, bank = null;
            FSDataFDR d = new FSDataFDR();
            // Tags match regardless of case. Unknown columns are ignored, and for a repeated tag
            // the last value wins.
            for (int i = 0; i < pDataStrings.Length; i++)
            {
                string t = pHeaderTags[i];
                string v = pDataStrings[i];
                if (Is(t, TagTimeStamp)) { span = o.ParseTimeSpanFromSeconds(t, v); }
                else if (Is(t, TagLatitude)) { lat = o.ParseDouble(t, v, -90.0, 90.0); }
                else if (Is(t, TagLongitude)) { lon = o.ParseDouble(t, v, -180.0, 180.0); }
                else if (Is(t, TagAltitudeFt)) { alt = o.ParseDouble(t, v, -1000, 100000); }
                else if (Is(t, TagAltitudeM)) { alt = sz.Utils.SzUtils.metersToFeet(o.ParseDouble(t, v, -305, 30480)); }
                else if (Is(t, TagHeading)) { hdg = o.ParseDouble(t, v, 0.0, 360.0); }
                else if (Is(t, TagPitch)) { pitch = o.ParseDouble(t, v, -180.0, 180.0); }
                else if (Is(t, TagBank)) { bank = o.ParseDouble(t, v, -180.0, 180.0); }
                else if (Is(t, TagOnGround)) { d.onGround = o.ParseInt(t, v, 0, 1) == 1; }
                else if (Is(t, TagSlew)) { d.IsSlewActive = o.ParseInt(t, v, 0, 1) == 1; }
                else if (Is(t, TagSimRate)) { d.SimRate = (float)o.ParseDouble(t, v, 0.0, 1000.0); }
                else if (Is(t, TagVerticalSpeed)) { d.VerticalSpeedFtPerMin = o.ParseDouble(t, v, -100000.0, 100000.0); }
            }
            o.CheckImportValueSpecified(TagTimeStamp, span);
            o.CheckImportValueSpecified(TagLatitude, lat);
            o.CheckImportValueSpecified(TagLongitude, lon);
            // One check covers both altitude columns; a missing altitude is reported under the
            // feet tag.
            o.CheckImportValueSpecified(TagAltitudeFt, alt);
            o.CheckImportValueSpecified(TagHeading, hdg);
            o.CheckImportValueSpecified(TagPitch, pitch);
            o.CheckImportValueSpecified(TagBank, bank);
            d.Pos = new sz.Utils.PosAbs(lat.Value, lon.Value, alt.Value, hdg.Value, pitch.Value, bank.Value);
            return new RecItemUAPos(span.Value, d);
        }

        internal static bool Is(string pTag, string pKey)
        {
            // For example, "Latitude" matches "latitude".
            return pTag.Equals(pKey, StringComparison.InvariantCultureIgnoreCase);
        }

        private string FormatString
        {
            get
            {
                // The tab form has no padding. The space form uses fixed widths, e.g. {2,15:F7}
                // right-aligns 47.4582 as "47.4582000" in 15 characters.
                return ExpOptions.ExpUseTabSeparator
                    ? "{0}\t{1:F3}\t{2:F7}\t{3:F7}\t{4:F4}\t{5:F4}\t{6:F4}\t{7:F4}\t{8}\t{9}\t{10:F2}\t{11:F1}"
                    : "{0} {1,14:F3}  {2,15:F7}  {3,15:F7}  {4,15:F4}  {5,10:F4}  {6,10:F4}  {7,10:F4}  {8,8}  {9,8}  {10,8:F2}  {11,17:F1} ";
            }
        }
    }

    /// <summary>
    /// First record of a recording: sampling interval and wall-clock start time.
    /// </summary>
    [Serializable]
    public class RecItemStart : RecItem
    {
        private const string TagFrequency = "frequency(sec)";
        private const string TagStartTime = "startTime";

        private float _recordingFrequency;
        private DateTime _startTime;
        private bool _wasImported;

        /// <summary>Starts now, sampling every pRecFrequency seconds.</summary>
        public RecItemStart(float pRecFrequency)
            : this(pRecFrequency, DateTime.Now)
        {
        }

        public RecItemStart(float pRecFrequency, DateTime pStartTime)
            : base(TimeSpan.Zero)
        {
            _recordingFrequency = pRecFrequency;
            _startTime = pStartTime;
        }

        /// <summary>Seconds between two samples.</summary>
        public float RecordingFrequency { get { return _recordingFrequency; } }
        public DateTime StartTime { get { return _startTime; } }
        /// <summary>True when the record was read from a text file rather than recorded.</summary>
        public bool WasImported { get { return _wasImported; } set { _wasImported = value; } }

        protected override string ExportKey { get { return ExpOptions.TagStart; } }

        protected override string GetExportStringHeader()
        {
            return String.Format(FormatString, base.GetExportStringHeader(), TagFrequency, TagStartTime);
        }

        protected override string GetExportStringData()
        {
            return String.Format(ExpOptions.ExpCultureInfo, FormatString, base.GetExportStringData(),
                RecordingFrequency, StartTime.ToString("s", CultureInfo.InvariantCulture));
        }

        /// <summary>Builds a start record from its text columns; both columns are required.</summary>
        public static RecItemStart Parse(string[] pHeaderTags, string[] pDataStrings)
        {
            ExpImportOptionsBase o = ExpOptions;
            o.CheckParseParameters(pHeaderTags, pDataStrings);
            double? freq = null;
            DateTime? start = null;
            for (int i = 0; i < pDataStrings.Length; i++)
            {
                if (RecItemUAPos.Is(pHeaderTags[i], TagFrequency))
                {
                    // Seconds between samples, 0 to 3600, stored as float.
                    freq = o.ParseDouble(pHeaderTags[i], pDataStrings[i], 0.0, 3600.0);
                }
                else if (RecItemUAPos.Is(pHeaderTags[i], TagStartTime))
                {
                    DateTime dt;
                    // Only the exact "s" form yyyy-MM-ddTHH:mm:ss is accepted. The result carries
                    // no time zone kind.
                    if (!DateTime.TryParseExact(pDataStrings[i], "s", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    {
                        throw new FormatException(String.Format("{0}: \"{1}\" is not a time yyyy-MM-ddTHH:mm:ss", pHeaderTags[i], pDataStrings[i]));
                    }
                    start = dt;
                }
            }
            o.CheckImportValueSpecified(TagFrequency, freq);
            o.CheckImportValueSpecified(TagStartTime, start);
            RecItemStart r = new RecItemStart((float)freq.Value, start.Value);
            r.WasImported = true;
            return r;
        }

        private string FormatString
        {
            // The width 19 is the length of the "s" form.
            get { return ExpOptions.ExpUseTabSeparator ? "{0}\t{1:F3}\t{2}" : "{0} {1,14:F3}  {2,19} "; }
        }
    }

    /// <summary>
    /// Summary of a finished recording, kept in the log's summary file.
    /// SpanSinceStart is the duration of the recording.
    /// </summary>
    [Serializable]
    public class RecItemSummary : RecItem
    {
        private DateTime _startTime;
        private string _acftTitle;
        private string _acftName;

        public RecItemSummary(TimeSpan pDuration, DateTime pStartTime, string pAcftTitle, string pAcftName)
            : base(pDuration)
        {
            _startTime = pStartTime;
            _acftTitle = pAcftTitle;
            _acftName = pAcftName;
        }

        public DateTime StartTime { get { return _startTime; } }
        public TimeSpan Duration { get { return SpanSinceStart; } }
        /// <summary>Simulator title of the user aircraft.</summary>
        public string AcftTitle { get { return _acftTitle; } }
        /// <summary>Display name of the user aircraft.</summary>
        public string AcftName { get { return _acftName; } }
    }

    /// <summary>Orders records by SpanSinceStart.</summary>
    public class RecItemComparer : IComparer<RecItem>
    {
        public int Compare(RecItem x, RecItem y)
        {
            // Records with equal spans compare as equal. Null arguments throw.
            return x.SpanSinceStart.CompareTo(y.SpanSinceStart);
        }
    }
}
