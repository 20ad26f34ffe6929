using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace sz.UI
{
    /// <summary>
    /// Dialog that shows the application's colours, each with a button to choose another and one to
    /// take its default. Colors holds the chosen values; they stay in the dialog after Cancel.
    /// </summary>
    public class SzDiaAppColors : SzForm
    {
        private Dictionary<ColorMgr.ColorType, Color> _colors = new Dictionary<ColorMgr.ColorType, Color>();
        private Dictionary<ColorMgr.ColorType, Color> _defaultColors = new Dictionary<ColorMgr.ColorType, Color>();
        private readonly TableLayoutPanel _table;
        private readonly ColorDialog _colorDialog = new ColorDialog();

        public SzDiaAppColors()
        {
            _table = SzDiaAppFrame.Build(this, SzDiaAppFrame.Msg("940ColorsTitle", "Colours"));
        }

        public Dictionary<ColorMgr.ColorType, Color> Colors
        {
            get { return _colors; }
            set
            {
                // This takes a copy, so the caller's dictionary sees no change until it reads
                // Colors again. Rows follow the enum value order.
                _colors = new Dictionary<ColorMgr.ColorType, Color>(value);
                SzDiaAppFrame.ClearRows(_table);
                foreach (ColorMgr.ColorType type in _colors.Keys.OrderBy(t => t))
                {
                    AddRow(type);
                }
            }
        }

        public Dictionary<ColorMgr.ColorType, Color> DefaultColors
        {
            get { return _defaultColors; }
            set { _defaultColors = new Dictionary<ColorMgr.ColorType, Color>(value); }
        }

        private void AddRow(ColorMgr.ColorType pType)
        {
            Panel sample = new Panel { BackColor = _colors[pType], BorderStyle = BorderStyle.FixedSingle, Height = 20 };
            SzDiaAppFrame.AddRow(_table, SzDiaAppFrame.Msg("941" + SzDiaAppFrame.Name(pType), SzDiaAppFrame.Name(pType)), sample,
                (s, e) =>
                {
                    _colorDialog.Color = _colors[pType];
                    if (_colorDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        _colors[pType] = _colorDialog.Color;
                        sample.BackColor = _colorDialog.Color;
                    }
                },
                (s, e) =>
                {
                    Color color;
                    // A type with no default leaves this button without effect.
                    if (_defaultColors.TryGetValue(pType, out color))
                    {
                        _colors[pType] = color;
                        sample.BackColor = color;
                    }
                });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _colorDialog.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Dialog that shows the application's fonts, each with a button to choose another and one to
    /// take its default. Fonts holds the chosen values; they stay in the dialog after Cancel.
    /// </summary>
    public class SzDiaAppFonts : SzForm
    {
        private Dictionary<FontMgr.FontType, Font> _fonts = new Dictionary<FontMgr.FontType, Font>();
        private Dictionary<FontMgr.FontType, Font> _defaultFonts = new Dictionary<FontMgr.FontType, Font>();
        private readonly TableLayoutPanel _table;
        private readonly FontDialog _fontDialog = new FontDialog();

        public SzDiaAppFonts()
        {
            _table = SzDiaAppFrame.Build(this, SzDiaAppFrame.Msg("940FontsTitle", "Fonts"));
        }

        public Dictionary<FontMgr.FontType, Font> Fonts
        {
            get { return _fonts; }
            set
            {
                // This takes a copy, as for colours, and rows follow the enum value order.
                _fonts = new Dictionary<FontMgr.FontType, Font>(value);
                SzDiaAppFrame.ClearRows(_table);
                foreach (FontMgr.FontType type in _fonts.Keys.OrderBy(t => t))
                {
                    AddRow(type);
                }
            }
        }

        public Dictionary<FontMgr.FontType, Font> DefaultFonts
        {
            get { return _defaultFonts; }
            set { _defaultFonts = new Dictionary<FontMgr.FontType, Font>(value); }
        }

        private void AddRow(FontMgr.FontType pType)
        {
            Label sample = new Label { AutoSize = true };
            ShowFont(sample, _fonts[pType]);
            SzDiaAppFrame.AddRow(_table, SzDiaAppFrame.Msg("942" + SzDiaAppFrame.Name(pType), SzDiaAppFrame.Name(pType)), sample,
                (s, e) =>
                {
                    _fontDialog.Font = _fonts[pType];
                    if (_fontDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        _fonts[pType] = _fontDialog.Font;
                        ShowFont(sample, _fontDialog.Font);
                    }
                },
                (s, e) =>
                {
                    Font font;
                    // A type with no default leaves this button without effect.
                    if (_defaultFonts.TryGetValue(pType, out font))
                    {
                        _fonts[pType] = font;
                        ShowFont(sample, font);
                    }
                });
        }

        private static void ShowFont(Label pSample, Font pFont)
        {
            pSample.Font = pFont;
            // A null font shows an empty text, otherwise name and size, e.g. "Arial 9".
            pSample.Text = pFont == null ? "" : pFont.Name + " " + pFont.SizeInPoints;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _fontDialog.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>Layout shared by SzDiaAppColors and SzDiaAppFonts: a table of rows above OK and Cancel.</summary>
    internal static class SzDiaAppFrame
    {
        internal static TableLayoutPanel Build(Form pForm, string pTitle)
        {
            pForm.Text = pTitle;
            pForm.FormBorderStyle = FormBorderStyle.FixedDialog;
            pForm.StartPosition = FormStartPosition.CenterParent;
            pForm.MinimizeBox = false;
            pForm.MaximizeBox = false;
            pForm.ShowInTaskbar = false;
            pForm.ClientSize = new Size(480, 360);

            // The columns are name, sample (takes the free width), Change and Default.
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = 4, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(8) };
            // The DialogResult on each button closes the modal dialog with that result.
            Button cancel = new Button { Text = Msg("940Cancel", "Cancel"), DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = Msg("940OK", "OK"), DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            pForm.AcceptButton = ok;
            pForm.CancelButton = cancel;

            // WinForms docks the control added last first. The buttons therefore take the bottom
            // before the table fills what is left.
            pForm.Controls.Add(table);
            pForm.Controls.Add(buttons);
            ClearRows(table);
            return table;
        }

        internal static void ClearRows(TableLayoutPanel pTable)
        {
            // Disposing a control removes it from the table, so index 0 always holds the next one.
            while (pTable.Controls.Count > 0)
            {
                pTable.Controls[0].Dispose();
            }
            pTable.RowStyles.Clear();
            pTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            pTable.RowCount = 1;
        }

        internal static void AddRow(TableLayoutPanel pTable, string pName, Control pSample, EventHandler pChange, EventHandler pDefault)
        {
            // The last row is an empty filler that takes the free height.
            int row = pTable.RowCount - 1;
            // Each row goes in before the filler: with two rows and the filler, RowCount is 3, the
            // new row takes index 2 and the filler moves to 3.
            pTable.RowStyles.Insert(row, new RowStyle(SizeType.AutoSize));
            pTable.RowCount++;
            pSample.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            Button change = new Button { Text = Msg("940Change", "Change..."), AutoSize = true };
            Button reset = new Button { Text = Msg("940Default", "Default"), AutoSize = true };
            change.Click += pChange;
            reset.Click += pDefault;
            pTable.Controls.Add(new Label { Text = pName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            pTable.Controls.Add(pSample, 1, row);
            pTable.Controls.Add(change, 2, row);
            pTable.Controls.Add(reset, 3, row);
        }

        /// <summary>The message of the key, or the fallback text where the message files lack it.</summary>
        internal static string Msg(string pKey, string pFallback)
        {
            string text = MsgMgr.getMsg(pKey);
            // A result equal to the key counts as missing.
            return text == pKey ? pFallback : text;
        }

        /// <summary>The first declared name of an enum value (an alias shares the value of an earlier name).</summary>
        internal static string Name(Enum pValue)
        {
            FieldInfo field = pValue.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => f.GetValue(null).Equals(pValue));
            // ToString is the fallback when no field holds the value, e.g. a combined flags value.
            return field == null ? pValue.ToString() : field.Name;
        }
    }
}
