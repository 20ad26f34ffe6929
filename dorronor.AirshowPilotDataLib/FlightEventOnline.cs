/*
 * Online variant of the airshow event, in which a competition flight counts as attended only once
 * its upload flag is Yes. SetFlightUploaded changes that flag, takes snapshots of the derived
 * Attended, BestPointsAttended and Status values before and after, and raises change notifications
 * for the ones that moved. The class keeps its own final flag for the best flights with a cut-off
 * time. It shifts the displayed local time by a static client/server offset shared by every
 * instance, and builds instances from XML text or files through FlightEventParser.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Linq;
using System.Collections.Generic;

using sz.UI;

namespace dorronor.AirshowPilotDataLib
{
    /// <summary>
    /// Online-Veranstaltung, die eintragbar ist (für eintragbare FlightEvtVersion)
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("ICAO = {LocICAO}, Date = {DateTimeOrig}")]
    public class FlightEventOnline : FlightEventOnOffline 
    {
        /// <summary>
        /// Backing value of AreBestFlightsFinal; unlike the base class, finality is stored here
        /// rather than derived from the number of best flights.
        /// </summary>
        private bool areBestFlightsFinal;
        private DateTime? bestFlightsCutOffDateTime;


        public FlightEventOnline(DateTime pDateTime,
            Dictionary<string, string> pLocsAirport,
            SzRefPointRunway pRefPoint,
            Dictionary<string, string> pDescriptions,
            FlightProgramInfoEvent[] pFlightPrograms,
            PopulationInfo[] pPopulations,
            string pAuthorName)
            : base(pDateTime, 
                pLocsAirport, 
                pRefPoint, 
                pDescriptions, 
                pFlightPrograms, 
                pPopulations, 
                pAuthorName)
        {
            this.areBestFlightsFinal = false;
            this.bestFlightsCutOffDateTime = null;
        }

        /// <summary>
        /// Convenience constructor that forwards to the full one with an empty author name.
        /// </summary>
        public FlightEventOnline(DateTime pDateTime,
            Dictionary<string, string> pLocsAirport,
            SzRefPointRunway pRefPoint,
            Dictionary<string, string> pDescriptions,
            FlightProgramInfoEvent[] pFlightPrograms,
            PopulationInfo[] pPopulations)
            : this(pDateTime,
                pLocsAirport,
                pRefPoint,
                pDescriptions,
                pFlightPrograms,
                pPopulations,
                string.Empty)
        {
        }

        // --------------------------------------------------------------------

        public void SetFlightUploaded(FlightFlownByMe pFlight, FlightFlownByMe.Uploaded pUploaded)
        {
            // Flights not held in MyFlights are ignored silently, so no flag is changed and no
            // notification is raised.
            if (!this.MyFlights.Contains(pFlight))
            {
                return;
            }

            // Snapshot the derived values first; they are recomputed from MyFlights on each read,
            // so comparing them after the flag change shows which ones actually moved.
            decimal? lPts = this.BestPointsAttended;
            EventStatus lStatus = this.Status;
            bool lAttended = this.Attended;

            // The upload flag feeds IsFlightAttended, which drives Attended, BestPointsAttended
            // and, through IsComplete, Status.
            pFlight.UploadFlag = pUploaded;

            if (lPts != this.BestPointsAttended)
            {
                OnPropertyChanged("BestPointsAttended");
            }

            if (lAttended != this.Attended)
            {
                OnPropertyChanged("Attended");
            }

            if (lStatus != this.Status)
            {
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Flüge können noch hochgeladen werden, daher auf Erfolgt überschreiben.
        /// </summary>
        /// <param name="pFlight">Der zu prüfende Flug</param>
        /// <returns>Ist der Flug für die Veranstaltung geflogen worden</returns>
        protected override bool IsFlightAttended(FlightFlownByMe pFlight)
        {
            // Example: a competition flight with UploadFlag No is not attended here, though the
            // base rule would count it; a non-competition flight never counts.
            bool lIsFlightAttended = pFlight.IsCompetition &&
                (pFlight.UploadFlag == FlightFlownByMe.Uploaded.Yes);

            return lIsFlightAttended;
        }

        /// <summary>
        /// Parses the XML text and lets FlightEventParser build the event; malformed XML makes
        /// XDocument.Parse throw.
        /// </summary>
        public static FlightEventOnline Parse(string pXmlString)
        {
            XDocument lXDoc = XDocument.Parse(pXmlString);

            FlightEventParser lParser = new FlightEventParser();
            FlightEventOnline lEvent = lParser.CreateOnlineEventFromXDocument(lXDoc);

            return lEvent;
        }

        public static FlightEventOnline Load(string pXmlFileName)
        {
            XDocument lXDoc = XDocument.Load(pXmlFileName);

            FlightEventParser lParser = new FlightEventParser();
            FlightEventOnline lEvent = lParser.CreateOnlineEventFromXDocument(lXDoc);

            return lEvent;
        }
        
        // ---------------------------------------------------------------------
        #region Properties

        #region Locale time
        // record time is the time at the location of online event
        public override DateTime DateTimeLocal { 
            get
            {
                // Example: with TimeDiffClientServer at +2 hours, an event at 10:00 machine-local
                // time is shown as 12:00.
                return base.DateTimeLocal.Add(TimeDiffClientServer);
            }
        }

        /// <summary>
        /// Static, so one offset applies to all online events in the process until it is set again;
        /// zero means no shift.
        /// </summary>
        private static TimeSpan timeDiffClientServer = TimeSpan.Zero;
        public static TimeSpan TimeDiffClientServer {
            get
            {
                return timeDiffClientServer;
            }
            set
            {
                timeDiffClientServer = value;
            }
        }
        
        #endregion
        
        /// <summary>
        /// Eine Online-Event ist der Inverse zu Offline
        /// </summary>
        public override bool IsOffline { get { return false; } }

        /// <summary>
        /// Die besten Flüge aus dem Online-Event sind endgültig summiert
        /// </summary>
        public override bool AreBestFlightsFinal {
            get
            {
                return this.areBestFlightsFinal;
            }
            set
            {
                // The notification is raised only on a real change, but the cut-off update below
                // runs on every assignment.
                if (this.areBestFlightsFinal != value)
                {
                    this.areBestFlightsFinal = value;
                    OnPropertyChanged("AreBestFlightsFinal");
                }

                // Datum und Zeit ist nur für die Wertungsflüge gedacht.
                if (this.AreBestFlightsFinal)
                {
                    this.BestFlightsCutOffDateTime = null;
                }
                else
                {
                    // Setting false stamps the current time, so assigning false again refreshes
                    // the timestamp and raises BestFlightsCutOffDateTime whenever the clock has
                    // moved; setting true clears it.
                    this.BestFlightsCutOffDateTime = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Datum und Uhrzeit, wann die besten Flüge generiert worden sind.
        /// </summary>
        public override DateTime? BestFlightsCutOffDateTime {
            get
            {
                return this.bestFlightsCutOffDateTime;
            }
            protected set
            {
                DateTime? lCutOfProp = this.bestFlightsCutOffDateTime;
                DateTime? lNewValue = value;

                // Skip when both are null or both hold the same value, so the change notification
                // fires only for an actual change.
                if ((lCutOfProp == null && lNewValue == null) ||
                    (lCutOfProp != null && lNewValue != null && lCutOfProp.Value == lNewValue.Value))
                {
                    return;
                }

                this.bestFlightsCutOffDateTime = value;
                OnPropertyChanged("BestFlightsCutOffDateTime");
            }
        }

        #endregion

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("areBestFlightsFinal", this.areBestFlightsFinal);
            info.AddValue("bestFlightsCutOffDateTime", this.bestFlightsCutOffDateTime);
        }

        protected FlightEventOnline(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Read without a fallback, so a stream lacking this entry makes deserialization throw.
            this.areBestFlightsFinal = info.GetBoolean("areBestFlightsFinal");
            
            // A missing cut-off entry is tolerated and leaves the time null.
            try { this.bestFlightsCutOffDateTime = (DateTime?)info.GetValue("bestFlightsCutOffDateTime", typeof(DateTime?)); }
            catch (Exception){ this.bestFlightsCutOffDateTime = null; }
        }
    }
}
