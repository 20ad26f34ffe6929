using sz.UI;

namespace dorronor.FlightDataRecorderFP
{
    /// <summary>Export/import options of this program.</summary>
    class FormExpImportOptionsFP : FormExpImportOptionsBase
    {
    }
}
