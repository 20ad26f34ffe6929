using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Linq;

using sz.UI;

namespace dorronor.AirshowPilotDataLib
{
    /// <summary>
    /// Offline event: installed or private, flown without the web service.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("ICAO = {LocICAO}, Date = {DateTimeOrig}")]
    public class FlightEventOffline : FlightEventOnOffline
    {
        public FlightEventOffline(DateTime pDateTime,
            Dictionary<string, string> pLocsAirport,
            SzRefPointRunway pRefPoint,
            Dictionary<string, string> pDescriptions,
            FlightProgramInfoEvent[] pFlightPrograms,
            PopulationInfo[] pPopulations,
            string pAuthorName)
            : base(pDateTime, pLocsAirport, pRefPoint, pDescriptions, pFlightPrograms, pPopulations, pAuthorName)
        {
        }

        /// <summary>
        /// Same as the full constructor with an empty author name.
        /// </summary>
        public FlightEventOffline(DateTime pDateTime,
            Dictionary<string, string> pLocsAirport,
            SzRefPointRunway pRefPoint,
            Dictionary<string, string> pDescriptions,
            FlightProgramInfoEvent[] pFlightPrograms,
            PopulationInfo[] pPopulations)
            : this(pDateTime, pLocsAirport, pRefPoint, pDescriptions, pFlightPrograms, pPopulations, string.Empty)
        {
        }

        /// <summary>
        /// Reads an offline event file (validated); its day plus pTimeOfDay gives the local event time.
        /// </summary>
        public static FlightEventOffline Load(string pXmlFileName, TimeSpan pTimeOfDay)
        {
            XDocument lXDoc = XDocument.Load(pXmlFileName);

            FlightEventParser lParser = new FlightEventParser();
            return lParser.CreateOfflineEventFromXDocument(lXDoc, pTimeOfDay);
        }

        public override bool IsOffline { get { return true; } }

        protected FlightEventOffline(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
