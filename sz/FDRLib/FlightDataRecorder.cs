using System;
using System.ComponentModel;

using sz.SimConnectUtils;

namespace sz.FDRLib
{
    /// <summary>
    /// Records the user aircraft into a new flight log: a start record, a position sample per
    /// RecordingFrequency, and the summary at the stop. The simulator flight at the start is saved
    /// with the log, so that playback can begin from it.
    /// </summary>
    public abstract class FlightDataRecorder
    {
        protected bool _isActive;
        protected RecItemStart _recItemStart;
        private SimObjFDR _userAcft;

        public event EventHandler StatusChanged;

        public FlightDataRecorder()
        {
            RecordingFrequency = 1f / 8f;
        }

        /// <summary>The user aircraft whose samples are recorded.</summary>
        protected virtual SimObjFDR UserAcft
        {
            get
            {
                if (_userAcft == null)
                    _userAcft = new SimObjFDR();
                return _userAcft;
            }
        }

        /// <summary>Seconds between two samples.</summary>
        public float RecordingFrequency { get; set; }

        public virtual bool IsActive { get { return _isActive; } }

        /// <summary>The log being written, or the last one written; null before the first start.</summary>
        public FDRFlightLogBase FlightLog { get; protected set; }

        /// <summary>Time of the start record.</summary>
        public DateTime TimeStarted { get; protected set; }

        /// <summary>Time since the start of the latest record.</summary>
        public TimeSpan TimeSpanRecorded { get; protected set; }

        protected abstract FDRFlightLogBase _CreateNewFlightLog();

        protected virtual RecItemStart _CreateRecStart()
        {
            return new RecItemStart(RecordingFrequency);
        }

        /// <summary>Starts a new log; nothing happens without a simulator connection.</summary>
        public virtual void Start()
        {
            SimConnectHandler handler = SimConnectHandler.Current;
            if (_isActive || handler == null || handler.status != SimConnectHandler.Status.connected)
                return;

            FlightLog = _CreateNewFlightLog();
            _recItemStart = _CreateRecStart();
            TimeStarted = _recItemStart.StartTime;
            TimeSpanRecorded = TimeSpan.Zero;
            RecordItem(_recItemStart);
            handler.saveFlight(FlightLog.FSFlightFileFullName);
            _isActive = true;
            StartMonitorPosUserAcft();
            OnStatusChanged();
        }

        public virtual void Stop()
        {
            if (!_isActive)
                return;
            StopMonitorPosUserAcft();
            _isActive = false;
            RecordSummary();
            OnStatusChanged();
        }

        protected virtual void RecordSummary()
        {
            FlightLog.UpdateSummary(CreateRecSummary());
        }

        protected RecItemSummary CreateRecSummary()
        {
            return new RecItemSummary(TimeSpanRecorded, TimeStarted, UserAcft.title, UserAcft.DisplayName);
        }

        protected virtual void StartMonitorPosUserAcft()
        {
            UserAcft.PropertyChanged += UserAcft_PropertyChanged;
            UserAcft.monitorPos(RecordingFrequency, false);
        }

        protected virtual void StopMonitorPosUserAcft()
        {
            UserAcft.stopMonitorPos();
            UserAcft.PropertyChanged -= UserAcft_PropertyChanged;
        }

        /// <summary>Records each sample of the user aircraft while active.</summary>
        protected void UserAcft_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_isActive || e.PropertyName != string.Empty || UserAcft.Data == null)
                return;
            RecordItem(new RecItemUAPos(DateTime.Now - TimeStarted, UserAcft.Data));
        }

        protected void RecordItem(RecItem pRecItem)
        {
            FlightLog.AppendRecItem(pRecItem);
            if (pRecItem.SpanSinceStart > TimeSpanRecorded)
                TimeSpanRecorded = pRecItem.SpanSinceStart;
        }

        /// <summary>A record from the columns of a text import: the start record and position samples.</summary>
        protected virtual object ImportItem(string[] pHeaderTags, string[] pDataStrings)
        {
            string tag = pHeaderTags[0].TrimEnd(':');
            if (tag.Equals(RecItem.ExpOptions.TagStart, StringComparison.InvariantCultureIgnoreCase))
                return RecItemStart.Parse(pHeaderTags, pDataStrings);
            if (tag.Equals(RecItem.ExpOptions.TagUAPos, StringComparison.InvariantCultureIgnoreCase))
                return RecItemUAPos.Parse(pHeaderTags, pDataStrings);
            return null;
        }

        protected virtual void OnStatusChanged()
        {
            EventHandler h = StatusChanged;
            if (h != null)
                h(this, EventArgs.Empty);
        }
    }
}
