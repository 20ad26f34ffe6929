using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace sz.FDRLib
{
    /// <summary>
    /// A flight log: one folder holding the record file (the records, each appended as one
    /// BinaryFormatter graph), the summary file (a BinaryFormatter RecItemSummary), the edit info
    /// and the saved simulator flight. The folder's leaf name is the log's Key.
    /// </summary>
    public abstract class FDRFlightLogBase
    {
        private string _logDirectory;
        private RecItemSummary _summary;
        private List<RecItem> _recItemsAll = new List<RecItem>();

        /// <summary>Folder below which new logs are created.</summary>
        public static string LogDirectoryRoot { get; set; }

        /// <summary>Full path of the log folder.</summary>
        public string LogDirectory { get { return _logDirectory; } }

        /// <summary>Leaf name of the log folder.</summary>
        public string Key { get { return Path.GetFileName(_logDirectory); } }

        protected virtual string LogFileBaseName { get { return "FlightLog"; } }
        protected virtual string LogSumBaseName { get { return "FlightLog"; } }
        protected virtual string FSFlightFileBaseName { get { return "FlightLog"; } }
        protected virtual string EditInfoFileBaseName { get { return "FlightLog"; } }

        public string LogFileFullName { get { return Path.Combine(_logDirectory, LogFileBaseName + ".fdrlog"); } }
        public string LogSumFileFullName { get { return Path.Combine(_logDirectory, LogSumBaseName + ".fdrsum"); } }
        /// <summary>The simulator flight saved with the log, loaded when the log is played.</summary>
        public string FSFlightFileFullName { get { return Path.Combine(_logDirectory, FSFlightFileBaseName + ".FLT"); } }
        public string EditInfoFileFullName { get { return Path.Combine(_logDirectory, EditInfoFileBaseName + ".fdredit"); } }

        /// <summary>Null while the log has no summary.</summary>
        public DateTime? StartTime { get { return _summary == null ? (DateTime?)null : _summary.StartTime; } }
        public TimeSpan? Duration { get { return _summary == null ? (TimeSpan?)null : _summary.Duration; } }
        public string AcftTitle { get { return _summary == null ? null : _summary.AcftTitle; } }
        public string AcftName { get { return _summary == null ? null : _summary.AcftName; } }

        /// <summary>The records in time order: those loaded by LoadRecItems plus those appended since.</summary>
        public List<RecItem> RecItemsAll { get { return _recItemsAll; } }

        /// <summary>Full path of the folder for a new log.</summary>
        protected virtual string GetNewLogDirectory()
        {
            return Path.Combine(LogDirectoryRoot, DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
        }

        /// <summary>Creates the folder of a new, empty log.</summary>
        protected virtual void _afterCreateNew()
        {
            _logDirectory = GetNewLogDirectory();
            Directory.CreateDirectory(_logDirectory);
        }

        /// <summary>
        /// Opens the log in pDir and reads its summary if there is one. A missing folder or an
        /// unreadable summary throws only when pThrowException.
        /// </summary>
        protected virtual void _afterCreateFromLogDirectory(string pDir, bool pThrowException)
        {
            _logDirectory = pDir;
            if (!Directory.Exists(pDir))
            {
                if (pThrowException)
                {
                    throw new DirectoryNotFoundException("Flight log directory not found: \"" + pDir + "\"");
                }
                return;
            }
            if (!File.Exists(LogSumFileFullName))
            {
                return;
            }
            try
            {
                using (FileStream fs = File.OpenRead(LogSumFileFullName))
                {
                    _summary = (RecItemSummary)new BinaryFormatter().Deserialize(fs);
                }
            }
            catch (Exception) when (!pThrowException)
            {
            }
        }

        /// <summary>Opens the log whose record file (or any file in its folder) is pFileName.</summary>
        protected virtual void _afterCreateFromFullFileName(string pFileName, bool pThrowException)
        {
            _afterCreateFromLogDirectory(Path.GetDirectoryName(pFileName), pThrowException);
        }

        /// <summary>Reads all records of the record file into RecItemsAll, in time order.</summary>
        public void LoadRecItems()
        {
            List<RecItem> items = new List<RecItem>();
            BinaryFormatter bf = new BinaryFormatter();
            using (FileStream fs = File.OpenRead(LogFileFullName))
            {
                while (fs.Position < fs.Length)
                {
                    items.Add((RecItem)bf.Deserialize(fs));
                }
            }
            // OrderBy is stable: records of equal time keep their recorded order.
            _recItemsAll = items.OrderBy(r => r.SpanSinceStart).ToList();
        }

        /// <summary>Appends a record to the record file and to RecItemsAll (used while recording).</summary>
        public void AppendRecItem(RecItem pRecItem)
        {
            using (FileStream fs = new FileStream(LogFileFullName, FileMode.Append, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(fs, pRecItem);
            }
            _recItemsAll.Add(pRecItem);
        }

        /// <summary>Writes the summary file; StartTime, Duration and the aircraft come from it.</summary>
        public void UpdateSummary(RecItemSummary pSummary)
        {
            using (FileStream fs = new FileStream(LogSumFileFullName, FileMode.Create, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(fs, pSummary);
            }
            _summary = pSummary;
        }

        /// <summary>Deletes the log folder with all its files.</summary>
        public void Remove()
        {
            if (Directory.Exists(_logDirectory))
            {
                Directory.Delete(_logDirectory, true);
            }
            _recItemsAll.Clear();
            _summary = null;
        }

        /// <summary>
        /// The samples with pFrom &lt;= SpanSinceStart &lt;= pTo. pFrequency is the least number of
        /// seconds between two returned samples; -1 (any value &lt;= 0) returns every sample.
        /// pExactTypeMatch leaves out records derived from RecItemUAPos (e.g. figure start/end).
        /// </summary>
        public List<RecItemUAPos> GetRecItemPosForInterval(TimeSpan pFrom, TimeSpan pTo, float pFrequency, bool pExactTypeMatch)
        {
            List<RecItemUAPos> res = new List<RecItemUAPos>();
            TimeSpan next = pFrom;
            foreach (RecItem r in _recItemsAll)
            {
                RecItemUAPos p = r as RecItemUAPos;
                if (p == null || (pExactTypeMatch && p.GetType() != typeof(RecItemUAPos)) ||
                    p.SpanSinceStart < pFrom || p.SpanSinceStart > pTo || p.SpanSinceStart < next)
                {
                    continue;
                }
                res.Add(p);
                if (pFrequency > 0)
                {
                    next = p.SpanSinceStart + TimeSpan.FromSeconds(pFrequency);
                }
            }
            return res;
        }
    }
}
