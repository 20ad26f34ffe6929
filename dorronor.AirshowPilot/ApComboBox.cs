using System.Drawing;
using System.Windows.Forms;

using sz.UI;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// Themed combo box, adding nothing to the base.
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    class ApComboBox : SzComboBox
    {
        public ApComboBox() : base() { }
    }
}
