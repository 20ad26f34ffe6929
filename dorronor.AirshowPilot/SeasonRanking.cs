using System;

using static dorronor.Aerobatics.AeroFigures;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// The ranking of one category in one season, as the web service sums it; kept in the user
    /// data (AppData.SeasonRankings) until a newer download replaces it.
    /// </summary>
    [Serializable]
    internal class SeasonRanking
    {
        private Category figureCategory;
        private int seasonId;
        private SeasonRank[] userRanks;
        private bool isFinal;
        private DateTime? cutOffDateTime;

        public SeasonRanking(Category pFigureCategory, int pSeasonId, SeasonRank[] pUserRanks, bool pIsFinal, DateTime? pCutOffDateTime)
        {
            figureCategory = pFigureCategory;
            seasonId = pSeasonId;
            userRanks = pUserRanks ?? new SeasonRank[0];
            isFinal = pIsFinal;
            cutOffDateTime = pCutOffDateTime;
        }

        public Category FigureCategory { get { return figureCategory; } }

        /// <summary>The season's year.</summary>
        public int SeasonId { get { return seasonId; } }

        /// <summary>The pilots by rank; an array, so that it serves as a grid's data source.</summary>
        public SeasonRank[] UserRanks { get { return userRanks; } }

        public bool IsFinal { get { return isFinal; } }

        /// <summary>Time of the last flight counted while the ranking is not final; null if unknown.</summary>
        public DateTime? CutOffDateTime { get { return cutOffDateTime; } }
    }
}
