using System.Xml.Schema;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// Base of the updaters that read XML master data: the name of the embedded schema beside the
    /// updater's type, and the validation handler for the schema and the data.
    /// </summary>
    internal abstract class ProgUpdaterBase
    {
        /// <summary>Resource name of the schema, relative to the updater's namespace.</summary>
        protected abstract string XmlSchemaName { get; }

        /// <summary>
        /// An error stops the update (the caller reports it); a warning is ignored.
        /// </summary>
        protected void myValidationEventHandler(object sender, ValidationEventArgs e)
        {
            if (e.Severity == XmlSeverityType.Error)
            {
                throw e.Exception;
            }
        }
    }
}
