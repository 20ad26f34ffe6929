/*
 * A tool strip text box derived from SzToolStripTextBox, shown with the standard ToolStripTextBox
 * icon.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing;

using sz.UI;

namespace dorronor.AirshowPilot
{
	[ToolboxBitmap(typeof(ToolStripTextBox))]
	internal class ApToolStripTextBox : SzToolStripTextBox
	{
		public ApToolStripTextBox()
		{
		}
	}
}
