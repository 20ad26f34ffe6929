using System.Xml;

using sz.SimObjects;
using sz.Utils;

namespace sz.FSPopulateUtils
{
    /// <summary>
    /// A scenery population: objects placed around an airport (parked aircraft, markers ...), each
    /// with its title and position.
    /// </summary>
    public class FSPopulation : FSPopulationBase
    {
        private FSPopulationValidator _xmlValidator = new FSPopulationValidator();

        public FSPopulation()
            : base()
        {
        }

        public FSPopulation(string pTmpName)
            : base(pTmpName)
        {
        }

        protected override FSPopulationValidatorBase XmlValidator { get { return _xmlValidator; } }

        protected override void _writeToXmlDocumentSimObjectList(XmlDocument doc)
        {
            XmlElement elemGroup = XmlUtils.createXmlElement(doc, doc.DocumentElement, _xmlValidator.TagSimObjects);
            for (int i = 0; i < _SimObjectList.Count; i++)
            {
                SimObjCrea simObj = _SimObjectList[i];
                XmlElement elem = XmlUtils.createXmlElement(doc, elemGroup, _xmlValidator.TagSimObject);
                // seqNr counts from 1 in list order; loading sorts by it.
                XmlUtils.writeAttribute(doc, elem, TagSeqNr, (i + 1).ToString());
                XmlUtils.writeElement(doc, elem, TagTitle, simObj.title);
                // Every object must have a position, otherwise Value throws.
                _writePos(doc, elem, simObj.Pos.Value);
                // Written only when true; reading defaults a missing element to 0, i.e. not on
                // ground.
                if (simObj.onGround)
                {
                    XmlUtils.writeElement(doc, elem, _xmlValidator.TagOnGround, 1);
                }
            }
        }

        protected override XmlNodeList _loadSimObjNodes(XmlDocument pDoc)
        {
            // "//" finds the group at any depth of the document.
            return pDoc.SelectNodes("//" + _xmlValidator.TagSimObjects + "/" + _xmlValidator.TagSimObject);
        }

        protected override SimObjCrea _loadSimObject(XmlNode pParentNode)
        {
            return new SimObjCrea(XmlUtils.readString(pParentNode, TagTitle), _readPos(pParentNode),
                XmlUtils.readInt(pParentNode, _xmlValidator.TagOnGround, 0) == 1);
        }
    }
}
