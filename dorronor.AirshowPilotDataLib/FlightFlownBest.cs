/*
 * Records a flight attributed to a named user. It adds a user name, a user id, a my-flight flag
 * and points to FlightFlownByUser, and places the flight log in a per-user folder under
 * BestFlightsDirectory. An instance is built either from a FlightFlownByMe, whose local time is
 * converted to UTC, or from explicit parts. It round-trips through ISerializable: GetObjectData
 * writes four extra keys after the base ones, and the deserializing constructor reads them back,
 * tolerating a missing isMyFlight or points entry. Both construction paths call
 * CheckFlightLogDirExists last, after userId is assigned.
 */
namespace dorronor.AirshowPilotDataLib
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.Serialization;

    [Serializable, DebuggerDisplay("Cat = {FigureCategory}, FltProg = {FlightProgFilename}, FltLog = {FlightLogName}, User = {UserName}")]
    public partial class FlightFlownBest : FlightFlownByUser
    {
        private bool isMyFlight;
        private int? points;
        private int userId;
        private string userName;

        /// <summary>
        /// Converts the source flight's local time to UTC so that the UTC check in the main
        /// constructor passes.
        /// </summary>
        public FlightFlownBest(FlightFlownByMe pFlight, string pUserName, int pUserId) : this(pFlight.FlightProgramInfo, pFlight.FlightLogName, pFlight.DateTimeLocal.ToUniversalTime(), pFlight.Duration, pFlight.AircraftTitle, pFlight.AircraftDisplayName, pUserName, pUserId, pFlight.FlightResult)
        {
        }

        public FlightFlownBest(FlightProgramInfoBase pFlightProgramInfo, string pFlightLogName, System.DateTime pDateTime, System.TimeSpan pDuration, string pAircraftTitle, string pAircraftDisplayName, string pUserName, int pUserId, dorronor.AirshowPilotEvalLib.FlightAnalyseResult pFlightResult) : base(pFlightProgramInfo, pFlightLogName, pDateTime, pDuration, pAircraftTitle, pAircraftDisplayName)
        {
            // Stricter than the base class, which rejects only Unspecified: a Local time is
            // refused here as well.
            if (pDateTime.Kind != DateTimeKind.Utc)
            {
                throw new ArgumentException("DateTimeKind is not UTC", "pDateTime");
            }
            this.userName = pUserName;
            this.userId = pUserId;
            this.isMyFlight = false;
            this.points = null;
            base.FlightResult = pFlightResult;
            base.CheckFlightLogDirExists();
        }

        protected FlightFlownBest(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.userName = info.GetString("userName");
            this.userId = info.GetInt32("userId");
            // If the stream has no isMyFlight entry, GetBoolean throws and the flag falls back to
            // false; the points entry below is handled the same way with null.
            try
            {
                this.isMyFlight = info.GetBoolean("isMyFlight");
            }
            catch
            {
                this.isMyFlight = false;
            }
            try
            {
                this.points = (int?) info.GetValue("points", typeof(int?));
            }
            catch
            {
                this.points = null;
            }
            base.CheckFlightLogDirExists();
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("userName", this.userName);
            info.AddValue("userId", this.userId);
            info.AddValue("isMyFlight", this.isMyFlight);
            info.AddValue("points", this.points);
        }

        public IsMyFlight IsMyFlightFlag
        {
            get
            {
                return (this.isMyFlight ? IsMyFlight.Yes : IsMyFlight.No);
            }
            set
            {
                // Any value other than Yes maps to false; the notification fires only when the
                // stored flag actually changes.
                bool isMine = value == IsMyFlight.Yes;
                if (this.isMyFlight != isMine)
                {
                    this.isMyFlight = isMine;
                    base.OnPropertyChanged("IsMyFlightFlag");
                }
            }
        }

        public override string FlightLogDirectory
        {
            get
            {
                // Example: UserId 123 formats as "00123" and reverses to "32100"; with
                // FlightLogName "Flight_ab" the result is BestFlights\ab\32100_Flight_ab. Ids
                // longer than five digits keep all their digits.
                char[] idDigits = string.Format("{0:D5}", this.UserId).ToCharArray();
                char[] reversedDigits = new char[idDigits.Length];
                for (int index = 0; index < idDigits.Length; index++)
                {
                    reversedDigits[idDigits.Length - 1 - index] = idDigits[index];
                }
                string reversedId = new string(reversedDigits);
                string dirName = string.Format("{0:D5}_{1}", reversedId, base.FlightLogName);
                // The last two characters of the log name select the bucket folder, so
                // FlightLogName must have at least two characters or Substring throws.
                return Path.Combine(Path.Combine(FileMgrData.BestFlightsDirectory, base.FlightLogName.Substring(base.FlightLogName.Length - 2)), dirName);
            }
        }

        public int UserId
        {
            get
            {
                return this.userId;
            }
        }

        public string UserName
        {
            get
            {
                return this.userName;
            }
        }

        /// <summary>
        /// Exposed through IsMyFlightFlag and stored as the bool isMyFlight, with Yes meaning true.
        /// </summary>
        public enum IsMyFlight
        {
            Yes,
            No
        }
    }
}
