/*
 * Imports event XML files from the user's events directory into AppData.EventList. Each file is
 * loaded as an offline event and added only if it is dated today or later, does not duplicate an
 * offline event already in the list, and has every flight program and population file it refers
 * to. Every rejected or failing file is reported through ErrorOccurred as a file name and a
 * message, and the import then goes on with the next file.
 */
using System;
using System.Linq;
using sz.UI;
using dorronor.AirshowPilotDataLib;
using sz.Utils;
using System.IO;

namespace dorronor.AirshowPilot
{
    class ProgUpdaterPrivateEvents
    {

        #region Public
        /// <summary>
        /// Imports all FlightEvents that have been copied manually into  <see cref="FileMgrData.MyEventsDirectory"/>
        /// to <see cref="AppData.EventList"/>.
        /// </summary>
        /// <param name="pNow">Current date/time</param>
        public void ImportEvents(DateTime pNow, TimeSpan pTimeOfDayForEvent)
        {
            string[] files = Directory.GetFiles(FileMgrData.MyEventsDirectory, "*.xml");
            if (files.Length == 0) return;
            // Each file gets its own try block, so one exception from Load or from the checks
            // reports that file and does not stop the rest.
            foreach (string fileName in files)
            {
                try
                {
                    ImportEvent(fileName, pNow, pTimeOfDayForEvent);
                }
                catch (Exception ex)
                {
                    OnErrorOccurred(fileName, ex);
                }
            }
        }
        #endregion

        #region Private
        private void ImportEvent(string pFullFileName, DateTime pNow, TimeSpan pTimeOfDayForEvent)
        {
            // The time of day passed in is handed to Load along with the file.
            FlightEventOffline newEvent = FlightEventOffline.Load(pFullFileName, pTimeOfDayForEvent);
            // ignore all past
            if (newEvent.DateTimeOrig.Date < pNow.Date) return;
            // ignore already existing
            bool exists = AppData.EventList.Any(evnt => evnt.IsOffline && evnt.DateTimeOrig.Date == newEvent.DateTimeOrig.Date && (evnt.LocICAO == newEvent.LocICAO));
            if (exists) return;
            // check programs
            FlightProgramInfoEvent fpNotFound = newEvent.FlightPrograms.FirstOrDefault(prog => String.IsNullOrEmpty(prog.FlightProgXmlString));
            if (fpNotFound != null)
            {
                string errMsg = MsgMgr.getMsg("021FlightProgNotFound", fpNotFound.FlightProgFilename);
                OnErrorOccurred(pFullFileName, errMsg);
                return;
            }
            // A program counts as invalid when it yields no figure titles.
            FlightProgramInfoEvent fpInvalid = newEvent.FlightPrograms.FirstOrDefault(prog => prog.AllFigureTitles.Length == 0);
            if (fpInvalid != null)
            {
                string errMsg = MsgMgr.getMsg("021FlightProgInvalid", fpInvalid.FlightProgFilename);
                OnErrorOccurred(pFullFileName, errMsg);
                return;
            }
            
            // check populations
            if (newEvent.Populations != null)
            {
                PopulationInfo pop = newEvent.Populations.FirstOrDefault(p => !File.Exists(p.PopulationFullFileName));
                if (pop != null)
                {
                    string errMsg = MsgMgr.getMsg("021PopulationNotFound", pop.PopulationFileName);
                    OnErrorOccurred(pFullFileName, errMsg);
                    return;
                }
            }
            AppData.EventList.Add(newEvent);
        }
        #endregion

        #region event ErrorOccurred
        public event EventHandler<EventArgsStringArray> ErrorOccurred;
        /// <summary>
        /// Failures are passed on only through this event; with no subscribers, the error is
        /// dropped without notice.
        /// </summary>
        protected virtual void OnErrorOccurred(string pFileName,  Exception ex)
        {
            if (ErrorOccurred != null)
            {
                ErrorOccurred(this, new EventArgsStringArray(pFileName, ex.Message));
            }
        }
        protected virtual void OnErrorOccurred(string pFileName, string pMsg)
        {
            if (ErrorOccurred != null)
            {
                ErrorOccurred(this, new EventArgsStringArray(pFileName, pMsg));
            }
        }
        #endregion
    }
}
