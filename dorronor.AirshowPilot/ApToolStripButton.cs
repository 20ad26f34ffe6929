/*
 * Makes a tool strip button that shows only its image, unscaled, with 5 pixels of padding on the
 * left and right. Every constructor passes its arguments to the matching base constructor and then
 * runs Initialize, so the forced settings override whatever the base set. The style properties are
 * declared again only to hide them from the property grid and from designer serialization, and
 * they pass straight through to the base.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using sz.UI;

namespace dorronor.AirshowPilot
{
    [ToolboxBitmap(typeof(ToolStripButton))]
    class ApToolStripButton : SzToolStripButton
    {
        /// <summary>
        /// Shared by all instances. Padding is a struct, so assigning it copies the value and no
        /// button can change another button's padding through it.
        /// </summary>
        private static Padding MyPadding = new Padding(5, 0, 5, 0);

        public ApToolStripButton() : base() { Initialize(); }

        public ApToolStripButton(Image image) : base(image) { Initialize(); }

        public ApToolStripButton(string text) : base(text) { Initialize(); }

        public ApToolStripButton(string text, Image image) : base(text, image) { Initialize(); }

        public ApToolStripButton(string text, Image image, EventHandler onClick) : base(text, image, onClick) { Initialize(); }

        public ApToolStripButton(string text, Image image, EventHandler onClick, string name) : base(text, image, onClick, name) { Initialize(); }

        void Initialize()
        {
            // These run after the base constructor, so these values win. Because the properties
            // are hidden from serialization, the designer never writes other values back.
            this.ImageScaling = ToolStripItemImageScaling.None;
            this.DisplayStyle = ToolStripItemDisplayStyle.Image;

            this.Padding = MyPadding;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new ToolStripItemImageScaling ImageScaling
        {
            get { return base.ImageScaling; }
            set { base.ImageScaling = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ToolStripItemDisplayStyle DisplayStyle
        {
            get { return base.DisplayStyle; }
            set { base.DisplayStyle = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Color ImageTransparentColor
        {
            get { return base.ImageTransparentColor; }
            set { base.ImageTransparentColor = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

    }
}
