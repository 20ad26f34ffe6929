/*
 * Converts flight event XML documents to and from event objects. The online and offline forms
 * differ in root element, schema and how the event time is built. CreateOnlineEventFromXDocument
 * and CreateOfflineEventFromXDocument both call ParseXDocument. It validates the document against
 * the matching schema and then gathers every value into a FlightEventAttributes record before the
 * event object is built. CreateXDocumentFromEvent writes the same tags back and leaves out
 * population and author elements when they are absent, so parsing again yields null populations
 * and an empty author. FlightProgramInfoEventOffline locates and lazily loads the program file for
 * installed or user-defined programs.
 */
using System;

using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Diagnostics;

using dorronor.Aerobatics;
using static dorronor.Aerobatics.AeroFigures;
using sz.Utils;
using sz.UI;




namespace dorronor.AirshowPilotDataLib
{
  /// <summary>
  /// Used for serializing and deserializing
  /// </summary>
  internal class FlightEventParser
  {
    #region CONSTs und Private Felder
    /// <summary>
    /// Tag and attribute names shared by the parser and the writer, so a renamed tag changes both
    /// directions and must also be accepted by the schema that ParseXDocument validates against.
    /// </summary>
    const string TagEventOffline = "FlightEvent";
    const string TagEventOnline = "FlightEventOnline";
    const string TagDate = "Date";
    const string TagDescription = "Description";
    const string TagAirport = "Airport";
    const string TagLanguage = "language";
    const string TagReferenceRunway = "Reference_Runway";
    const string TagLatitude = "latitude";
    const string TagLongitude = "longitude";
    const string TagHeading = "heading";
    const string TagAltitudeFt = "altitudeFt";
    const string TagAirportIcao = "airportIcao";
    const string TagRunwayId = "runwayId";
    const string TagFlightProgram = "FlightProgram";
    const string TagPopulation = "Population";
    const string TagCategory = "category";
    const string TagType = "type";
    const string TagAuthor = "Author";
    #endregion

    #region sub classes:
    /// <summary>
    /// Plain holder for the values ParseXDocument reads, so both public create methods share the
    /// parsing and differ only in how they build the event time.
    /// </summary>
    class FlightEventAttributes
    { // declared subclass for puablic fields withhout properties
      public DateTime Date; // @ exactly one day = midnight of event, even for offline
      public Dictionary<string, string> LocsAirport; // fuer alle Languages = Cultures
      public SzRefPointRunway RefPoint;
      public Dictionary<string, string> Descriptions; // fuer alle Languages = Cultures
      public FlightProgramInfoEvent[] FlightPrograms;
      public PopulationInfo[] Populations;
      public string Author;
    }
    #endregion


    #region Public Functions
    public FlightEventOnline CreateOnlineEventFromXDocument(XDocument pXDocument)
    {
      var fea = ParseXDocument(pXDocument, true);
      // Online events keep only the day, at midnight and marked UTC, so any time part of the Date
      // element is dropped.
      var dateTime = DateTime.SpecifyKind(fea.Date.Date, DateTimeKind.Utc);
      FlightEventOnline flightEvent = new FlightEventOnline(
          dateTime,
          fea.LocsAirport,
          fea.RefPoint,
          fea.Descriptions,
          fea.FlightPrograms,
          fea.Populations,
          fea.Author);

      return flightEvent;
    }
    public FlightEventOffline CreateOfflineEventFromXDocument(XDocument pXDocument, TimeSpan pTimeOfDayForEvent)
    {
      var fea = ParseXDocument(pXDocument, false);
      // Offline events take the day and add the caller's time of day, marked local; for example a
      // time of day of 14:30 gives the event day at 14:30 local time.
      var dateTime = DateTime.SpecifyKind(fea.Date.Date.Add(pTimeOfDayForEvent), DateTimeKind.Local);
      FlightEventOffline flightEvent = new FlightEventOffline(
          dateTime,
          fea.LocsAirport,
          fea.RefPoint,
          fea.Descriptions,
          fea.FlightPrograms,
          fea.Populations,
          fea.Author);

      return flightEvent;
    }
    #endregion

