using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace sz.UI
{
    /// <summary>Label in the font of its FontType (default OnForm); a key-shaped Text shows as its message.</summary>
    public class SzLabel : Label
    {
        private FontMgr.FontType _fontType = FontMgr.FontType.OnForm;

        public SzLabel()
        {
            Font = FontMgr.getFont(_fontType);
        }

        [DefaultValue(FontMgr.FontType.OnForm)]
        public virtual FontMgr.FontType FontType
        {
            get { return _fontType; }
            set
            {
                _fontType = value;
                Font = FontMgr.getFont(value);
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = SzMsgText.Show(value); }
        }
    }

    /// <summary>Button in the Button font; a key-shaped Text shows as its message.</summary>
    public class SzButton : Button
    {
        public SzButton()
        {
            Font = FontMgr.getFont(FontMgr.FontType.Button);
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = SzMsgText.Show(value); }
        }
    }

    /// <summary>Check box in the OnForm font; a key-shaped Text shows as its message.</summary>
    public class SzCheckBox : CheckBox
    {
        public SzCheckBox()
        {
            Font = FontMgr.getFont(FontMgr.FontType.OnForm);
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = SzMsgText.Show(value); }
        }
    }

    /// <summary>Text box in the Data font.</summary>
    public class SzTextBox : TextBox
    {
        public SzTextBox()
        {
            Font = FontMgr.getFont(FontMgr.FontType.Data);
        }
    }

    /// <summary>Combo box in the font of its FontType (default Data).</summary>
    public class SzComboBox : ComboBox
    {
        private FontMgr.FontType _fontType = FontMgr.FontType.Data;

        public SzComboBox()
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
    }

    /// <summary>Numeric up-down in the Data font.</summary>
    public class SzNumericUpDown : NumericUpDown
    {
        public SzNumericUpDown()
        {
            Font = FontMgr.getFont(FontMgr.FontType.Data);
        }
    }

    /// <summary>Date-time picker in the Data font.</summary>
    public class SzDateTimePicker : DateTimePicker
    {
        public SzDateTimePicker()
        {
            Font = FontMgr.getFont(FontMgr.FontType.Data);
        }
    }

    /// <summary>Tool tip; a key-shaped caption shows as its message.</summary>
    public class SzToolTip : ToolTip
    {
        public SzToolTip() { }

        public SzToolTip(IContainer pContainer) : base(pContainer) { }

        public new void SetToolTip(Control pControl, string pCaption)
        {
            base.SetToolTip(pControl, SzMsgText.Show(pCaption));
        }
    }
}
