using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace sz.Utils
{
    public static class XmlUtils
    {
        /// <summary>Reads an XSD embedded in the assembly of pType, named relative to its namespace.</summary>
        public static XmlSchema GetXmlSchema(Type pType, string pResourceName, ValidationEventHandler pHandler)
        {
            using (Stream s = pType.Assembly.GetManifestResourceStream(pType, pResourceName))
            {
                if (s == null)
                {
                    throw new FileNotFoundException("Embedded schema not found", pType.Namespace + "." + pResourceName);
                }
                return XmlSchema.Read(s, pHandler);
            }
        }

        public static XmlElement createXmlElement(XmlDocument pDoc, XmlNode pParent, string pTag)
        {
            XmlElement elem = pDoc.CreateElement(pTag);
            pParent.AppendChild(elem);
            return elem;
        }

        public static void writeElement(XmlDocument pDoc, XmlElement pParent, string pTag, string pValue)
        {
            createXmlElement(pDoc, pParent, pTag).InnerText = pValue ?? "";
        }

        public static void writeElement(XmlDocument pDoc, XmlElement pParent, string pTag, int pValue)
        {
            writeElement(pDoc, pParent, pTag, pValue.ToString(CultureInfo.InvariantCulture));
        }

        public static void writeElement(XmlDocument pDoc, XmlElement pParent, string pTag, double pValue)
        {
            writeElement(pDoc, pParent, pTag, pValue.ToString("R", CultureInfo.InvariantCulture));
        }

        public static void writeAttribute(XmlDocument pDoc, XmlElement pElem, string pName, string pValue)
        {
            XmlAttribute attr = pDoc.CreateAttribute(pName);
            attr.Value = pValue;
            pElem.Attributes.Append(attr);
        }

        /// <summary>Text of the child element pTag, or null when there is none.</summary>
        public static string readString(XmlNode pParent, string pTag)
        {
            XmlNode node = pParent.SelectSingleNode(pTag);
            return node == null ? null : node.InnerText;
        }

        public static int readInt(XmlNode pParent, string pTag, int pDefault)
        {
            string s = readString(pParent, pTag);
            return string.IsNullOrEmpty(s) ? pDefault : int.Parse(s, CultureInfo.InvariantCulture);
        }

        public static double readDouble(XmlNode pParent, string pTag, double pDefault)
        {
            string s = readString(pParent, pTag);
            return string.IsNullOrEmpty(s) ? pDefault : double.Parse(s, CultureInfo.InvariantCulture);
        }
    }
}
