using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace sz.FDRLib
{
    /// <summary>
    /// Plays a flight log back into the simulator: Show puts the user aircraft at the position of
    /// one moment, or moves it along the samples of an interval in real time; records that are not
    /// positions are handed to PlayOtherRecItem as the play passes them.
    /// </summary>
    public class FlightDataPlayer
    {
        public enum PlayerStatus { Empty, Loaded, Playing }

        private List<RecItemUAPos> _positions = new List<RecItemUAPos>();
        private RecItemStart _recItemStart;
        private SimObjFDR _userAcft = new SimObjFDR();
        private Timer _timer = new Timer();
        private DateTime _playStartedAt;
        private TimeSpan _playBeg;
        private TimeSpan _playEnd;
        private int _iNextRecItem;

        public event EventHandler StatusChanged;
        /// <summary>SpanToStart has changed (a Show or a step of the play).</summary>
        public event EventHandler PositionChanged;

        public FlightDataPlayer()
        {
            PlayFrequency = 1f / 8f;
            _timer.Tick += _timer_Tick;
        }

        public PlayerStatus Status { get; private set; }

        public FDRFlightLogBase FlightLog { get; private set; }

        /// <summary>The records of the log in time order; empty without a log.</summary>
        public List<RecItem> RecItemsAll
        {
            get { return FlightLog == null ? new List<RecItem>() : FlightLog.RecItemsAll; }
        }

        /// <summary>The moment shown: time since the start of the log.</summary>
        public TimeSpan SpanToStart { get; private set; }

        /// <summary>Seconds between two positions set in the simulator while playing.</summary>
        public float PlayFrequency { get; set; }

        public bool IsShowAllowed { get { return Status == PlayerStatus.Loaded; } }
        public bool IsStopAllowed { get { return Status == PlayerStatus.Playing; } }
        public bool IsExportAllowed { get { return Status == PlayerStatus.Loaded; } }

        /// <summary>Reads all records of the log.</summary>
        public void Load(FDRFlightLogBase pFlightLog)
        {
            Clear();
            FlightLog = pFlightLog;
            pFlightLog.LoadRecItems();
            foreach (RecItem recItem in pFlightLog.RecItemsAll)
            {
                LoadSingleRecItem(recItem);
            }
            Status = PlayerStatus.Loaded;
            OnStatusChanged();
        }

        public virtual void Clear()
        {
            _timer.Stop();
            FlightLog = null;
            _positions = new List<RecItemUAPos>();
            _recItemStart = null;
            SpanToStart = TimeSpan.Zero;
            Status = PlayerStatus.Empty;
        }

        protected virtual void LoadSingleRecItem(RecItem pRecItem)
        {
            if (pRecItem is RecItemUAPos)
                _positions.Add((RecItemUAPos)pRecItem);
            else if (pRecItem is RecItemStart)
                _recItemStart = (RecItemStart)pRecItem;
        }

        /// <summary>The latest sample at or before pTimeStamp (the first one before it); null without samples.</summary>
        public FSDataPosAbs GetPosForTimeStamp(TimeSpan pTimeStamp)
        {
            if (_positions.Count == 0)
                return null;
            int lo = 0, hi = _positions.Count - 1;
            while (lo < hi)
            {
                int mid = (lo + hi + 1) / 2;
                if (_positions[mid].SpanSinceStart <= pTimeStamp)
                    lo = mid;
                else
                    hi = mid - 1;
            }
            return _positions[lo].DataFDR;
        }

        /// <summary>Puts the user aircraft at the position of that moment.</summary>
        public virtual void Show(TimeSpan pTimeSpan)
        {
            if (!IsShowAllowed)
                return;
            MoveTo(pTimeSpan);
        }

        /// <summary>Plays the interval pBeg..pEnd in real time.</summary>
        public virtual void Show(TimeSpan pBeg, TimeSpan pEnd)
        {
            if (!IsShowAllowed)
                return;
            _playBeg = pBeg;
            _playEnd = pEnd;
            _playStartedAt = DateTime.Now;
            _iNextRecItem = 0;
            while (_iNextRecItem < RecItemsAll.Count && RecItemsAll[_iNextRecItem].SpanSinceStart <= pBeg)
                _iNextRecItem++;
            MoveTo(pBeg);
            Status = PlayerStatus.Playing;
            _timer.Interval = Math.Max(1, (int)(PlayFrequency * 1000));
            _timer.Start();
            OnStatusChanged();
        }

        public virtual void Stop()
        {
            if (!IsStopAllowed)
                return;
            _timer.Stop();
            Status = PlayerStatus.Loaded;
            OnStatusChanged();
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            TimeSpan t = _playBeg + (DateTime.Now - _playStartedAt);
            if (t > _playEnd)
                t = _playEnd;
            while (_iNextRecItem < RecItemsAll.Count && RecItemsAll[_iNextRecItem].SpanSinceStart <= t)
            {
                if (!(RecItemsAll[_iNextRecItem] is RecItemUAPos))
                    PlayOtherRecItem(RecItemsAll[_iNextRecItem]);
                _iNextRecItem++;
            }
            MoveTo(t);
            if (t >= _playEnd)
                Stop();
        }

        private void MoveTo(TimeSpan pTimeSpan)
        {
            SpanToStart = pTimeSpan;
            FSDataPosAbs pos = GetPosForTimeStamp(pTimeSpan);
            if (pos != null)
                _userAcft.updateInFS(pos, false);
            EventHandler h = PositionChanged;
            if (h != null)
                h(this, EventArgs.Empty);
        }

        /// <summary>Handles a record other than a position sample that the play has reached.</summary>
        protected virtual void PlayOtherRecItem(RecItem pRecItem)
        {
        }

        /// <summary>
        /// Writes the interval pBeg..pEnd as text: the start record, then the samples (at least
        /// pExpFrequency seconds apart), with times counted from pBeg.
        /// </summary>
        public virtual void Export(TextWriter textWriter, TimeSpan pBeg, TimeSpan pEnd, float pExpFrequency)
        {
            if (!IsExportAllowed)
                return;
            DateTime start = (_recItemStart != null ? _recItemStart.StartTime : FlightLog.StartTime ?? DateTime.Now) + pBeg;
            textWriter.Write(CreateExportStartInfo(_recItemStart, pExpFrequency, start).GetExportString(true));
            textWriter.WriteLine();
            List<RecItemUAPos> positions = FlightLog.GetRecItemPosForInterval(pBeg, pEnd, pExpFrequency, ExportUAPosTypeMatch);
            for (int i = 0; i < positions.Count; i++)
            {
                textWriter.Write(new RecItemUAPos(positions[i].SpanSinceStart - pBeg, positions[i].DataFDR).GetExportString(i == 0));
            }
            textWriter.WriteLine();
        }

        protected virtual RecItemStart CreateExportStartInfo(RecItemStart pOriginalStartItem, float pFrequency, DateTime pStartTime)
        {
            return new RecItemStart(pFrequency, pStartTime);
        }

        /// <summary>True: the export takes only plain position samples, not records derived from them.</summary>
        protected virtual bool ExportUAPosTypeMatch { get { return false; } }

        protected virtual void OnStatusChanged()
        {
            EventHandler h = StatusChanged;
            if (h != null)
                h(this, EventArgs.Empty);
        }
    }
}
