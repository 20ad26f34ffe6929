using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Xml.Linq;
using System.IO;

using sz.UI;
using static dorronor.Aerobatics.AeroFigures;

namespace dorronor.AirshowPilotDataLib
{
    /// <summary>
    /// Basisklasse für eine airshow-Studio-Veranstaltung, entweder Online oder
    /// Offline
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("ICAO = {LocICAO}, Date = {DateTimeOrig}")]
    public abstract class FlightEventOnOffline : FlightEventBase
    {
        /// <summary>
        /// Anzahl der Flüge, die man pro Kategorie in einem Wettbewerb machen
        /// muss.
        /// </summary>
        public const int MaxNrCompetionsFlightsPerCategory = 3;
        // ---------------------------------------------------------------------

        public enum EventStatus { Open, Attended, Complete, Finished };

        /// <summary>
        /// Derived from IsOffline through OnOfflineFlag; it is not stored.
        /// </summary>
        public enum OnOffline { Offline, Online };

        // ---------------------------------------------------------------------

        private DateTime date;
        /// <summary>
        /// Mehrsprachige Ortsnamen mit Flugplatz
        /// </summary>
        private Dictionary<string, string> locsAirport;
        private FlightProgramInfoEvent[] flightPrograms;
        private PopulationInfo[] populations;

        private bool isClosed;
        private bool isRankingNew;

        private string authorName;

        private BindingList<FlightFlownBest> bestFlightsBind;
        private List<FlightFlownBest> bestFlightsInner;

        // ---------------------------------------------------------------------

        protected FlightEventOnOffline(DateTime pDateTime, 
            Dictionary<string, string> pLocsAirport,
            SzRefPointRunway pRefPoint, 
            Dictionary<string, string> pDescriptions,
            FlightProgramInfoEvent[] pFlightPrograms, 
            PopulationInfo[] pPopulations,
            string pAuthorName)
            : base(pDescriptions, pRefPoint)
        {
            // An empty dictionary is rejected just like null, so LocAirport always has at least
            // one entry to localize.
            if (pLocsAirport == null || pLocsAirport.Count == 0)
            {
                throw new ArgumentNullException("pLocsAirport");
            }

            if (pRefPoint == null)
            {
                throw new ArgumentNullException("pRefPoint");
            }

            // At least one program is required; IsComplete multiplies its length by the flights
            // needed per category.
            if (pFlightPrograms == null || pFlightPrograms.Length == 0)
            {
                throw new ArgumentNullException("pFlightPrograms");
            }

            // Unspecified kind is refused because DateTimeLocal calls ToLocalTime, which would
            // treat such a value as UTC.
            if (pDateTime.Kind == DateTimeKind.Unspecified)
            {
                throw new System.ArgumentException(
                    "DateTimeKind is neither local nor UTC", "pDateTime");
            }

            this.date = pDateTime;
            this.locsAirport = pLocsAirport;
            this.flightPrograms = pFlightPrograms;
            this.populations = pPopulations;

            // Stored as empty rather than null so AuthorName never returns null.
            this.authorName = pAuthorName == null ? string.Empty : pAuthorName;

            // The binding list in BestFlights wraps this list, so it must exist before BestFlights
            // is first read.
            this.bestFlightsInner = new List<FlightFlownBest>();
            this.isClosed = false;
            this.isRankingNew = false;
        }

        // ---------------------------------------------------------------------

        /// <summary>
        /// Prüft ob die Kategorie mit den vorhandenen Flügen vollständig ist.
        /// Wettbewerbs-Flug und { 3 Flüge für pCategory }
        /// </summary>
        /// <param name="pCategory">Kategorie die zu prüfen ist</param>
        /// <returns>True wenn vollständig</returns>
        public bool AreCompetitionFlightsCompleteForCat(Category pCategory)
        {
            // Counts only competition flights of the given category; a count of three or more
            // means complete.
            int lNrF = this.MyFlights.Count(
                f => f.IsCompetition && f.FigureCategory == pCategory);

            return lNrF >= MaxNrCompetionsFlightsPerCategory;
        }

        /// <summary>
        /// Snapshots the derived values before adding so that change events fire only for values
        /// that actually moved.
        /// </summary>
        public override void AddFlight(FlightFlownByMe pRecordedFlight)
        {
            EventStatus lStatus = this.Status;
            bool lAttended = this.Attended;
            int? lPts = this.BestPointsAttended;

            base.AddFlight(pRecordedFlight);

            #region Alle notwendigen Propterty-Change-Ereignisse anfeuern
            if (lStatus != this.Status)
            {
                OnPropertyChanged("Status");
            }

            if (lAttended != this.Attended)
            {
                OnPropertyChanged("Attended");
            }

            if (lPts != this.BestPointsAttended)
            {
                OnPropertyChanged("BestPointsAttended");
            }
            #endregion
        }

        /// <summary>
        /// Rang in einem Wertungsflug für einen der angeflogenen Flüge mit dem
        /// namen pFlightLogName eintragen.
        /// </summary>
        /// <param name="pFlightLogName">Flightname des geflogenen Flugs</param>
        /// <param name="pRank">Erreichte Rang</param>
        public void SetFlightRank(string pFlightLogName, int pRank)
        {
            // With duplicate log names only the first match gets the rank; an unknown name is
            // ignored silently.
            FlightFlownByMe lFlight = this.MyFlights.Where(
                myFlt => myFlt.FlightLogName == pFlightLogName).FirstOrDefault();

            if (lFlight == null) { return; }

            this.SetFlightRank(lFlight, pRank);
        }

        /// <summary>
        /// Rang in einem Wertungsflug für einen der angeflogenen Flüge eintragen.
        /// </summary>
        /// <param name="pFlight">Beliebiger Flug aus version.MyFlights</param>
        /// <param name="pRank">Der Rang, den man bei pFlight erreicht hat</param>
        public void SetFlightRank(FlightFlownByMe pFlight, int? pRank)
        {
            // Rank changes can change BestRank and therefore BestPointsAttended, so both are
            // compared before and after.
            int? lBestRank = this.BestRank;
            int? lBestPoints = this.BestPointsAttended;

            pFlight.Rank = pRank;
            if (lBestRank != this.BestRank)
            {
                OnPropertyChanged("BestRank");
            }

            if (lBestPoints != this.BestPointsAttended)
            {
                OnPropertyChanged("BestPointsAttended");
            }
        }

        /// <summary>
        /// Zählt der jeweilige Flug dazu.
        /// </summary>
        /// <param name="pFlight">Der zu prüfende Flug</param>
        /// <returns>Ist der Flug für die Veranstaltung geflogen worden</returns>
        protected virtual bool IsFlightAttended(FlightFlownByMe pFlight)
        { 
            // Default rule: any competition flight counts; the online event also requires the
            // upload.
            return pFlight.IsCompetition;
        }

        /// <summary>
        /// XML-Datei erstellen, die im Filesystem liegt.
        /// </summary>
        /// <param name="pFileName">Dateiname der XML-Datei</param>
        public void SaveXmlFile(string pFileName)
        {
            FlightEventParser lParser = new FlightEventParser();
            XDocument lXDoc = lParser.CreateXDocumentFromEvent(this);

            lXDoc.Save(pFileName);
        }
        
        /// <summary>
        /// Same XML as SaveXmlFile, returned as a string instead of written to disk.
        /// </summary>
        public string GetXmlString()
        {
            FlightEventParser lParser = new FlightEventParser();
            XDocument lXDoc = lParser.CreateXDocumentFromEvent(this);

            StringBuilder lStrBuilder = new StringBuilder();
            TextWriter lTxtWriter = new StringWriter(lStrBuilder);
            // Saving to a StringWriter writes the declaration as UTF-16, the writer's encoding.
            lXDoc.Save(lTxtWriter);

            return lStrBuilder.ToString();
        }

        // ---------------------------------------------------------------------
        #region Properties

        /// <summary>
        /// Lokaler Datum/Zeit (Standardkultur) des Anlass, wie sie von
        /// AirshowMaster ist.
        /// </summary>
        public DateTime DateTimeOrig { get { return this.date; } }
        
        /// <summary>
        /// Lokale Datum/Zeit (Standardkultur) des Anlass.
        /// </summary>
        public virtual DateTime DateTimeLocal { get { return this.date.ToLocalTime(); } }

        /// <summary>
        /// Ort (nur ICAO extrahiert, nicht PLZ) des Anlass.
        /// </summary>
        public string LocICAO { get { return this.RefPoint.Icao; } }

        /// <summary>
        /// Dateiname des Anlasses so wie im Dateisystem verwendet
        /// </summary>
        public string FileName { get { return GetFileName(this.DateTimeOrig.Date, this.LocICAO); } }


        /// <summary>
        /// Dateiname des Anlass für pDate und pIcao
        /// </summary>
        /// <param name="pDate">Datum des Anlasses im ortsbezug</param>
        /// <param name="pIcao">ICAO für den Ort</param>
        /// <returns>Dateiname des Anlass</returns>
        public static string GetFileName(DateTime pDate, string pIcao)
        {
            // Example: 2020-06-01 and "LSZH" give "2020-06-01_LSZH", and ChangeExtension turns it
            // into "2020-06-01_LSZH.xml".
            string lName = string.Format(
                "{0}_{1}", pDate.ToString("yyyy-MM-dd"), pIcao);

            return Path.ChangeExtension(lName, ".xml");
        }
 
        /// <summary>
        /// Mehrsprachige Ortsnamen mit Flugplatz
        /// </summary>
        public Dictionary<string, string> LocsAirport { get { return this.locsAirport; } }

        /// <summary>
        /// Name des Ortes (Flugplatz) in der Sprache der aktuellen Kultur
        /// </summary>
        public string LocAirport { get { return GetLocalizedToken(this.locsAirport); } }

        public FlightProgramInfoEvent[] FlightPrograms { get { return this.flightPrograms; } }
        public PopulationInfo[] Populations { get { return this.populations; } }
            
        /// <summary>
        /// Null when the event has no populations, not an empty array.
        /// </summary>
        public override string[] PopulationFullFilenames {
            get 
            { 
                string[] lRes = null;
                if (this.populations != null)
                {
                    lRes = this.populations.Select(
                        p => p.PopulationFullFileName).ToArray();
                }

                return lRes;
            }
        }

        /// <summary>
        /// Created lazily on first read; it wraps bestFlightsInner, so additions through it land in
        /// the serialized list.
        /// </summary>
        public BindingList<FlightFlownBest> BestFlights {
            get
            {
                if (this.bestFlightsBind == null)
                {
                    this.bestFlightsBind = new BindingList<FlightFlownBest>(this.bestFlightsInner);
                }

                return this.bestFlightsBind;
            }
        }

        /// <summary>
        /// Ist das Event Offline
        /// </summary>
        public abstract bool IsOffline { get; }

        /// <summary>
        /// Ein Online-Event ist der Inverse zu Offline
        /// </summary>
        public bool IsOnline { get { return !this.IsOffline; } }

        /// <summary>
        /// Ist das Event Online oder Offline
        /// </summary>
        public OnOffline OnOfflineFlag {
            get
            {
                if (this.IsOnline) { return OnOffline.Online; }

                return OnOffline.Offline; 
            }
        }
        
        /// <summary>
        /// Jemand ist bereits eingetragen ODER ist Eintrag möglich, aber noch
        /// ausständig. Default: Als Wettbewerbsflug geflogen.
        /// </summary>
        public bool Attended {
            get 
            {
                // Uses the virtual IsFlightAttended, so the online event counts only uploaded
                // competition flights.
                bool lAttended = this.MyFlights.Any(
                    f => IsFlightAttended(f));

                return lAttended;
            }
        }

        public int? BestRank {
            get
            {
                // Min over nullable ranks ignores nulls and gives null when no flight has a rank
                // or there are no flights.
                int? lBestRank = this.MyFlights.Min(f => f.Rank);
                return lBestRank;
            }
        }

        public int? BestPointsAttended { 
            get
            {
                int? lBestPts = null;
                // Points are reported only while no rank exists; once a rank is set this returns
                // null.
                if (!this.BestRank.HasValue)
                {
                    // Max over an empty set of nullable values gives null, not an exception.
                    lBestPts = this.MyFlights.Where(f => IsFlightAttended(f)).Max(f => f.PointsGot);
                }

                return lBestPts;
            }
        }

        /// <summary>
        /// Event ist vorbei
        /// </summary>
        public override bool IsClosed { get { return this.isClosed; }  }

        /// <summary>
        /// Setzen ob dieses Event geschlossen ist
        /// </summary>
        public bool IsClosedSet
        {
            // Write-only; the getter is IsClosed. IsOpen and Status are raised too because they
            // derive from the closed flag.
            set
            {
                // Setting the same value raises no events.
                if (this.isClosed == value) { return; }

                this.isClosed = value;
                OnPropertyChanged("IsClosed");
                OnPropertyChanged("IsOpen");
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Wettbewerbsergebnisse sind bereits erschienen
        /// </summary>
        public bool IsRankingNew
        {
            get { return this.isRankingNew; }
            set
            {
                if (this.isRankingNew == value) { return; }

                this.isRankingNew = value;
                OnPropertyChanged("IsRankingNew");
                // NewStatus depends on this flag, so its change is announced as well.
                OnPropertyChanged("NewStatus");
            }
        }
        
        public override IsNewStatus NewStatus {
            get {
                IsNewStatus lIsNewStatus;

                // A new ranking takes precedence over the base class's new status.
                if (this.IsRankingNew)
                {
                    lIsNewStatus = IsNewStatus.IsRankingNew;
                }
                else
                {
                    lIsNewStatus = base.NewStatus;
                }

                return lIsNewStatus;
            }
        }

        /// <summary>
        /// Gibt den Status des Events zurück (für grafische Darstellung)
        /// </summary>
        public EventStatus Status {
            get
            {
                EventStatus lEvtStatus = EventStatus.Finished;

                // Closed wins over everything, even a fully flown event.
                if (this.IsClosed)
                {
                    // wenn Anlass vorüber ist, dann ist es uninteressant
                    lEvtStatus = EventStatus.Finished;
                }
                else if (this.Attended)
                {
                    if (this.IsComplete)
                    { 
                        // Anlass ist vollständig eingetragen
                        lEvtStatus = EventStatus.Complete;
                    }
                    else
                    {
                        // Anlass ist eingetragen, aber Flüge noch zu machen
                        lEvtStatus = EventStatus.Attended;
                    }
                }
                else
                {
                    // Anlass und Flüge sind eintragbar, aber noch nicht geschehen 
                    lEvtStatus = EventStatus.Open;
                }

                return lEvtStatus;
            }
        }

        /// <summary>
        /// Ist das Event geflogen und vollständig (aber noch nicht abgeschlossen)
        /// </summary>
        private bool IsComplete { 
            get 
            { 
                // Anzahl der geflogenen Flüge
                int lNrFlownFlights = this.MyFlights.Count(
                    flt => this.IsFlightAttended(flt));

                // Example: two programs need 2 * 3 = 6 attended flights before the event counts as
                // complete.
                return lNrFlownFlights >= this.FlightPrograms.Length * MaxNrCompetionsFlightsPerCategory; 
            } 
        }

        /// <summary>
        /// Die besten Flüge aus dem Event sind endgültig summiert
        /// </summary>
        public virtual bool AreBestFlightsFinal {
            get
            {
                // Base rule: best flights are final as soon as any exist; the online event stores
                // the flag instead.
                return this.BestFlights.Count > 0;
            }
            // Ignored here; only subclasses keep the value.
            set
            {
            }
        }

        /// <summary>
        /// Datum und Uhrzeit, wann die besten Flüge generiert worden sind.
        /// </summary>
        public virtual DateTime? BestFlightsCutOffDateTime { 
            get 
            {
                return null;
            }
            // Ignored here; the base class always reports no cut-off time.
            protected set
            {
            }
        }


        /// <summary>
        /// Veranstalter-Name
        /// </summary>
        public string AuthorName { get { return this.authorName; } }
        
        #endregion

        /// <summary>
        /// isRankingNew is not written; it is reset to false on deserialization.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("date", this.date); 
            info.AddValue("locsAirport", this.locsAirport);
            info.AddValue("flightPrograms", this.flightPrograms);
            info.AddValue("populations", this.populations);

            info.AddValue("isClosed", this.isClosed);

            info.AddValue("bestFlightsInner", this.bestFlightsInner);            
            info.AddValue("authorName", this.authorName); 
        }

        protected FlightEventOnOffline(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.date = info.GetDateTime("date");
            this.locsAirport = (Dictionary<string, string>)info.GetValue(
                "locsAirport", typeof(Dictionary<string, string>));
            this.flightPrograms = (FlightProgramInfoEvent[])info.GetValue(
                "flightPrograms", typeof(FlightProgramInfoEvent[]));
            this.populations = (PopulationInfo[])info.GetValue(
                "populations", typeof(PopulationInfo[]));

            this.isClosed = info.GetBoolean("isClosed");

            // Streams without this entry still load, with an empty best-flights list.
            try
            {
                this.bestFlightsInner = (List<FlightFlownBest>)info.GetValue(
                    "bestFlightsInner", typeof(List<FlightFlownBest>));
            }
            catch (Exception)
            {
                // Keine besten Flüge mit dabei
                this.bestFlightsInner = new List<FlightFlownBest>();
            }

            // Streams without an author name load with an empty name.
            try { this.authorName = info.GetString("authorName"); }
            catch (Exception) { this.authorName = string.Empty; }

            // The ranking-new flag is never restored from a stream.
            this.isRankingNew = false;
        }
    }
}
