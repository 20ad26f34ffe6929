using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace sz.UI
{
    /// <summary>Tool strip button in the Menu font; a key-shaped Text or ToolTipText shows as its message.</summary>
    public class SzToolStripButton : ToolStripButton
    {
        public SzToolStripButton() { Initialize(); }

        public SzToolStripButton(Image pImage) : base(pImage) { Initialize(); }

        public SzToolStripButton(string pText) : base(pText) { Initialize(); }

        public SzToolStripButton(string pText, Image pImage) : base(pText, pImage) { Initialize(); }

        public SzToolStripButton(string pText, Image pImage, EventHandler pOnClick) : base(pText, pImage, pOnClick) { Initialize(); }

        public SzToolStripButton(string pText, Image pImage, EventHandler pOnClick, string pName) : base(pText, pImage, pOnClick, pName) { Initialize(); }

        private void Initialize()
        {
            Font = FontMgr.getFont(FontMgr.FontType.Menu);
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = SzMsgText.Show(value); }
        }

        public new string ToolTipText
        {
            get { return base.ToolTipText; }
            set { base.ToolTipText = SzMsgText.Show(value); }
        }
    }

    /// <summary>Tool strip label in the Menu font; a key-shaped Text or ToolTipText shows as its message.</summary>
    public class SzToolStripLabel : ToolStripLabel
    {
        public SzToolStripLabel()
        {
            Font = FontMgr.getFont(FontMgr.FontType.Menu);
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = SzMsgText.Show(value); }
        }

        public new string ToolTipText
        {
            get { return base.ToolTipText; }
            set { base.ToolTipText = SzMsgText.Show(value); }
        }
    }

    /// <summary>Menu item in the Menu font; a key-shaped Text or ToolTipText shows as its message.</summary>
    public class SzToolStripMenuItem : ToolStripMenuItem
    {
        public SzToolStripMenuItem()
        {
            Font = FontMgr.getFont(FontMgr.FontType.Menu);
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = SzMsgText.Show(value); }
        }

        public new string ToolTipText
        {
            get { return base.ToolTipText; }
            set { base.ToolTipText = SzMsgText.Show(value); }
        }
    }

    /// <summary>Tool strip text box in the Data font; a key-shaped ToolTipText shows as its message.</summary>
    public class SzToolStripTextBox : ToolStripTextBox
    {
        public SzToolStripTextBox()
        {
            Font = FontMgr.getFont(FontMgr.FontType.Data);
        }

        public new string ToolTipText
        {
            get { return base.ToolTipText; }
            set { base.ToolTipText = SzMsgText.Show(value); }
        }
    }

    /// <summary>Tool strip combo box in the font of its FontType (default Data); a key-shaped ToolTipText shows as its message.</summary>
    public class SzToolStripComboBox : ToolStripComboBox
    {
        private FontMgr.FontType _fontType = FontMgr.FontType.Data;

        public SzToolStripComboBox() { Initialize(); }

        public SzToolStripComboBox(Control pControl) : base(pControl) { Initialize(); }

        public SzToolStripComboBox(string pName) : base(pName) { Initialize(); }

        private void Initialize()
        {
            Font = FontMgr.getFont(_fontType);
        }

        [DefaultValue(FontMgr.FontType.Data)]
        public virtual FontMgr.FontType FontType
        {
            get { return _fontType; }
            set
            {
                _fontType = value;
                Font = FontMgr.getFont(value);
            }
        }

        public new string ToolTipText
        {
            get { return base.ToolTipText; }
            set { base.ToolTipText = SzMsgText.Show(value); }
        }
    }
}
