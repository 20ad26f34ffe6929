using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;

using static dorronor.Aerobatics.AeroFigures;

namespace dorronor.AirshowPilotDataLib
{
    /// <summary>
    /// A flown flight: its flight program and the name of its recorder log folder.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Cat = {FigureCategory}, FltProg = {FlightProgFilename}, FltLog = {FlightLogName}")]
    public abstract class FlightFlownBase : INotifyPropertyChanged, ISerializable
    {
        public enum FlightLogDirExist { Yes, No }

        private FlightProgramInfoBase flightProgramInfo;
        private string flightLogName;
        /// <summary>
        /// Last seen state of the log folder; not stored, read from disk again.
        /// </summary>
        private bool flightLogDirExists;

        protected FlightFlownBase(FlightProgramInfoBase pFlightProgramInfo, string pFlightLogName)
        {
            this.flightProgramInfo = pFlightProgramInfo;
            this.flightLogName = pFlightLogName;
        }

        public FlightProgramInfoBase FlightProgramInfo { get { return this.flightProgramInfo; } }

        public string FlightLogName { get { return this.flightLogName; } }

        public Category FigureCategory { get { return this.flightProgramInfo.FigureCategory; } }

        public string FlightProgFilename { get { return this.flightProgramInfo.FlightProgFilename; } }

        /// <summary>
        /// Folder of the recorder log; null or empty when the flight has none.
        /// </summary>
        public abstract string FlightLogDirectory { get; }

        /// <summary>
        /// Looks at the disk on each read, so a log downloaded or deleted meanwhile is seen.
        /// </summary>
        public bool FlightLogDirExists
        {
            get
            {
                CheckFlightLogDirExists();
                return this.flightLogDirExists;
            }
        }

        public FlightLogDirExist FlightLogDirExistFlag
        {
            get { return this.FlightLogDirExists ? FlightLogDirExist.Yes : FlightLogDirExist.No; }
        }

        /// <summary>
        /// Deletes the log folder with its files, if there is one.
        /// </summary>
        public void RemoveFlightLogDir()
        {
            if (this.FlightLogDirExists)
            {
                Directory.Delete(this.FlightLogDirectory, true);
            }
            CheckFlightLogDirExists();
        }

        /// <summary>
        /// Reads whether the log folder exists and raises a change when that differs from before.
        /// </summary>
        protected void CheckFlightLogDirExists()
        {
            string lDir = this.FlightLogDirectory;
            bool lExists = !string.IsNullOrEmpty(lDir) && Directory.Exists(lDir);
            if (lExists != this.flightLogDirExists)
            {
                this.flightLogDirExists = lExists;
                OnPropertyChanged("FlightLogDirExists");
                OnPropertyChanged("FlightLogDirExistFlag");
            }
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string pPropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(pPropertyName));
            }
        }
        #endregion

        #region ISerializable
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("flightProgramInfo", this.flightProgramInfo);
            info.AddValue("flightLogName", this.flightLogName);
        }

        protected FlightFlownBase(SerializationInfo info, StreamingContext context)
        {
            this.flightProgramInfo = (FlightProgramInfoBase)info.GetValue("flightProgramInfo", typeof(FlightProgramInfoBase));
            this.flightLogName = info.GetString("flightLogName");
        }
        #endregion
    }
}
