/*
 * A text box derived from SzTextBox, shown with the standard TextBox icon.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing;

using sz.UI;

namespace dorronor.AirshowPilot
{
	[ToolboxBitmap(typeof(TextBox))]
	internal class ApTextBox : SzTextBox
	{
		public ApTextBox()
		{
		}

	}
}
