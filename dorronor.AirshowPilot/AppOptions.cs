using System;
using System.ComponentModel;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// The user's profile and program options, kept in the user data. The options page binds to
    /// these properties by name; each change raises PropertyChanged.
    /// </summary>
    [Serializable]
    internal class AppOptions : INotifyPropertyChanged
    {
        public enum ProgModeOnOffline { Offline, Online, OnOffline }

        private string userName = string.Empty;
        private int userId;
        private SzRefPointExt homeRefPoint;
        private ProgModeOnOffline modeOnOffline = ProgModeOnOffline.Offline;
        private int nrFutureWeeksOfflineEvents = 4;
        private DayOfWeek dayOfWeekForOfflineEvents = DayOfWeek.Saturday;
        private TimeSpan timeOfDayForOfflineEvents = new TimeSpan(14, 0, 0);
        private bool askBeforeUsingInternet = true;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        // Mono's data binding follows "<Property>Changed" events, not PropertyChanged: these are
        // the properties that the options page shows and that change elsewhere.
        [field: NonSerialized]
        public event EventHandler HomeRefPointChanged;
        [field: NonSerialized]
        public event EventHandler IsModeOfflineSetChanged;
        [field: NonSerialized]
        public event EventHandler IsModeOnlineSetChanged;
        [field: NonSerialized]
        public event EventHandler IsUserIdRegisteredChanged;

        public AppOptions() { }

        public string UserName
        {
            get { return userName; }
            set
            {
                if (userName == value) return;
                userName = value;
                OnPropertyChanged("UserName");
            }
        }

        /// <summary>Id given by the web service at registration; 0 = not registered.</summary>
        public int UserId
        {
            get { return userId; }
            set
            {
                if (userId == value) return;
                userId = value;
                OnPropertyChanged("UserId");
                OnPropertyChanged("IsUserIdRegistered");
            }
        }

        public bool IsUserIdRegistered
        {
            get { return userId > 0; }
        }

        /// <summary>The home base airport and runway, where training flights start; null until chosen.</summary>
        public SzRefPointExt HomeRefPoint
        {
            get { return homeRefPoint; }
            set
            {
                homeRefPoint = value;
                OnPropertyChanged("HomeRefPoint");
            }
        }

        public ProgModeOnOffline ModeOnOffline
        {
            get { return modeOnOffline; }
            set
            {
                if (modeOnOffline == value) return;
                bool wasOffline = IsModeOfflineSet;
                bool wasOnline = IsModeOnlineSet;
                modeOnOffline = value;
                OnPropertyChanged("ModeOnOffline");
                // The derived flags are raised only when they change, the online flag last: the
                // options page shows its notice when the online mode has just been switched on.
                if (wasOffline != IsModeOfflineSet) OnPropertyChanged("IsModeOfflineSet");
                if (wasOnline != IsModeOnlineSet) OnPropertyChanged("IsModeOnlineSet");
            }
        }

        /// <summary>Offline events are generated and imported (modes Offline and OnOffline).</summary>
        public bool IsModeOfflineSet
        {
            get { return modeOnOffline != ProgModeOnOffline.Online; }
        }

        /// <summary>The web service is used (modes Online and OnOffline).</summary>
        public bool IsModeOnlineSet
        {
            get { return modeOnOffline != ProgModeOnOffline.Offline; }
        }

        /// <summary>Number of weeks ahead for which offline events are generated.</summary>
        public int NrFutureWeeksOfflineEvents
        {
            get { return nrFutureWeeksOfflineEvents; }
            set
            {
                if (nrFutureWeeksOfflineEvents == value) return;
                nrFutureWeeksOfflineEvents = value;
                OnPropertyChanged("NrFutureWeeksOfflineEvents");
            }
        }

        public DayOfWeek DayOfWeekForOfflineEvents
        {
            get { return dayOfWeekForOfflineEvents; }
            set
            {
                if (dayOfWeekForOfflineEvents == value) return;
                dayOfWeekForOfflineEvents = value;
                OnPropertyChanged("DayOfWeekForOfflineEvents");
            }
        }

        public TimeSpan TimeOfDayForOfflineEvents
        {
            get { return timeOfDayForOfflineEvents; }
            set
            {
                if (timeOfDayForOfflineEvents == value) return;
                timeOfDayForOfflineEvents = value;
                OnPropertyChanged("TimeOfDayForOfflineEvents");
            }
        }

        public bool AskBeforeUsingInternet
        {
            get { return askBeforeUsingInternet; }
            set
            {
                if (askBeforeUsingInternet == value) return;
                askBeforeUsingInternet = value;
                OnPropertyChanged("AskBeforeUsingInternet");
            }
        }

        protected void OnPropertyChanged(string pPropertyName)
        {
            EventHandler changed = null;
            switch (pPropertyName)
            {
                case "HomeRefPoint": changed = HomeRefPointChanged; break;
                case "IsModeOfflineSet": changed = IsModeOfflineSetChanged; break;
                case "IsModeOnlineSet": changed = IsModeOnlineSetChanged; break;
                case "IsUserIdRegistered": changed = IsUserIdRegisteredChanged; break;
            }
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(pPropertyName));
            }
        }
    }
}
