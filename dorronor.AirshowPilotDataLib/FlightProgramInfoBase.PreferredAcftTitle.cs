/*
 * Reads the PreferredAircraft element text from the flight program XML and reparses it on every
 * read, with no caching. A parse failure, a null XML string or a missing root yields the empty
 * string. A present root without PreferredAircraft yields null, because casting a null XElement
 * gives null.
 */
namespace dorronor.AirshowPilotDataLib
{
    using dorronor.Aerobatics;
    using System.Xml.Linq;

    public partial class FlightProgramInfoBase
    {
        public string PreferredAcftTitle
        {
            get
            {
                string acftTitle = string.Empty;
                try
                {
                    XDocument document = XDocument.Parse(this.FlightProgXmlString);
                    acftTitle = (string) document.Element("Aerobatic-Flight-Program").Element("PreferredAircraft");
                }
                catch
                {
                }
                return acftTitle;
            }
        }
    }
}
