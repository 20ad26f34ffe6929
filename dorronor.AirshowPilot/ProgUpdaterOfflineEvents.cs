/*
 * Adds offline flight events for the coming weeks to AppData.EventList, taken from an embedded
 * master XML document that lists events by calendar week. GenerateEventsFromMaster validates the
 * master against an embedded schema. It asks GetTargetEventDates for one date per upcoming week,
 * keyed by week number, and keeps only the master events for those weeks. A kept event is skipped
 * when a recent offline event already has the same week, year and airport ICAO; otherwise
 * CreateNewEvent builds it with random installed flight programs and population files.
 */
using static dorronor.Aerobatics.AeroFigures;
using dorronor.AirshowPilot.Properties;
using dorronor.AirshowPilotDataLib;
using sz.UI;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using static System.Xml.Schema.Extensions;
using System.Xml.Schema;
using System.Reflection;
using sz.Utils;
using System.Windows.Forms;

namespace dorronor.AirshowPilot
{
    class ProgUpdaterOfflineEvents : ProgUpdaterBase
    {
        private CultureInfo cultureInfo;
        private Calendar calendar;
        protected override string XmlSchemaName { get { return "ProgUpdate.EventsMaster.xsd"; } }
        private string EventsMasterDemoName { get { return "ProgUpdate.EventsMasterDemo.xml"; } }
        /// <summary>
        /// Created on first use and reused, so week numbers here and in GetTargetEventDates all
        /// follow the de-DE culture's week rule and first day of week.
        /// </summary>
        private CultureInfo CultureInfo
        {
            get { if (cultureInfo == null) { cultureInfo = new CultureInfo("de-DE"); } return cultureInfo; }
        }
        private Calendar Calendar
        {
            get { if (calendar == null) { calendar = CultureInfo.Calendar; } return calendar; }
        }
        /// <summary>
        /// Shared with AppData, so the file choices below draw from the application's single random
        /// sequence.
        /// </summary>
        public Random Random { get { return AppData.Random; } }

        public void GenerateEventsFromMaster(DateTime pNow, DayOfWeek pDayOfWeekForEvent, TimeSpan pTimeOfDayForEvent, int pNrWeeksForEvents)
        {
            // Zero or negative week counts produce no target dates, so the method stops before
            // loading any resources.
            if (pNrWeeksForEvents <= 0) { return; }

            XmlSchemaSet xmlSchSet = new XmlSchemaSet();
            XmlSchema xmlSch = XmlUtils.GetXmlSchema(GetType(), XmlSchemaName, myValidationEventHandler);
            xmlSchSet.Add(xmlSch);
            XDocument xDoc = null;
            Assembly assembly = Assembly.GetAssembly(GetType());
            // The resource name is resolved relative to this type's namespace.
            var stream = assembly.GetManifestResourceStream(GetType(), EventsMasterDemoName);
            using var streamReader = new StreamReader(stream);
            xDoc = XDocument.Load(streamReader);
            // Validation errors are routed to the handler instead of stopping the load here.
            xDoc.Validate(xmlSchSet, myValidationEventHandler);

            DateTime now = pNow.Date;
            Dictionary<int, DateTime> targetEventDates = GetTargetEventDates(now, pDayOfWeekForEvent, pTimeOfDayForEvent, pNrWeeksForEvents);

            // Reads the Event children of the root element. ToDictionary throws if one event
            // repeats a language attribute among its descriptions or airport names.
            EventProto[] evProtos = (from e in xDoc.Elements().Elements("Event")
                                     let xWeekOfYear = (int)e.Element("WeekOfYear")
                                     let xDescriptions = e.Elements("Description").ToDictionary(dd => (string)dd.Attribute("language"), dd => (string)dd)
                                     let xAirportNames = e.Elements("Airport").ToDictionary(nn => (string)nn.Attribute("language"), nn => (string)nn)
                                     let xRefPoint = e.Element("Reference_Runway")
                                     let xIcao = (string)xRefPoint.Element("airportIcao")
                                     let xRunwayId = (string)xRefPoint.Element("runwayId")
                                     let xLatitude = (double)xRefPoint.Element("latitude")
                                     let xLongitude = (double)xRefPoint.Element("longitude")
                                     let xHeading = (double)xRefPoint.Element("heading")
                                     let xAltitudeFt = (int)xRefPoint.Element("altitudeFt")
                                     where targetEventDates.Keys.Contains(xWeekOfYear)
                                     select new EventProto(
                                         xWeekOfYear,
                                         xDescriptions,
                                         xAirportNames,
                                         new SzRefPointRunway(xLatitude, xLongitude, xAltitudeFt, xHeading, xIcao, xRunwayId)
                                         )
                                    ).ToArray();

            if (!evProtos.Any()) { return; }
            // Only offline events dated from one week before today onward count as already
            // existing, so older events never block a new one.
            DateTime actualDateLimit = Calendar.AddWeeks(now, -1);
            var actualEvents = AppData.EventList.Where(e => e.DateTimeOrig.Date >= actualDateLimit && e.IsOffline).ToArray();

            foreach (EventProto evProto in evProtos)
            {
                FlightEventOnOffline evFound = actualEvents.FirstOrDefault(evExist => 
                                                                        {
                                                                            int w = Calendar.GetWeekOfYear(evExist.DateTimeOrig,CultureInfo.DateTimeFormat.CalendarWeekRule,CultureInfo.DateTimeFormat.FirstDayOfWeek);
                                                                            // An existing event matches when its week number,
                                                                            // the target date's year and the airport ICAO all
                                                                            // agree. Example: week 23 at the same ICAO in the
                                                                            // target year matches, but the same week in another
                                                                            // year does not.
                                                                            return (evProto.WeekOfYear == w) && (targetEventDates[evProto.WeekOfYear].Year == evExist.DateTimeOrig.Year) && (evProto.RefPoint.Icao == evExist.LocICAO);
                                                                        }
                                                                    );
                if (evFound == null)
                {
                    FlightEventOffline evNew = CreateNewEvent(evProto, targetEventDates[evProto.WeekOfYear]);
                    AppData.EventList.Add(evNew);
                }
            }
        }
        /// <summary>
        /// Parsed master entry for one week; WeekOfYear is also the key used to look up its target
        /// date.
        /// </summary>
        private class EventProto
        {
            public readonly int WeekOfYear;
            public readonly Dictionary<string, string> Descriptions;
            public readonly Dictionary<string, string> AirportNames;
            public readonly SzRefPointRunway RefPoint;
            public EventProto(int pWeekOfYear, Dictionary<string, string> pDescriptions, Dictionary<string, string> pAirportNames, SzRefPointRunway pRefPoint)
            {
                WeekOfYear = pWeekOfYear;
                Descriptions = pDescriptions;
                AirportNames = pAirportNames;
                RefPoint = pRefPoint;

            }
        }
        private FlightEventOffline CreateNewEvent(EventProto pEventProto, DateTime pDateTime)
        {
            // Each new event gets its own random flight programs and population file.
            return new FlightEventOffline(pDateTime, pEventProto.AirportNames, pEventProto.RefPoint, pEventProto.Descriptions, GetFlightProgInfos(), GetPopulationInfos(pEventProto.RefPoint.Icao));
        }

