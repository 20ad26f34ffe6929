/*
 * Abstract base for a flown flight that carries its timestamp, duration, aircraft names,
 * evaluation result and an optional rank. Several values are derived rather than stored: PointsGot
 * and FlightSummary come from FlightResult, AwardGot from Rank, and DateTimeLocal from the stored
 * time. The setters for FlightResult and Rank raise notifications for themselves and for the
 * properties derived from them, so listeners of those derived values are told as well.
 * Serialization writes six keys after the base class's keys and reads them back by the same names,
 * and unlike FlightFlownBest it does not tolerate missing keys.
 */
namespace dorronor.AirshowPilotDataLib
{
    using dorronor.AirshowPilotEvalLib;
    using sz.Utils;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.Serialization;

    [Serializable, DebuggerDisplay("Cat = {FigureCategory}, FltProg = {FlightProgFilename}, FltLog = {FlightLogName}")]
    public abstract class FlightFlownByUser : FlightFlownBase
    {
        private string aircraftDisplayName;
        private string aircraftTitle;
        private System.DateTime dateTime;
        private System.TimeSpan duration;
        private FlightAnalyseResult flightResult;
        /// <summary>
        /// Equals the value of Award.Eight, the largest rank that GetAwardForRank maps to an award.
        /// </summary>
        public const int LowestRankWithAward = 8;
        private int? rank;

        protected FlightFlownByUser(FlightProgramInfoBase pFlightProgramInfo, string pFlightLogName, System.DateTime pDateTime, System.TimeSpan pDuration, string pAircraftTitle, string pAircraftDisplayName) : base(pFlightProgramInfo, pFlightLogName)
        {
            // Only Unspecified is rejected; a Local or Utc time is stored as given, and
            // DateTimeLocal converts it when read.
            if (pDateTime.Kind == DateTimeKind.Unspecified)
            {
                throw new ArgumentException("DateTimeKind is neither local nor UTC", "pDateTime");
            }
            this.dateTime = pDateTime;
            this.duration = pDuration;
            this.aircraftTitle = pAircraftTitle;
            this.aircraftDisplayName = pAircraftDisplayName;
        }

        protected FlightFlownByUser(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.dateTime = info.GetDateTime("dateTime");
            this.duration = (System.TimeSpan) info.GetValue("duration", typeof(System.TimeSpan));
            this.aircraftTitle = info.GetString("aircraftTitle");
            this.aircraftDisplayName = info.GetString("aircraftDisplayName");
            // Both rank and flightResult may legitimately be null in the stream.
            this.rank = (int?) info.GetValue("rank", typeof(int?));
            this.flightResult = (FlightAnalyseResult) info.GetValue("flightResult", typeof(FlightAnalyseResult));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("dateTime", this.dateTime);
            info.AddValue("duration", this.duration);
            info.AddValue("aircraftTitle", this.aircraftTitle);
            info.AddValue("aircraftDisplayName", this.aircraftDisplayName);
            info.AddValue("rank", this.rank);
            info.AddValue("flightResult", this.flightResult);
        }

        /// <summary>
        /// Relies on each Award member's value equalling its rank. Example: 3 gives Three and 0
        /// gives None, while 9, -1 or null are not defined values and also give None.
        /// </summary>
        public static Award GetAwardForRank(int? pRank)
        {
            Award award = Award.None;
            if (pRank.HasValue && Enum.IsDefined(typeof(Award), pRank.Value))
            {
                award = (Award) pRank.Value;
            }
            return award;
        }

        public string AircraftDisplayName
        {
            get
            {
                return this.aircraftDisplayName;
            }
        }

        public string AircraftTitle
        {
            get
            {
                return this.aircraftTitle;
            }
        }

        public Award AwardGot
        {
            get
            {
                return GetAwardForRank(this.Rank);
            }
        }

        public System.DateTime DateTimeLocal
        {
            get
            {
                // ToLocalTime converts a Utc value and returns a Local value unchanged.
                return this.dateTime.ToLocalTime();
            }
        }

        public System.TimeSpan Duration
        {
            get
            {
                return this.duration;
            }
        }

        public System.TimeSpan DurationSec
        {
            get
            {
                return SzUtils.TimeSpanCeiling(this.Duration);
            }
        }

        public FlightResultSummary FlightSummary
        {
            get
            {
                // A flight with no result yet is reported as Disqualified, not Valid.
                FlightResultSummary summary = FlightResultSummary.Disqualified;
                if (this.FlightResult != null)
                {
                    summary = this.FlightResult.Disqualified ? FlightResultSummary.Disqualified : FlightResultSummary.Valid;
                }
                return summary;
            }
        }

        public dorronor.AirshowPilotEvalLib.FlightAnalyseResult FlightResult
        {
            get
            {
                return this.flightResult;
            }
            // Notifies unconditionally, even when the same result is assigned again, unlike Rank.
            set
            {
                this.flightResult = value;
                this.OnPropertyChanged("FlightResult");
                this.OnPropertyChanged("PointsGot");
                this.OnPropertyChanged("FlightSummary");
            }
        }

        public int? PointsGot
        {
            get
            {
                // Null when there is no result or the flight is disqualified, so such flights show
                // no points instead of zero.
                int? pointsGot = null;
                if ((this.FlightResult != null) && !this.FlightResult.Disqualified)
                {
                    pointsGot = this.FlightResult.TotalPointsGot;
                }
                return pointsGot;
            }
        }

        public int? Rank
        {
            get
            {
                return this.rank;
            }
            // Internal, so only code in this assembly can change a rank.
            internal set
            {
                int? oldRank = this.rank;
                int? newRank = value;
                // Checks both the value and its presence, so a change from null to 0 counts even
                // though GetValueOrDefault yields 0 for both.
                if ((oldRank.GetValueOrDefault() != newRank.GetValueOrDefault()) || (oldRank.HasValue != newRank.HasValue))
                {
                    this.rank = value;
                    this.OnPropertyChanged("Rank");
                    this.OnPropertyChanged("AwardGot");
                }
            }
        }

        /// <summary>
        /// None is 0 and One through Eight are 1 to 8, which is what lets GetAwardForRank cast a
        /// rank directly.
        /// </summary>
        public enum Award
        {
            None,
            One,
            Two,
            Three,
            Four,
            Five,
            Six,
            Seven,
            Eight
        }

        public enum FlightResultSummary
        {
            Valid,
            Disqualified
        }
    }
}
