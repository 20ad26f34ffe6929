/*
 * Lazily parses the figure titles from the flight program XML on first read and caches them in the
 * non-serialized allFigureTitles field.
 */
namespace dorronor.AirshowPilotDataLib
{
    using dorronor.Aerobatics;

    public partial class FlightProgramInfoBase
    {
        public string[] AllFigureTitles
        {
            get
            {
                // Only null triggers parsing, so an empty array from empty or unparsable XML stays
                // cached even if FlightProgXmlString changes later.
                if (this.allFigureTitles == null)
                {
                    this.allFigureTitles = GetAllFigureTitles(this.FlightProgXmlString);
                }
                return this.allFigureTitles;
            }
        }
    }
}
