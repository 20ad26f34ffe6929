using System;
using System.Diagnostics;

using sz.SimConnectUtils;
using sz.SimObjects;
using sz.Utils;

namespace sz.FDRLib
{
    /// <summary>
    /// The user aircraft as the flight data recorder sees it. While monitored, the simulator
    /// (SimConnectHandler.Current) sends samples at twice the requested rate; a stopwatch passes one
    /// on per interval, or at once when OverrideStopWatch says so (e.g. at touchdown). Each sample
    /// passed on updates Data and the position and raises PropertyChanged("") once.
    /// </summary>
    public class SimObjFDR : SimObjBase
    {
        private FSDataFDR _data;
        private int _requestId;
        private float _intervalSec;
        private bool _notifyEachProperty;
        private Stopwatch _stopWatch;

        public SimObjFDR()
            : base(null)
        {
        }

        /// <summary>
        /// Called with each sample (an FSDataFDR) before the stopwatch interval has run out;
        /// true passes the sample on at once.
        /// </summary>
        public Func<object, bool> OverrideStopWatch { get; set; }

        /// <summary>The latest sample passed on; null before the first.</summary>
        public FSDataFDR Data { get { return _data; } }

        public bool? onGround { get { return _data == null ? (bool?)null : _data.onGround; } }

        /// <summary>
        /// Starts monitoring: a sample every pIntervalSec seconds. With pNotifyEachProperty,
        /// PropertyChanged is also raised for each position value that changed, before the
        /// aggregate PropertyChanged("").
        /// </summary>
        public void monitorPos(float pIntervalSec, bool pNotifyEachProperty)
        {
            stopMonitorPos();
            _intervalSec = pIntervalSec;
            _notifyEachProperty = pNotifyEachProperty;
            _stopWatch = null;
            _requestId = SimConnectHandler.Current.requestUserAircraftData(pIntervalSec / 2, Sample);
        }

        public void stopMonitorPos()
        {
            if (_requestId != 0)
            {
                SimConnectHandler.Current.stopUserAircraftData(_requestId);
                _requestId = 0;
            }
        }

        /// <summary>
        /// Moves the user aircraft in the simulator to pPos (slew should be on). With
        /// pUpdateThis, this object takes the position at once too.
        /// </summary>
        public void updateInFS(FSDataPosAbs pPos, bool pUpdateThis)
        {
            SimConnectHandler.Current.setSimObjectPos(SimConnectHandler.UserAircraftId, pPos.Pos);
            if (pUpdateThis)
            {
                PosSet = pPos.Pos;
                _fsPos = pPos.Pos;
                OnPropertyChanged(string.Empty);
            }
        }

        private void Sample(UserAircraftData pData)
        {
            FSDataFDR d = new FSDataFDR();
            d.Pos = pData.Pos;
            d.onGround = pData.OnGround;
            d.IsSlewActive = pData.IsSlewActive;
            d.SimRate = (float)pData.SimRate;
            d.VerticalSpeedFtPerMin = pData.VerticalSpeedFtPerMin;

            // A sample arriving less than 3/4 of an interval after the last one passed waits for
            // the next, unless the override wants it now.
            if (_stopWatch != null && _stopWatch.Elapsed.TotalSeconds < _intervalSec * 0.75 &&
                (OverrideStopWatch == null || !OverrideStopWatch(d)))
            {
                return;
            }
            _stopWatch = Stopwatch.StartNew();

            FSDataFDR old = _data;
            _data = d;
            title = pData.Title;
            PosSet = d.Pos;
            _fsPos = d.Pos;
            if (_notifyEachProperty)
            {
                if (old == null || old.latitude != d.latitude) OnPropertyChanged("latitude");
                if (old == null || old.longitude != d.longitude) OnPropertyChanged("longitude");
                if (old == null || old.altitude != d.altitude) OnPropertyChanged("altitude");
                if (old == null || old.heading != d.heading) OnPropertyChanged("heading");
                if (old == null || old.pitch != d.pitch) OnPropertyChanged("pitch");
                if (old == null || old.bank != d.bank) OnPropertyChanged("bank");
                if (old == null || old.onGround != d.onGround) OnPropertyChanged("onGround");
            }
            OnPropertyChanged(string.Empty);
        }
    }
}
