using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using sz.UI;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// Themed numeric up-down.
    /// </summary>
    [ToolboxBitmap(typeof(NumericUpDown))]
    class ApNumericUpDown : SzNumericUpDown
    {
        public ApNumericUpDown() : base() { }

        /// <summary>
        /// Always false: Mono shrinks an auto-sized up-down to a few pixels, so the designer's size
        /// is kept.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AutoSize
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Left under Mono: it centres or right-aligns the number over the whole width, under the
        /// up-down buttons, so a narrow box shows no number.
        /// </summary>
        public new HorizontalAlignment TextAlign
        {
            get { return base.TextAlign; }
            set { base.TextAlign = Type.GetType("Mono.Runtime") == null ? value : HorizontalAlignment.Left; }
        }
    }
}
