/*
 * Designer-toolbox variant of SzToolStripLabel that adds no members or behaviour of its own.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dorronor.AirshowPilot {

	using sz.UI;

	[ToolboxBitmap(typeof(ToolStripLabel))]
	class ApToolStripLabel : SzToolStripLabel {
		public ApToolStripLabel() {
		} // ApToolStripLabel
	} // ApToolStripLabel

} // namespace
