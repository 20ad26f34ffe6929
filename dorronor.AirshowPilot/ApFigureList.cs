using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

using dorronor.Aerobatics;
using dorronor.AirshowPilotDataLib;
using sz.SimObjects;
using sz.UI;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// The figures of a flight program, one row each: number, thumbnail, name and maximum points.
    /// Also prints the program (FlightProgPrintDocument).
    /// </summary>
    [ToolboxBitmap(typeof(UserControl))]
    class ApFigureList : UserControl
    {
        /// <summary>
        /// Used on screen and on paper; its height is also the minimum printed line height.
        /// </summary>
        private static readonly Size ThumbSize = new Size(64, 32);

        private TableLayoutPanel tableFigures;
        private FlightEventBase currEvent;
        private FlightProgramInfoBase currFlightProg;
        private PrintDocument flightProgPrintDocument;
        private int printNextFigure;

        public ApFigureList()
        {
            tableFigures = new TableLayoutPanel();
            tableFigures.AutoSize = true;
            tableFigures.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Columns: number, thumbnail, name, maximum points.
            tableFigures.ColumnCount = 4;
            tableFigures.Location = new Point(0, 0);
            tableFigures.Margin = new Padding(0);
            Controls.Add(tableFigures);
        }

        /// <summary>The event or training of the program; its description heads the printout.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public FlightEventBase CurrEvent
        {
            get { return currEvent; }
            set { currEvent = value; }
        }

        /// <summary>The program shown; null shows no rows.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public FlightProgramInfoBase CurrFlightProg
        {
            get { return currFlightProg; }
            set
            {
                currFlightProg = value;
                // Rows are rebuilt at once; CurrEvent is not shown here and is read only when
                // printing.
                FillFigures();
            }
        }

        public string CurrCategoryText
        {
            get { return currFlightProg == null ? string.Empty : EnumMapping.GetToolTip(currFlightProg.FigureCategory); }
        }

        /// <summary>Installed name of the program's preferred aircraft, else its title.</summary>
        public string CurrPreferredAircraftName
        {
            get
            {
                string title = currFlightProg == null ? null : currFlightProg.PreferredAcftTitle;
                if (string.IsNullOrEmpty(title)) return string.Empty;
                // A title not installed in the simulator is shown as it is.
                if (AppData.FSAircraftList != null && AppData.FSAircraftList.ContainsKey(title))
                    return AppData.FSAircraftList[title].DisplayName;
                return title;
            }
        }

        public int CurrMaxPoints
        {
            get { return currFlightProg == null ? 0 : currFlightProg.MaxPoints; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public PrintDocument FlightProgPrintDocument
        {
            get
            {
                // Created once so that the handlers are attached only once.
                if (flightProgPrintDocument == null)
                {
                    flightProgPrintDocument = new PrintDocument();
                    // Reset at every print so that a reprint starts again with the header and the
                    // first figure.
                    flightProgPrintDocument.BeginPrint += (s, e) => printNextFigure = 0;
                    flightProgPrintDocument.PrintPage += FlightProgPrintDocument_PrintPage;
                }
                return flightProgPrintDocument;
            }
        }

        /// <summary>Prints the program on the printer chosen in FlightProgPrintDocument.PrinterSettings.</summary>
        public void Print()
        {
            // The name shown in the print queue.
            FlightProgPrintDocument.DocumentName = currFlightProg == null ? string.Empty : currFlightProg.FlightProgFilename;
            FlightProgPrintDocument.Print();
        }

        private string[] FigureTitles
        {
            get { return currFlightProg == null ? new string[0] : currFlightProg.AllFigureTitles; }
        }

        private static Image GetThumbnail(string pTitle)
        {
            // Null for a figure not installed; the PictureBox then stays empty and the printout
            // leaves the image out.
            if (AppData.FSAeroFigureList == null || !AppData.FSAeroFigureList.ContainsKey(pTitle)) return null;
            return AppData.FSAeroFigureList[pTitle].Image;
        }

        /// <summary>Maximum points of a figure; empty for a figure that AeroFigures does not know.</summary>
        private static string GetMaxPointsText(string pTitle)
        {
            // Any exception from the catalogue gives an empty cell, so one unknown title stops
            // neither the fill nor the printout.
            try
            {
                return AeroFigures.GetPointsMaxForFigure(pTitle).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        private void FillFigures()
        {
            // Suspended so the table is laid out once after all rows, not after each added
            // control.
            tableFigures.SuspendLayout();
            // Disposing a control also removes it from the table, so the collection is copied
            // before the loop.
            foreach (Control c in tableFigures.Controls.Cast<Control>().ToArray()) c.Dispose();
            tableFigures.RowStyles.Clear();
            string[] titles = FigureTitles;
            tableFigures.RowCount = titles.Length;
            for (int i = 0; i < titles.Length; i++)
            {
                tableFigures.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                tableFigures.Controls.Add(NewLabel((i + 1) + "."), 0, i);
                PictureBox pic = new PictureBox();
                pic.Size = ThumbSize;
                pic.SizeMode = PictureBoxSizeMode.Zoom;
                pic.Image = GetThumbnail(titles[i]);
                tableFigures.Controls.Add(pic, 1, i);
                tableFigures.Controls.Add(NewLabel(SimObjBase.GetDisplayName(titles[i])), 2, i);
                tableFigures.Controls.Add(NewLabel(GetMaxPointsText(titles[i])), 3, i);
            }
            tableFigures.ResumeLayout();
        }

        private static ApLabel NewLabel(string pText)
        {
            ApLabel label = new ApLabel();
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.Text = pText;
            return label;
        }

        /// <summary>
        /// Header (description, category, preferred aircraft, maximum points), then one line per
        /// figure; continues on the next page when the page is full.
        /// </summary>
        private void FlightProgPrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Font font = FontMgr.getFont(FontMgr.FontType.Print);
            // The taller of text and thumbnail plus 4; e.g. a font 15 high gives max(15, 32) + 4 =
            // 36.
            float lineHeight = Math.Max(font.GetHeight(e.Graphics), ThumbSize.Height) + 4;
            float x = e.MarginBounds.Left;
            float y = e.MarginBounds.Top;
            // The header is printed only on the first page: printNextFigure stays 0 only until the
            // first figure line.
            if (printNextFigure == 0)
            {
                using (Font bold = new Font(font, FontStyle.Bold))
                {
                    e.Graphics.DrawString(currEvent == null ? string.Empty : currEvent.Description, bold, Brushes.Black, x, y);
                }
                y += lineHeight;
                e.Graphics.DrawString(MsgMgr.getMsg("210FlightProgCategory") + " " + CurrCategoryText, font, Brushes.Black, x, y);
                // Category and aircraft lines advance by the text height only; the description and
                // the points line advance by a full figure line.
                y += font.GetHeight(e.Graphics);
                e.Graphics.DrawString(MsgMgr.getMsg("210PreferredAircraft") + " " + CurrPreferredAircraftName, font, Brushes.Black, x, y);
                y += font.GetHeight(e.Graphics);
                e.Graphics.DrawString(MsgMgr.getMsg("210PointsMax") + " " + CurrMaxPoints, font, Brushes.Black, x, y);
                y += lineHeight;
            }
            string[] titles = FigureTitles;
            // A figure line is printed only when it fits whole above the bottom margin.
            while (printNextFigure < titles.Length && y + lineHeight <= e.MarginBounds.Bottom)
            {
                string title = titles[printNextFigure];
                e.Graphics.DrawString((printNextFigure + 1) + ".", font, Brushes.Black, x, y);
                Image thumb = GetThumbnail(title);
                if (thumb != null)
                {
                    // Number at x, thumbnail at x + 40, name at x + 50 + 64 = x + 114.
                    e.Graphics.DrawImage(thumb, x + 40, y, ThumbSize.Width, ThumbSize.Height);
                }
                e.Graphics.DrawString(SimObjBase.GetDisplayName(title), font, Brushes.Black, x + 50 + ThumbSize.Width, y);
                e.Graphics.DrawString(GetMaxPointsText(title), font, Brushes.Black, e.MarginBounds.Right - 60, y);
                y += lineHeight;
                printNextFigure++;
            }
            // While figures remain another page follows; its PrintPage call skips the header.
            e.HasMorePages = printNextFigure < titles.Length;
        }
    }
}
