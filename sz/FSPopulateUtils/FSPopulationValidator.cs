using System.Xml;

namespace sz.FSPopulateUtils
{
    /// <summary>
    /// Element names of a population XML file and the check that a document is of this kind (its
    /// root element).
    /// </summary>
    public abstract class FSPopulationValidatorBase
    {
        public abstract string TagRoot { get; }

        public string TagRefPoint { get { return "RefPoint"; } }
        public string TagSimRadius { get { return "SimRadius"; } }
        public string TagSeqNr { get { return "seqNr"; } }
        public string TagTitle { get { return "title"; } }
        public string TagLatitude { get { return "Latitude"; } }
        public string TagLongitude { get { return "Longitude"; } }
        public string TagAltitudeFt { get { return "AltitudeFt"; } }
        public string TagHeading { get { return "Heading"; } }
        public string TagIcao { get { return "Icao"; } }
        public string TagRunwayId { get { return "RunwayId"; } }

        /// <summary>Throws an XmlException when the root element is not TagRoot.</summary>
        public void Validate(XmlDocument pDoc)
        {
            if (pDoc.DocumentElement == null || pDoc.DocumentElement.Name != TagRoot)
            {
                throw new XmlException("Root element <" + TagRoot + "> expected");
            }
        }
    }

    /// <summary>Element names of a scenery population file (FSPopulation).</summary>
    public class FSPopulationValidator : FSPopulationValidatorBase
    {
        public override string TagRoot { get { return "Population"; } }
        public string TagSimObjects { get { return "SimObjects"; } }
        public string TagSimObject { get { return "SimObject"; } }
        public string TagOnGround { get { return "OnGround"; } }
    }
}
