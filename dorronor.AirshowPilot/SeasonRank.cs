/*
 * Holds one user's standing in a season: id, name, points, rank and whether the entry is the
 * current user. All values are set in the constructor and only read afterwards. The rank and the
 * own-user flag are also exposed as enums.
 */
using System;
using System.Diagnostics;

namespace dorronor.AirshowPilot
{
    [Serializable]
    [DebuggerDisplay("UserId = {UserId}, PointsInSeason = {PointsInSeason}, Rank = {RankSeason}, Name={UserName}")]
    internal class SeasonRank
    {
        private int userId;
        private string userName;
        private int points;
        private int rankSeason;
        private bool itsMe;

        public SeasonRank (int pUserId, string pUserName, int pPoints, int pRankSeason, bool pItsMe)
        {
            this.userId = pUserId;
            this.userName = pUserName;
            this.points = pPoints;
            this.rankSeason = pRankSeason;
            this.itsMe = pItsMe;
        }

        /// <summary>
        /// Names ranks 1 to 20; None stands for any rank outside that range.
        /// </summary>
        public enum Rank
        {
            None = 0,

            One,
            Two,
            Three,
            Four,
            Five,
            Six,
            Seven,
            Eight,
            Nine,
            Ten,
            Eleven,
            Twelve,
            Thirteen,
            Fourteen,
            Fifteen,
            Sixteen,
            Seventeen,
            Eighteen,
            Nineteen,
            Twenty
        }

        /// <summary>
        /// For example, 3 gives Three, while 0, 21 or -1 are not defined and give None.
        /// </summary>
        public static Rank GetRankAsEnum (int pRank)
        {
            Rank rankRetVal = Rank.None;

            if (Enum.IsDefined(typeof(Rank), pRank))
            {
                rankRetVal = (Rank)pRank;
            }

            return rankRetVal;
        }

        public int UserId
        {
            get { return this.userId; }
        }

        public string UserName
        {
            get { return this.userName; }
        }

        public int PointsInSeason
        {
            get { return this.points; }
        }

        public int RankSeason
        {
            get { return this.rankSeason; }
        }

        public Rank RankSeasonGot
        {
            // Ranks above twenty come out as None here, while RankSeason keeps the raw number.
            get { return SeasonRank.GetRankAsEnum(this.RankSeason); }
        }

        public bool ItsMe
        {
            get { return this.itsMe; }
        }

        /// <summary>
        /// Yes is 0, so the default value of this enum means the entry is the current user's.
        /// </summary>
        public enum IsMyRank
        {
            Yes = 0, No
        }

        public IsMyRank IsMyRankFlag
        {
            get
            {
                return this.ItsMe ? IsMyRank.Yes : IsMyRank.No;
            }
        }
    }
}