    #region private functions:
    FlightEventAttributes ParseXDocument(XDocument pXDocument, bool pOnline)
    {
      var schemaSet = new System.Xml.Schema.XmlSchemaSet();
      string fileSchema = (pOnline) ? "FlightEvents.FlightEvent_Online.xsd" : "FlightEvents.FlightEvent_Offline.xsd";
      var schema = sz.Utils.XmlUtils.GetXmlSchema(this.GetType(), fileSchema, myValidationEventHandler);
      schemaSet.Add(schema);
      // Validation runs before any value is read, and myValidationEventHandler rethrows every
      // validation event, so an invalid document stops here instead of reaching the casts below,
      // which throw on missing elements.
      pXDocument.Validate(schemaSet, myValidationEventHandler);

      FlightEventAttributes fea = new FlightEventAttributes();

      string TagEvent = (pOnline) ? TagEventOnline : TagEventOffline;
      XElement eventNode = pXDocument.Element(TagEvent);
      XElement refPointNode = eventNode.Element(TagReferenceRunway);

      fea.Date = (DateTime)eventNode.Element(TagDate);

      // One entry per language attribute; ToDictionary throws when two elements share a language
      // and when an element has no language attribute, because the key would then be null.
      fea.LocsAirport = eventNode.Elements(TagAirport).ToDictionary(dd => (string)dd.Attribute(TagLanguage), dd => (string)dd);
      fea.Descriptions = eventNode.Elements(TagDescription).ToDictionary(dd => (string)dd.Attribute(TagLanguage), dd => (string)dd);

      fea.RefPoint = new SzRefPointRunway(
          (double)refPointNode.Element(TagLatitude),
          (double)refPointNode.Element(TagLongitude),
          (int)refPointNode.Element(TagAltitudeFt),
          (double)refPointNode.Element(TagHeading),
          (string)refPointNode.Element(TagAirportIcao),
          (string)refPointNode.Element(TagRunwayId)
      );

      fea.FlightPrograms = eventNode.Elements(TagFlightProgram)
          .Select(pp =>
              {
                var category = (string)pp.Attribute(TagCategory);
                var type = (string)pp.Attribute(TagType);
                var flightProgFilename = (string)pp;
                // Enum.Parse is case-sensitive here and throws ArgumentException for a name that
                // is not a member of the enum.
                Category figureCategory = (Category)Enum.Parse(typeof(Category), category);
                FlightProgramInfoEvent.SourceType source = (FlightProgramInfoEvent.SourceType)Enum.Parse(typeof(FlightProgramInfoEvent.SourceType), type);
                FlightProgramInfoEvent flightProgram;
                // A download source becomes an online program info; every other source goes to the
                // offline class, whose constructor accepts only installed and myDefined.
                if (source == FlightProgramInfoEvent.SourceType.download) {
                  flightProgram = new FlightProgramInfoEventOnline(figureCategory, flightProgFilename);
                }
                else {
                  flightProgram = new FlightProgramInfoEventOffline(figureCategory, flightProgFilename, source);
                }
                return flightProgram;
              }
          ).ToArray();

      // With no Population elements the array is null rather than empty, matching the null check
      // in CreateXDocumentFromEvent.
      fea.Populations = (eventNode.Elements(TagPopulation).Any()) ? eventNode.Elements(TagPopulation)
          .Select(pp =>
          {
            var type = (string)pp.Attribute(TagType);
            var populationFileName = (string)pp;
            PopulationInfo.SourceType source = (PopulationInfo.SourceType)Enum.Parse(typeof(PopulationInfo.SourceType), type);
            return new PopulationInfo(populationFileName, source);
          }
          ).ToArray() : null;

      // A missing Author element casts to null and is normalized to an empty string.
      fea.Author = (string)eventNode.Element(TagAuthor);
      if (fea.Author == null) {
        fea.Author = string.Empty;
      }

      return fea;
    }
    public XDocument CreateXDocumentFromEvent(FlightEventOnOffline pEvent)
    {
      // Each dictionary entry becomes one element carrying its key as the language attribute, the
      // reverse of the ToDictionary calls in ParseXDocument.
      var descriptions = pEvent.Descriptions.Select(descr => new XElement(TagDescription, new XAttribute(TagLanguage, descr.Key), descr.Value)).ToArray();
      var locsAirport = pEvent.LocsAirport.Select(airport => new XElement(TagAirport, new XAttribute(TagLanguage, airport.Key), airport.Value)).ToArray();

      XElement refPoint = new XElement(TagReferenceRunway,
        new XElement(TagLatitude, pEvent.RefPoint.Latitude),
        new XElement(TagLongitude, pEvent.RefPoint.Longitude),
        new XElement(TagHeading, pEvent.RefPoint.Heading),
        new XElement(TagAltitudeFt, pEvent.RefPoint.AltitudeInFt),
        new XElement(TagAirportIcao, pEvent.RefPoint.Icao),
        new XElement(TagRunwayId, pEvent.RefPoint.RunwayId)
        );

      var flightPrograms = pEvent.FlightPrograms.Select(prog => new XElement(TagFlightProgram,
                  new XAttribute(TagCategory, prog.FigureCategory.ToString()),
                  new XAttribute(TagType, prog.Source.ToString()),
                  prog.FlightProgFilename)
                  ).ToArray();

      // A null array passed as XElement content is ignored, so no Population element is written;
      // the same holds for a null author below.
      var populations = (pEvent.Populations == null) ? null : pEvent.Populations.Select(pop => new XElement(TagPopulation,
        new XAttribute(TagType, pop.Source.ToString()),
        pop.PopulationFileName)
        ).ToArray();

      // An empty author is left out rather than written as an empty element, and parsing turns the
      // absence back into an empty string.
      XElement author = (string.IsNullOrEmpty(pEvent.AuthorName)) ? null : new XElement(TagAuthor, pEvent.AuthorName);

      string TagEvent = (pEvent.IsOnline) ? TagEventOnline : TagEventOffline;
      XDocument xDocumentEvent = new XDocument(
      new XDeclaration("1.0", "utf-8", "yes"),
          new XElement(TagEvent,
              new XElement(TagDate, pEvent.DateTimeOrig.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture)),
              descriptions,
              locsAirport,
              refPoint,
              flightPrograms,
              populations,
              author
          )
      );
      return xDocumentEvent;
    }
    #endregion


