using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;

namespace dorronor.AirshowPilotDataLib
{
    /// <summary>
    /// The demo flight of a training; its log is installed under FileMgrData.DemoFlightsDirectory.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("FltProg = {FlightProgFilename}, FltLog = {FlightLogName}")]
    public class FlightFlownDemo : FlightFlownBase
    {
        public FlightFlownDemo(FlightProgramInfoTraining pFlightProgramInfo, string pFlightLogName)
            : base(pFlightProgramInfo, pFlightLogName)
        {
        }

        /// <summary>
        /// The serializer calls this to read a saved demo flight back; without it, deserializing
        /// this type fails.
        /// </summary>
        protected FlightFlownDemo(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override string FlightLogDirectory
        {
            // For example, a log named "Loop1" gives DemoFlightsDirectory/Loop1. A rooted log name
            // replaces the whole path.
            get { return Path.Combine(FileMgrData.DemoFlightsDirectory, FlightLogName); }
        }
    }
}
