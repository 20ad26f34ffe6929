/*
 * Write-only setter that assigns the inherited Rank only when the new value differs from it, and
 * then raises a Rank change notification.
 */
namespace dorronor.AirshowPilotDataLib
{
    using System.Collections.Generic;

    public partial class FlightFlownBest
    {
        public int RankSet
        {
            set
            {
                int? rank = base.Rank;
                // A null current rank always counts as different, so the first assignment always
                // stores and notifies.
                if (!rank.HasValue || (rank.GetValueOrDefault() != value))
                {
                    base.Rank = value;
                    base.OnPropertyChanged("Rank");
                }
            }
        }
    }
}
