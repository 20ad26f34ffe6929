using System;
using System.ComponentModel;

using sz.FSSimObjects;
using sz.Utils;

namespace sz.SimObjects
{
    /// <summary>
    /// An object in the simulator, known by its title: position and attitude (degrees, altitude in
    /// feet; null while unknown) and its state in the simulator.
    /// </summary>
    [Serializable]
    public abstract class SimObjBase : ICloneable, INotifyPropertyChanged
    {
        public enum Status { Disabled, NotCreated, Created }

        /// <summary>The installed objects that titles are looked up in; set by the program.</summary>
        public static FSSimObjList fsSimObjList;

        protected string _title;
        protected Status _status = Status.NotCreated;
        protected double? _latitude;
        protected double? _longitude;
        protected double? _altitude;
        protected double? _heading;
        protected double? _pitch;
        protected double? _bank;
        [NonSerialized]
        protected PosAbs? _fsPos;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected SimObjBase(string pTitle)
        {
            _title = pTitle;
        }

        public string title
        {
            get { return _title; }
            protected set { _title = value; }
        }

        public virtual Status status
        {
            get { return _status; }
            protected set
            {
                if (_status == value)
                    return;
                _status = value;
                OnPropertyChanged("status");
            }
        }

        public double? latitude { get { return _latitude; } }
        public double? longitude { get { return _longitude; } }
        public double? altitude { get { return _altitude; } }
        public double? heading { get { return _heading; } }
        public double? pitch { get { return _pitch; } }
        public double? bank { get { return _bank; } }

        /// <summary>Null until latitude, longitude, altitude and heading are known; pitch and bank default to 0.</summary>
        public PosAbs? Pos
        {
            get
            {
                if (!_latitude.HasValue || !_longitude.HasValue || !_altitude.HasValue || !_heading.HasValue)
                    return null;
                return new PosAbs(_latitude.Value, _longitude.Value, _altitude.Value, _heading.Value,
                    _pitch ?? 0d, _bank ?? 0d);
            }
        }

        public LatLon? LatLongitude
        {
            get
            {
                if (!_latitude.HasValue || !_longitude.HasValue)
                    return null;
                return new LatLon(_latitude.Value, _longitude.Value);
            }
        }

        /// <summary>Sets position and attitude.</summary>
        public virtual PosAbs PosSet
        {
            set
            {
                _latitude = value.Latitude;
                _longitude = value.Longitude;
                _altitude = value.Altitude;
                _heading = value.Heading;
                _pitch = value.Pitch;
                _bank = value.Bank;
            }
        }

        /// <summary>The position the object has in the simulator; null while it is not there.</summary>
        public virtual PosAbs? FSPos
        {
            get { return _fsPos; }
        }

        public virtual string DisplayName
        {
            get { return GetDisplayName(_title); }
        }

        public virtual object Clone()
        {
            SimObjBase copy = (SimObjBase)MemberwiseClone();
            copy.PropertyChanged = null;
            return copy;
        }

        protected void OnPropertyChanged(string pPropertyName)
        {
            PropertyChangedEventHandler h = PropertyChanged;
            if (h != null)
                h(this, new PropertyChangedEventArgs(pPropertyName));
        }

        /// <summary>The installed object's display name, or the title if it is not installed.</summary>
        public static string GetDisplayName(string pTitle)
        {
            if (pTitle != null && fsSimObjList != null && fsSimObjList.ContainsKey(pTitle))
                return fsSimObjList[pTitle].DisplayName;
            return pTitle;
        }

        /// <summary>The installed object's thumbnail file, or null.</summary>
        public static string GetImgFilename(string pTitle)
        {
            if (pTitle != null && fsSimObjList != null && fsSimObjList.ContainsKey(pTitle))
                return fsSimObjList[pTitle].ImgFilename;
            return null;
        }
    }
}
