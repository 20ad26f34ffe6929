/*
 * Abstract base describing a flight program by its figure category and file name, both fixed at
 * construction. Derived classes supply the program definition through FlightProgXmlString, which
 * the other parts of this class parse for figure titles, maximum points and the preferred
 * aircraft. The figure-title cache is excluded from serialization, so it is rebuilt lazily on the
 * first read after deserialization.
 */
namespace dorronor.AirshowPilotDataLib
{
    using dorronor.Aerobatics;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;

    [Serializable, DebuggerDisplay("Cat = {FigureCategory}, FltProg = {FlightProgFilename}")]
    public abstract partial class FlightProgramInfoBase
    {
        [NonSerialized]
        private string[] allFigureTitles;
        private AeroFigures.Category figureCategory;
        private string flightProgFilename;

        protected FlightProgramInfoBase(AeroFigures.Category pFigureCategory, string pFlightProgFilename)
        {
            this.figureCategory = pFigureCategory;
            this.flightProgFilename = pFlightProgFilename;
        }

        /// <summary>
        /// Parsers in the other parts of this class treat null, empty or malformed text as having
        /// no figures and no preferred aircraft, rather than throwing.
        /// </summary>
        public abstract string FlightProgXmlString { get; }

        [System.ComponentModel.Category("Data")]
        public AeroFigures.Category FigureCategory
        {
            get
            {
                return this.figureCategory;
            }
        }

        [System.ComponentModel.Category("Data")]
        public string FlightProgFilename
        {
            get
            {
                return this.flightProgFilename;
            }
        }
    }
}
