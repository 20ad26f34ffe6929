using System;
using System.Collections.Generic;
using System.Linq;
using sz.SimObjects;

namespace dorronor.AirshowPilotEvalLib
{
    /*
     * Holds the overall and single figure results of a performance analysis
     */
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Disqual={DisqualReason}, PointsGot={TotalPointsGot} PointsMax={TotalPointsMax} Pct={TotalPctGot}")]
    public class FlightAnalyseResult
    {
        /// <summary>
        /// None is 0, so a fresh or default-initialised result counts as not disqualified.
        /// </summary>
        public enum DisqualificationReason { None = 0, Slew, SimRate }

        private DisqualificationReason disqualReason;
        private TimeSpan disqualTimeStamp;

        private List<FlightAnalyseFigureResult> figureResults;

        public FlightAnalyseResult()
        {
            disqualReason = DisqualificationReason.None;
        }

        /// <summary>
        /// Overwrites any earlier reason and time stamp; only the last call is kept.
        /// </summary>
        public void Disqualify(DisqualificationReason pReason, TimeSpan pTimeStamp)
        {
            disqualReason = pReason;
            disqualTimeStamp = pTimeStamp;
        }

        public bool Disqualified { get { return DisqualReason != DisqualificationReason.None; } }

        public DisqualificationReason DisqualReason
        {
            get { return disqualReason; }
        }

        public TimeSpan DisqualTimeStamp
        {
            get { return disqualTimeStamp; }
        }

        public List<FlightAnalyseFigureResult> FigureResults
        {
            get { 
                // Created lazily so the list is never null, also after deserialisation left the
                // field unset.
                if (figureResults == null) figureResults = new List<FlightAnalyseFigureResult>();
                return figureResults;
            }
        }

        public int TotalPointsMax
        {
            get
            {
                // Summed on every read; an empty list gives 0.
                int sum = FigureResults.Sum(figureRes => figureRes.PointsMax);
                return sum;
            }
        }

        public int TotalPointsGot
        {
            get
            {
                int sum = FigureResults.Sum(figureRes => figureRes.PointsGot);
                return sum;
            }
        }

        public decimal TotalPctGot
        {
            get
            {
                // Ratio of got to max, not a percentage: 45 of 60 gives 0.75. A max of 0 or less
                // returns 0 instead of dividing by zero.
                decimal pct = TotalPointsMax <= 0 ? (decimal)0.00 : (decimal)TotalPointsGot / TotalPointsMax;
                // Rounded to four places, so 2 of 3 gives 0.6667.
                pct = Math.Round(pct, 4);
                return pct;
            }
        }
    }

    // ---- Figure relevant ----
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Figure = {FigureTitle}, Points = {PointsGot} of {PointsMax}")]
    public class FlightAnalyseFigureResult
    {
        private string figureTitle;
        private bool wasOnGround;
        private bool flyPastFailed;
        private bool altitudeLimitExceeded;
        private bool speedLimitExceeded;
        private bool sequenceCheckFailed;
        private int nrStartGateRepositions;
        private bool durationTooShort;
        private int pointsMax;
        private int pointsGot;

        public FlightAnalyseFigureResult(String pFigureTitle)
        {
            figureTitle = pFigureTitle;
        }

        public String FigureTitle
        {
            get { return figureTitle; }
        }

        public String FigureName
        {
            get { return SimObjBase.GetDisplayName(FigureTitle); }
        }

        /// <summary>
        /// Valid only when none of the failure flags is set; NrStartGateRepositions and the points
        /// do not affect it.
        /// </summary>
        public bool IsFigureValid
        {
            get { return ! DurationTooShort && ! WasOnGround && ! FlyPastFailed && ! AltitudeLimitExceeded && ! SpeedLimitExceeded && ! SequenceCheckFailed; }
        }

        public bool WasOnGround
        {
            get { return wasOnGround; }
            set { wasOnGround = value; }
        }

        public bool FlyPastFailed
        {
            get { return flyPastFailed; }
            set { flyPastFailed = value; }
        }

        public bool AltitudeLimitExceeded
        {
            get { return altitudeLimitExceeded; }
            set { altitudeLimitExceeded = value; }
        }

        public bool SpeedLimitExceeded
        {
            get { return speedLimitExceeded; }
            set { speedLimitExceeded = value; }
        }

        public bool SequenceCheckFailed
        {
            get { return sequenceCheckFailed; }
            set { sequenceCheckFailed = value; }
        }

        public int NrStartGateRepositions
        {
            get { return nrStartGateRepositions; }
            set { nrStartGateRepositions = value; }
        }

        public bool DurationTooShort
        {
            get { return durationTooShort; }
            set { durationTooShort = value; }
        }

        public int PointsMax
        {
            get { return pointsMax; }
            set { pointsMax = value; }
        }

        public int PointsGot
        {
            get { return pointsGot; }
            set { pointsGot = value; }
        }
    }
}
