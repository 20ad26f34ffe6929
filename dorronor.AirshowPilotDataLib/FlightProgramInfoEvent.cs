/*
 * Adds to a flight program description a SourceType that records where the program came from. The
 * source is passed in by the derived class and exposed read-only through Source. It is serialized
 * along with the category and file name from the base class.
 */
namespace dorronor.AirshowPilotDataLib
{
    using dorronor.Aerobatics;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;

    [Serializable, DebuggerDisplay("Cat = {FigureCategory}, FltProg = {FlightProgFilename}, Source = {Source}")]
    public abstract class FlightProgramInfoEvent : FlightProgramInfoBase
    {
        /// <summary>
        /// Fixed at construction; FlightProgramInfoEventOnline always passes download.
        /// </summary>
        private SourceType source;

        protected FlightProgramInfoEvent(AeroFigures.Category pFigureCategory, string pFlightProgFilename, SourceType pSource) : base(pFigureCategory, pFlightProgFilename)
        {
            this.source = pSource;
        }

        [System.ComponentModel.Category("Data")]
        public SourceType Source
        {
            get
            {
                return this.source;
            }
        }

        /// <summary>
        /// Member names are lower-case and map to 0, 1 and 2 in declaration order; installed is the
        /// default value of the type.
        /// </summary>
        public enum SourceType
        {
            installed,
            download,
            myDefined
        }
    }
}
