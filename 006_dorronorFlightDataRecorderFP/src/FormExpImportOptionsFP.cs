using sz.UI;
using sz.FDRLib;

namespace dorronor.FlightDataRecorderFP
{
    /// <summary>Export/import options of this program.</summary>
    class FormExpImportOptionsFP : FormExpImportOptionsBase
    {
        protected override ExpImportOptionsBase ExpImportOptions
        {
            get { return AppData.Options.ExpImportOptions; }
        }
    }
}
