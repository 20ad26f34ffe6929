/*
 * Represents a flight the local user flew, adding a competition-or-training flag and an upload
 * state to the base flight record. Both values are stored through custom serialization. The log
 * directory is derived from the log name, and an upload still in progress is saved as not
 * uploaded.
 */
using System;
using System.Runtime.Serialization;

using System.IO;
using System.Diagnostics;

using dorronor.Aerobatics;
using static dorronor.Aerobatics.AeroFigures;

namespace dorronor.AirshowPilotDataLib
{
    [Serializable]
    [DebuggerDisplay("Cat = {FigureCategory}, FltProg = {FlightProgFilename}, FltLog = {FlightLogName}")]
    public class FlightFlownByMe : FlightFlownByUser
    {
        bool isCompetition;

        public enum Uploaded
        {
            No,
            InProgress,
            Yes
        }
        Uploaded uploadFlag;

        public enum CompetitionOrTraining
        {
            Training,
            Competition
        }

        #region ctor

        public FlightFlownByMe(FlightProgramInfoBase pFlightProgramInfo, string pFlightLogName, DateTime pDateTime, TimeSpan pDuration, string pAircraftTitle, string pAircraftDisplayName,
            bool pIsCompetition)
            : base(pFlightProgramInfo, pFlightLogName,
            pDateTime, pDuration, pAircraftTitle, pAircraftDisplayName)
        {
            isCompetition = pIsCompetition;
            uploadFlag = Uploaded.No;
        }

        #endregion

        #region public properties:
        public override string FlightLogDirectory
        {
            get
            {
                // Flights are grouped by the last two characters of the log name; for example log
                // name "abc12" gives MyFlightsDirectory\12\abc12. A name shorter than two
                // characters makes Substring throw.
                string dir = Path.Combine(FileMgrData.MyFlightsDirectory, FlightLogName.Substring(FlightLogName.Length - 2));
                dir = Path.Combine(dir, FlightLogName);
                return dir;
            }
        }
        public bool IsCompetition
        {
            get { return isCompetition; }
        }
        public CompetitionOrTraining CompetitionFlag
        {
            get
            {
                CompetitionOrTraining result = isCompetition ? CompetitionOrTraining.Competition : CompetitionOrTraining.Training;
                return result;
            }
        }
        public Uploaded UploadFlag
        {
            get { return uploadFlag; }
            internal set
            {
                // The change notification is raised only when the value actually changes.
                if (uploadFlag != value)
                {
                    uploadFlag = value;
                    OnPropertyChanged("UploadFlag");
                }
            }
        }
        #endregion

        #region ISerializable-Members
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // An upload still running when the object is saved is stored as No, so after loading
            // it counts as not uploaded and can be started again.
            Uploaded uploadFlagToStore = (uploadFlag == Uploaded.InProgress) ? Uploaded.No : uploadFlag;

            info.AddValue("isCompetition", isCompetition);
            // The enum is stored as its int value, so reordering the Uploaded members would change
            // the meaning of saved data.
            info.AddValue("uploadFlag", (int)uploadFlagToStore);
        }
        protected FlightFlownByMe(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            isCompetition = info.GetBoolean("isCompetition");
            uploadFlag = (Uploaded)info.GetInt32("uploadFlag");
        }
        #endregion
    }
}
