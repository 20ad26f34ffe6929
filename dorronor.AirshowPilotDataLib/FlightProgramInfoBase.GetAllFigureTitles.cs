/*
 * Extracts the figure titles from a flight program XML string, ordered by each figure's seqNr
 * attribute. A null or empty input returns an empty array. Any failure, such as unparsable XML, a
 * missing root or AerobaticFigures element, or a missing or non-integer seqNr, is swallowed and
 * also returns an empty array.
 */
namespace dorronor.AirshowPilotDataLib
{
    using dorronor.Aerobatics;
    using System;
    using System.Linq;
    using System.Xml.Linq;

    public partial class FlightProgramInfoBase
    {
        private static string[] GetAllFigureTitles(string pFlightProgXmlString)
        {
            string[] figureTitles = new string[0];
            if (!string.IsNullOrEmpty(pFlightProgXmlString))
            {
                try
                {
                    XDocument document = XDocument.Parse(pFlightProgXmlString);
                    XElement xFigures = document.Element("Aerobatic-Flight-Program").Element("AerobaticFigures");
                    // Example: figures with seqNr 2 then 1 come back in the order 1, 2. A figure
                    // without a title element contributes a null entry, because casting a null
                    // XElement to string gives null.
                    figureTitles = (from xFigure in xFigures.Elements("AerobaticFigure")
                        orderby (int) xFigure.Attribute("seqNr") ascending
                        select (string) xFigure.Element("title")).ToArray();
                }
                catch
                {
                }
            }
            return figureTitles;
        }
    }
}