        /// <summary>
        /// Categories without a directory or without a file ending in 001.xml are skipped, so the
        /// result can be shorter than the Category enum or empty.
        /// </summary>
        private FlightProgramInfoEvent[] GetFlightProgInfos()
        {
            Array catValues = Enum.GetValues(typeof(Category));
            List<FlightProgramInfoEvent> fpis = new List<FlightProgramInfoEvent>(catValues.Length);
            foreach (Category category in catValues)
            {
                string fpDir = Path.Combine(FileMgrData.InstalledEventsFlightProgramDirectory, category.ToString());
                if (Directory.Exists(fpDir))
                {
                    string[] fpFiles = Directory.GetFiles(fpDir, "*001.xml");
                    if (fpFiles.Length != 0)
                    {
                        // Picks one matching file at random; only the file name is stored.
                        string fpFile = fpFiles[Random.Next(fpFiles.Length)];

                        fpis.Add(new FlightProgramInfoEventOffline(category, Path.GetFileName(fpFile), FlightProgramInfoEvent.SourceType.installed));
                    }
                }
            }
            return fpis.ToArray();
        }

        /// <summary>
        /// Returns null, not an empty array, when the population directory is missing or holds no
        /// XML file whose name starts with the ICAO code.
        /// </summary>
        private PopulationInfo[] GetPopulationInfos(string pIcao)
        {
            PopulationInfo[] pis = null;
            string popDir = FileMgrData.InstalledPopulationDirectory;
            if (!Directory.Exists(popDir))
            {
                return pis;
            }
            string[] popFiles = Directory.GetFiles(popDir, pIcao + "*.xml");
            if (popFiles.Length == 0)
            {
                return pis;
            }
            string popFile = popFiles[Random.Next(popFiles.Length)];
            pis = new PopulationInfo[] { new PopulationInfo(Path.GetFileName(popFile), PopulationInfo.SourceType.installed) };
            return pis;
        }

        private Dictionary<int, DateTime> GetTargetEventDates(DateTime pNow, DayOfWeek pDayOfWeekForEvent, TimeSpan pTimeOfDayForEvent, int pNrWeeksForEvents)
        {
            // Steps forward day by day, zero to six times, to the first wanted weekday on or after
            // today. Example: today Wednesday and Saturday wanted gives today plus three days.
            DateTime nextEventDay = pNow.Date;
            while (Calendar.GetDayOfWeek(nextEventDay) != pDayOfWeekForEvent)
            {
                nextEventDay = Calendar.AddDays(nextEventDay, 1);
            }
            Dictionary<int, DateTime> targetEventDates = new Dictionary<int, DateTime>();
            for (int weekOffset = 0; weekOffset < pNrWeeksForEvents; weekOffset++)
            {
                // Each further week adds seven days; with three weeks from that Saturday the dates
                // are it, plus 7 and plus 14, each at the given time of day.
                DateTime plusWeeks = Calendar.AddWeeks(nextEventDay, weekOffset);
                DateTime time = plusWeeks.Add(pTimeOfDayForEvent);
                // The date is marked as local time without converting its value.
                DateTime timeLocal = DateTime.SpecifyKind(time, DateTimeKind.Local);
                int weekOfYear = Calendar.GetWeekOfYear(plusWeeks, CultureInfo.DateTimeFormat.CalendarWeekRule, CultureInfo.DateTimeFormat.FirstDayOfWeek);
                // The key is the week number alone, so Add throws if a week number repeats, for
                // example when the count spans more than a year.
                targetEventDates.Add(weekOfYear, timeLocal);
            }

            return targetEventDates;
        }
    }
}
