using sz.UI;

namespace dorronor.FlightDataRecorderFP
{
    /// <summary>About box of this program.</summary>
    class DialogAboutFP : SzAboutBoxBase
    {
    }
}