    #region event handler:
    /// <summary>
    /// Rethrowing turns every schema event, warnings included, into an exception out of Validate or
    /// out of schema loading.
    /// </summary>
    void myValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
    {
      throw e.Exception;
    }
    #endregion
  }


  #region now some classes for serializing flight events offline and online together with other information:
  [Serializable]
  [DebuggerDisplay("Cat = {FigureCategory}, FltProg = {FlightProgFilename}, Source = {Source}")]
  public class FlightProgramInfoEventOffline : FlightProgramInfoEvent
  {
    [NonSerialized]
    string flightProgDef = null;

    #region ctor:
    public FlightProgramInfoEventOffline(
                                          Category pFigureCategory,
                                          string pFlightProgFilename,
                                          FlightProgramInfoEvent.SourceType pSource
                                          )
      : base(pFigureCategory, pFlightProgFilename, pSource)
    {
      // Only installed and myDefined are valid for an offline program; download or any other value
      // throws at construction.
      switch (this.Source) {
      case SourceType.installed:
      case SourceType.myDefined:
        break;
      default:
        throw new ArgumentOutOfRangeException("FlightProgram.Source");
      }
    }
    #endregion

    #region public properties:
    public string FlightProgFullFilename
    {
      get {
        string fileName = string.Empty;
        switch (this.Source) {
        case SourceType.installed:
          // Installed programs sit in a subfolder named after the category, giving installed
          // directory\category name\file name; user-defined programs sit directly in the user's
          // folder.
          fileName = Path.Combine(FileMgrData.InstalledEventsFlightProgramDirectory, FigureCategory.ToString());
          break;
        case SourceType.myDefined:
          fileName = FileMgrData.MyEventsFlightProgramDirectory;
          break;
        case SourceType.download:
        default:
          throw new ArgumentOutOfRangeException("FlightProgram.Source");
        }
        fileName = Path.Combine(fileName, FlightProgFilename);
        return fileName;
      }
    }
    public override string FlightProgXmlString
    {
      get {
        // The text is read once and cached. A failed read is swallowed and leaves the cache null,
        // so the property returns null and the next access tries again. The field is not
        // serialized, so a deserialized instance reloads from disk.
        if (flightProgDef == null) {
          try {
            flightProgDef = File.ReadAllText(FlightProgFullFilename);
          }
          catch {
            // ignore
          }
        }
        return flightProgDef;
      }
    }
    #endregion
  }
  #endregion
}
