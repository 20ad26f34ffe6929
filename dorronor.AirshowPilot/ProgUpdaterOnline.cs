/*
 * Brings online data up to date: new online events are fetched and appended to AppData.EventList,
 * and the XML of downloadable flight programs in open events is filled in. Population files that
 * open events need and that are not yet in the local download directory are fetched and written to
 * disk. Each step asks AppData.WebDbAccess only for what is missing or wanted, and returns early
 * when there is nothing to fetch.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using dorronor.AirshowPilotDataLib;

namespace dorronor.AirshowPilot {
    internal class ProgUpdaterOnline {
        public void DownloadEvents() {
            // The currently open online events are passed to the server so that only events not
            // already present are returned.
            FlightEventOnline[] evntsOnline = OpenOnlineEvents.ToArray();
            FlightEventOnline[] newEvOnlineArr = AppData.WebDbAccess.GetNewEvents(evntsOnline);
            foreach (FlightEventOnline e in newEvOnlineArr) {
                AppData.EventList.Add(e);
            }
        }
        public void DownloadFlightPrograms() {
            // Only programmes marked download are fetched; their XML is filled in later from
            // the download.
            FlightProgramInfoEventOnline[] onlineProgs = AppData.EventList.Where(evnt => evnt.IsOpen).SelectMany(evnt => evnt.FlightPrograms, (evnt, prog) => new { evnt, prog })
                .Where(c => c.prog.Source == FlightProgramInfoEvent.SourceType.download).Select(c => c.prog as FlightProgramInfoEventOnline).ToArray();
            if (onlineProgs.Length == 0)
                return;
            // Several programs can share one file, so each file name is requested only once.
            string[] progFilenameArr = onlineProgs.Select(prog => prog.FlightProgFilename).Distinct().ToArray();
            Dictionary<string, string> progXmlStrings = AppData.WebDbAccess.GetFlightProgramXmlStrings(progFilenameArr);
            string xmlString;
            foreach (FlightProgramInfoEventOnline prog in onlineProgs) {
                // Programs whose file name is absent from the result keep their current XML.
                if (progXmlStrings.TryGetValue(prog.FlightProgFilename, out xmlString))
                    prog.FlightProgXmlStringSet = xmlString;
            }
        }
        public void DownloadPopulations() {
            // suche alle Pops aus offenen Events
            string[] onlinePopulations = AppData.EventList.Where(evnt => evnt.IsOpen && evnt.Populations != null).SelectMany(evnt => evnt.Populations, (evnt, pop) => new { evnt, pop })
                    .Where(c => c.pop.Source == PopulationInfo.SourceType.download).Select(c => c.pop.PopulationFileName).Distinct().ToArray();
            if (onlinePopulations.Length == 0)
                return;
            // suche heruntergeladene raus
            string[] popFilesLocal = Directory.GetFiles(FileMgrData.DownloadPopulationDirectory, "*.xml").Select(f => Path.GetFileName(f)).ToArray();
            // Except also removes duplicates; names are compared exactly, so a local file counts
            // as present only when its name matches case-sensitively.
            string[] missingPopulations = onlinePopulations.Except(popFilesLocal).ToArray();
            if (missingPopulations.Length == 0)
                return;
            PopulationInfo[] popInfosDownload;
            string[] popXmlStringsDownload;
            AppData.WebDbAccess.GetPopulationXmlStrings(missingPopulations, out popInfosDownload, out popXmlStringsDownload);
            // The two output arrays are paired by index: each XML string is written to the full
            // file name of the population info at the same position.
            for (int i = 0; i < popInfosDownload.Length; ++i) {
                string popNameFull = popInfosDownload[i].PopulationFullFileName;
                string popXmlString = popXmlStringsDownload[i];
                File.WriteAllText(popNameFull, popXmlString);
            }
        }
        /// <summary>
        /// Evaluated again on each access, so it reflects the event list at that moment.
        /// </summary>
        IEnumerable<FlightEventOnline> OpenOnlineEvents {
            get {
                return AppData.EventList.Where(evnt => evnt.IsOnline && evnt.IsOpen).Cast<FlightEventOnline>();
            }
        }
    }
}
