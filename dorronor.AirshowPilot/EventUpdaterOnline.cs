using System;
using System.Linq;

using dorronor.AirshowPilotDataLib;

namespace dorronor.AirshowPilot
{
	internal class EventUpdaterOnline
	{

		public void CloseEvents()
		{
			// get open events
			var openEvents 
				= (from FlightEventOnOffline evnt in AppData.EventList
				   where evnt.IsOnline
					  && evnt.IsOpen
				   select evnt)
				  .OfType<FlightEventOnline>()
				  .ToArray();

			// any open events are there?
			if (openEvents.Length == 0) {
				return;
			}

			// The status array is read positionally against openEvents, so an empty or mismatched
			// result is ignored and no event is closed.
			var status = AppData.WebDbAccess.CheckEventsOpen(openEvents);
			if ((status.Length == 0)
			  || (status.Length != openEvents.Length)) {
				return;
			}

			// A false status marks the event at the same index as closed.
			var closedEvents = (from i in Enumerable.Range(0, openEvents.Length)
					    where !status[i]
					    select openEvents[i])
					   .ToArray();

			foreach (var evnt in closedEvents) {
				evnt.IsClosedSet = true;
			}
		}

		/// <summary>
		/// Downloads rankings only for attended closed online events whose best flights are not
		/// final yet, so events are skipped once final.
		/// </summary>
		public void UpdateRankings()
		{
			// get closed online events with "attend" flag set
			// whose best flights are not final yet
			var closedEvents
				= (from FlightEventOnOffline evnt in AppData.EventList
				   where evnt.IsOnline
					  && evnt.IsClosed
					  && evnt.Attended
					  && (!evnt.AreBestFlightsFinal)
				   select evnt)
				  .OfType<FlightEventOnline>()
				  .ToArray();

			// any closed events are there?
			if (closedEvents.Count() == 0) {
				return;
			}

			foreach (var evnt in closedEvents) {
				AppData.WebDbAccess.DownloadEventRankings(evnt, AppData.AppOptions.UserId);
			}
		}
	}
}
