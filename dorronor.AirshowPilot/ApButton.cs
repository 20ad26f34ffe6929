/*
 * Subclasses SzButton unchanged, adding only a toolbox bitmap of Button.
 */
using System.Drawing;
using System.Windows.Forms;

using sz.UI;

namespace dorronor.AirshowPilot
{
    [ToolboxBitmap(typeof(Button))]
    class ApButton : SzButton
    {
        public ApButton() : base() { }
    }
}
