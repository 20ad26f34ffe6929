using System;
using System.Diagnostics;
using System.Runtime.Serialization;

using dorronor.AirshowPilotEvalLib;

namespace dorronor.AirshowPilotDataLib
{
    /// <summary>
    /// A simulated competitor's best flight in an offline event: a name and a result, no log.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Cat = {FigureCategory}, FltProg = {FlightProgFilename}, User = {UserName}")]
    public class FlightFlownBestDummy : FlightFlownBest
    {
        public FlightFlownBestDummy(FlightProgramInfoBase pFlightProgramInfo, string pUserName, FlightAnalyseResult pFlightResult)
            : base(pFlightProgramInfo, string.Empty, DateTime.UtcNow, TimeSpan.Zero, string.Empty, string.Empty, pUserName, 0, pFlightResult)
        {
        }

        protected FlightFlownBestDummy(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// No log folder.
        /// </summary>
        public override string FlightLogDirectory { get { return null; } }
    }
}
