/*
 * Describes a downloaded flight program whose XML this class does not load itself. Instead the
 * text is pushed in through the write-only FlightProgXmlStringSet and returned unchanged by
 * FlightProgXmlString, which stays null until it has been set.
 */
namespace dorronor.AirshowPilotDataLib
{
    using dorronor.Aerobatics;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;

    [Serializable, DebuggerDisplay("Cat = {FigureCategory}, FltProg = {FlightProgFilename}, Source = {Source}")]
    public class FlightProgramInfoEventOnline : FlightProgramInfoEvent
    {
        /// <summary>
        /// Excluded from serialization, so after deserialization the XML is null until
        /// FlightProgXmlStringSet is called again.
        /// </summary>
        [NonSerialized]
        private string flightProgDef;

        public FlightProgramInfoEventOnline(AeroFigures.Category pFigureCategory, string pFlightProgFilename) : base(pFigureCategory, pFlightProgFilename, SourceType.download)
        {
        }

        public string FlightProgXmlStringSet
        {
            set
            {
                // Setting does not reset the figure-title cache in FlightProgramInfoBase, so
                // AllFigureTitles keeps whatever it computed on its first read.
                this.flightProgDef = value;
            }
        }

        public override string FlightProgXmlString
        {
            get
            {
                return this.flightProgDef;
            }
        }
    }
}
