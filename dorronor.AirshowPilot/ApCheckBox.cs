/*
 * A checkbox derived from SzCheckBox, shown in the designer toolbox with the standard CheckBox
 * icon.
 */
using System.Drawing.Design;
using System.Drawing;
using System.ComponentModel.Design;
using System.Windows.Forms;

using sz.UI;

namespace dorronor.AirshowPilot
{
	[ToolboxBitmap(typeof(CheckBox))]
	internal class ApCheckBox : SzCheckBox
	{
		public ApCheckBox()
		{
		}
	}

}
