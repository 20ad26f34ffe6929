using System.ComponentModel;

using dorronor.AirshowPilotDataLib;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// Ranking of an offline event: the best flights that the offline ranking update
    /// (EventUpdaterOffline) put into the event, in the base's Ranking layout; nothing to download.
    /// </summary>
    internal class CntlRankingEventOffline : CntlRankingEventBase
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public FlightEventOffline CurrEventOffline
        {
            // Null when the current event is not an offline event.
            get { return CurrEventOnOffline as FlightEventOffline; }
            set { CurrEventOnOffline = value; }
        }
    }
}
