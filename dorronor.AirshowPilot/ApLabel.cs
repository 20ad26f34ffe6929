/*
 * Wraps SzLabel unchanged, shown in the designer toolbox with Label's icon.
 */
using System.Windows.Forms;

namespace dorronor.AirshowPilot
{
	[System.Drawing.ToolboxBitmap(typeof(Label))]
	class ApLabel: sz.UI.SzLabel
	{
		public ApLabel() : base()
		{ }
	}
}
