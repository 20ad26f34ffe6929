/*
 * Configures a read-only, full-row-select grid that builds its own columns from a chosen layout,
 * shows enum-valued cells as icons with tooltips, and can tint itself from one base colour.
 * Setting ApColumnSequence clears the columns and calls one of the SetupColumns* methods, which
 * build columns through the Create*Column helpers; each column's Name equals its DataPropertyName.
 * When a cell is formatted, OnCellFormatting swaps known enum values for icons. When a cell is
 * painted, OnCellPainting draws the header gradient and, through PaintIcon, replaces rank numbers
 * with award icons in the columns named Rank, BestRank and RankSeason. ApBaseColor is shared state
 * read by the header painting and pushed into the cell styles when it is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using dorronor.AirshowPilotDataLib;
using static dorronor.Aerobatics.AeroFigures;
using dorronor.BglAnalyser;
using sz.UI;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// Shows the standard DataGridView bitmap for this control in the designer toolbox.
    /// </summary>
    [ToolboxBitmap(typeof(DataGridView))]
    public class ApDataGridViewBase : SzDataGridView
    {
        /// <summary>
        /// Selects which SetupColumns* method builds the columns; None leaves the grid with no
        /// columns.
        /// </summary>
        public enum ColumnSequenceType
        {
            None,
            Event,
            Training,
            MyFlightTraining,
            MyFlightEvent,
            RankingOnline,
            Ranking,
            SeasonRanking,
            FlightEvaluation,
        }
        /// <summary>
        /// Matches the DefaultValue attribute on ApColumnSequence and the zero value of a new
        /// instance's field.
        /// </summary>
        public const ColumnSequenceType DefColumnSequenceType = ColumnSequenceType.None;

        /// <summary>
        /// SetupColumns applies this to DefaultCellStyle before each rebuild, giving every cell 4
        /// pixels of padding on the left and right.
        /// </summary>
        protected static Padding ApDefaultPadding = new Padding(4, 0, 4, 0);
        /// <summary>
        /// Right-aligned cell text stops 20 pixels before the right edge, while the header text
        /// runs to the edge with no right padding.
        /// </summary>
        private static Padding ApPaddingRightAligned = new Padding(4, 0, 20, 0);
        private static Padding ApPaddingRightAlignedHeader = new Padding(4, 0, 0, 0);
        /// <summary>
        /// Source size of the thumbnails; multiplied by ThumbNailZoomFactor it gives the thumbnail
        /// column width and the row height in the FlightEvaluation layout.
        /// </summary>
        private const int ThumbNailsOrigWidth = 256;
        private const int ThumbNailsOrigHeight = 128;
        /// <summary>
        /// Read only while columns are being built, so changing it later does not resize columns
        /// that already exist. At 0.25 a thumbnail cell is 64 by 32 pixels.
        /// </summary>
        public static float ThumbNailZoomFactor = 0.25f;

        /// <summary>
        /// Backing field for ApColumnSequence; starts as None, so a first assignment of None
        /// returns early and builds nothing.
        /// </summary>
        private ColumnSequenceType columnSequence;
        /// <summary>
        /// Color.Empty means no tint: OnCellPainting then leaves header painting to the base class.
        /// </summary>
        private Color baseColor = Color.Empty;

        /// <summary>
        /// Protected, so only derived grids are created; it sets the fixed behaviour that the
        /// hidden properties below keep out of the designer.
        /// </summary>
        protected ApDataGridViewBase()
            : base()
        {
            //Design-Eigenschaften:
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            // Columns come only from SetupColumns, not from the bound data source.
            AutoGenerateColumns = false;
            // Lets the header row grow when localized header texts are taller.
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // Needed so the header cell colours and the gradient painted in OnCellPainting are not
            // replaced by the visual-styles header look.
            EnableHeadersVisualStyles = false;
            ReadOnly = true;
            RowHeadersVisible = false;
            // Selecting whole rows goes together with OnRowPrePaint removing the focus part, so no
            // single cell is outlined.
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Tab moves focus to the next control instead of moving between cells.
            StandardTab = true;
        }

        /// <summary>
        /// Runs after data binding supplies a value and before painting. The cell's tooltip is set
        /// here as a side effect, so the tooltip follows the value the row shows.
        /// </summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            // Null values stay null; icon columns set NullValue to null, so such cells paint
            // empty.
            if (e.Value == null) return;

            // The cell is looked up to write its tooltip; the event arguments carry only the value
            // and the style.
            DataGridViewCell lCell = this[e.ColumnIndex, e.RowIndex];

            //Typabhängig Icon und tooltip neu setzen
            if (e.Value.GetType() == typeof(FlightEventOnOffline.EventStatus))
            {
                // Each branch compares the exact runtime type, so at most one branch runs; a value
                // of any other type keeps its value and the cell keeps its tooltip. Every branch
                // asks EnumMapping for both the tooltip and the icon of the same value.
                FlightEventOnOffline.EventStatus status = (FlightEventOnOffline.EventStatus)e.Value;
                lCell.ToolTipText = EnumMapping.GetToolTip(status);
                e.Value = EnumMapping.GetIcon(status);
            }
            else if (e.Value.GetType() == typeof(FlightEventBase.IsNewStatus))
            {
                FlightEventBase.IsNewStatus isNew = (FlightEventBase.IsNewStatus)e.Value;
                lCell.ToolTipText = EnumMapping.GetToolTip(isNew);
                e.Value = EnumMapping.GetIcon(isNew);
            }
            else if (e.Value.GetType() == typeof(Category))
            {
                Category cat = (Category)e.Value;
                lCell.ToolTipText = EnumMapping.GetToolTip(cat);
                e.Value = EnumMapping.GetIcon(cat);
            }
            else if (e.Value.GetType() == typeof(FlightEventOnOffline.OnOffline))
            {
                FlightEventOnOffline.OnOffline onOffline = (FlightEventOnOffline.OnOffline)e.Value;
                lCell.ToolTipText = EnumMapping.GetToolTip(onOffline);
                e.Value = EnumMapping.GetIcon(onOffline);
            }
            else if (e.Value.GetType() == typeof(FlightFlownBase.FlightLogDirExist))
            {
                FlightFlownBase.FlightLogDirExist flightLogDirExist = (FlightFlownBase.FlightLogDirExist)e.Value;
                lCell.ToolTipText = EnumMapping.GetToolTip(flightLogDirExist);
                e.Value = EnumMapping.GetIcon(flightLogDirExist);
            }
            else if (e.Value.GetType() == typeof(FlightFlownByMe.CompetitionOrTraining))
            {
                FlightFlownByMe.CompetitionOrTraining compOrTrain = (FlightFlownByMe.CompetitionOrTraining)e.Value;
                lCell.ToolTipText = EnumMapping.GetToolTip(compOrTrain);
                e.Value = EnumMapping.GetIcon(compOrTrain);
            }
            else if (e.Value.GetType() == typeof(FlightFlownByUser.FlightResultSummary))
            {
                FlightFlownByUser.FlightResultSummary result = (FlightFlownByUser.FlightResultSummary)e.Value;
                lCell.ToolTipText = EnumMapping.GetToolTip(result);
                e.Value = EnumMapping.GetIcon(result);
            }
            else if (e.Value.GetType() == typeof(FlightFlownByUser.Award))
            {
                FlightFlownByUser.Award award = (FlightFlownByUser.Award)e.Value;
                lCell.ToolTipText = EnumMapping.GetToolTip(award);
                e.Value = EnumMapping.GetIcon(award);
            }
            else if (e.Value.GetType() == typeof(FlightFlownBest.IsMyFlight))
            {
                FlightFlownBest.IsMyFlight isMyFlight = (FlightFlownBest.IsMyFlight)e.Value;
                lCell.ToolTipText = EnumMapping.GetToolTip(isMyFlight);
                e.Value = EnumMapping.GetIcon(isMyFlight);
            }
            else if (e.Value.GetType() == typeof(SeasonRank.IsMyRank))
            {
                SeasonRank.IsMyRank isMyRank = (SeasonRank.IsMyRank)e.Value;
                lCell.ToolTipText = EnumMapping.GetToolTip(isMyRank);
                e.Value = EnumMapping.GetIcon(isMyRank);
            }
            else if (e.Value.GetType() == typeof(FlightFlownByMe.Uploaded))
            {
                FlightFlownByMe.Uploaded upl = (FlightFlownByMe.Uploaded)e.Value;
                lCell.ToolTipText = EnumMapping.GetToolTip(upl);
                e.Value = EnumMapping.GetIcon(upl);
            }
            if (e.Value is Icon) e.Value = ((Icon)e.Value).ToBitmap(); // Mono's image cells paint Images only (ValuesAreIcons has no effect there)
        }

        //Verhindert einen Rahmen um die selektierten Zellen
        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            base.OnRowPrePaint(e);
            // Clearing the Focus flag removes only the focus rectangle; background, selection and
            // content still paint for every cell in the row.
            e.PaintParts = e.PaintParts & ~DataGridViewPaintParts.Focus;
        }

        //Icons für Awards
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            // The base handler runs first, so subscribers to CellPainting see the event before
            // this custom drawing.
            base.OnCellPainting(e);

            //Färben
            if (ApBaseColor != Color.Empty && e.RowIndex == -1)
            {
                // The header branch covers every cell with RowIndex -1, including the top-left
                // corner cell. The brush runs vertically from the base colour lightened by 1.8 at
                // the top to the base colour itself at the bottom.
                using (Brush brush = new LinearGradientBrush(e.CellBounds, ControlPaint.Light(ApBaseColor, 1.8f), ApBaseColor,
                    LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, e.CellBounds);
                }
                // Background is left out of the paint parts so the gradient just drawn stays
                // visible under the border and header text.
                e.Paint(e.ClipBounds,
                    DataGridViewPaintParts.Border | 
                    DataGridViewPaintParts.ContentBackground |
                    DataGridViewPaintParts.ContentForeground | 
                    DataGridViewPaintParts.ErrorIcon | 
                    DataGridViewPaintParts.Focus | 
                    DataGridViewPaintParts.SelectionBackground);
                // Handled stops the default header painting, which would otherwise cover the
                // gradient.
                e.Handled = true;
            }
            //Awards
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            // Header and corner cells stop at the return above, so the rank checks only see data
            // cells. Rank and BestRank columns are created by the Event, MyFlightEvent, Ranking
            // and RankingOnline layouts, so the column names used here must stay equal to the
            // property names given there.
            if ( e.Value is Int32 && (this.Columns[e.ColumnIndex].Name=="Rank" || this.Columns[e.ColumnIndex].Name=="BestRank") )  
            {
                Int32 lRank = (Int32)e.Value;
                // A rank without an award returns None, and the cell then paints normally and
                // shows the rank number.
                FlightFlownByUser.Award award = FlightFlownByUser.GetAwardForRank(lRank);
                if (award != FlightFlownByUser.Award.None)
                {
                    // With an award the icon takes the place of the number.
                    PaintIcon(e, EnumMapping.GetIcon(award), EnumMapping.GetToolTip(award));
                }
            }
            else if (e.Value is Int32 && this.Columns[e.ColumnIndex].Name == "RankSeason")
            {
                Int32 lRank = (Int32)e.Value;
                // Same as above for the season ranking layout, with its own rank-to-enum mapping
                // and icons.
                SeasonRank.Rank award = SeasonRank.GetRankAsEnum(lRank);
                if (award != SeasonRank.Rank.None)
                {
                    PaintIcon(e, EnumMapping.GetIcon(award), EnumMapping.GetToolTip(award));
                }
            }

        }
        /// <summary>
        /// Draws the icon centred in a data cell in place of its text, and sets the cell's tooltip
        /// while painting.
        /// </summary>
        private void PaintIcon(DataGridViewCellPaintingEventArgs e, Icon pIcon, string pToolTipText)
        {
            DataGridViewCell lCell = this[e.ColumnIndex, e.RowIndex];
            lCell.ToolTipText = pToolTipText;
            // Centring example: a 40-pixel-wide cell and a 16-pixel icon give an offset of (40 -
            // 16) / 2 = 12. An icon wider than the cell gets offset 0, so it starts at the left
            // edge.
            Int32 X = e.CellBounds.X + Math.Max((e.CellBounds.Width - pIcon.Width) / 2, 0);
            Int32 Y = e.CellBounds.Y + Math.Max((e.CellBounds.Height - pIcon.Height) / 2, 0);
            Rectangle lRec = new Rectangle(new Point(X, Y), pIcon.Size);
            // Paints background, border and selection but not the content, so the rank number does
            // not show under the icon.
            e.Paint(e.CellBounds, e.PaintParts & ~DataGridViewPaintParts.ContentForeground);
            e.Graphics.DrawIconUnstretched(pIcon,lRec); //Thumbnail: Das Gesamtbild soll erhalten bleiben
            // Handled tells the grid not to paint the cell again over the icon.
            e.Handled = true;
        }
        #region Versteckte Properties

        /// <summary>
        /// This and the other properties in this region hide base properties with new, so they do
        /// not appear in the property grid and are not written to the designer file; the values set
        /// in the constructor then remain in effect.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public bool AllowUserToAddRows
        {
            get { return base.AllowUserToAddRows; }
            set { base.AllowUserToAddRows = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public bool AllowUserToDeleteRows
        {
            get { return base.AllowUserToDeleteRows; }
            set { base.AllowUserToDeleteRows = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public bool AllowUserToResizeRows
        {
            get { return base.AllowUserToResizeRows; }
            set { base.AllowUserToResizeRows = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public bool AutoGenerateColumns
        {
            get { return base.AutoGenerateColumns; }
            set { base.AutoGenerateColumns = value; }
        }
        /// <summary>
        /// RefreshProperties.All is kept from the base property so the designer re-reads dependent
        /// properties when this value changes.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public DataGridViewColumnHeadersHeightSizeMode ColumnHeadersHeightSizeMode
        {
            get { return base.ColumnHeadersHeightSizeMode; }
            set { base.ColumnHeadersHeightSizeMode = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public bool EnableHeadersVisualStyles
        {
            get { return base.EnableHeadersVisualStyles; }
            set { base.EnableHeadersVisualStyles = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public bool ReadOnly
        {
            get { return base.ReadOnly; }
            set { base.ReadOnly = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public bool RowHeadersVisible
        {
            get { return base.RowHeadersVisible; }
            set { base.RowHeadersVisible = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public DataGridViewSelectionMode SelectionMode
        {
            get { return base.SelectionMode; }
            set { base.SelectionMode = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public bool StandardTab
        {
            get { return base.StandardTab; }
            set { base.StandardTab = value; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Assigning a different value rebuilds all columns at run time; existing columns and their
        /// settings are dropped.
        /// </summary>
        [DefaultValue(ColumnSequenceType.None)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Legt die Reihenfolge und Gestaltung der Spalten im DataGridView fest")]
        public ColumnSequenceType ApColumnSequence
        {
            get { return this.columnSequence; }
            set
            {
                // Assigning the current value does nothing, so columns are not rebuilt twice.
                if (columnSequence == value) return;
                this.columnSequence = value;
                // In the designer the columns are not built, so only the chosen sequence is
                // stored.
                if (!DesignMode) SetupColumns();
            }
        }
        /// <summary>
        /// Hidden from the designer, so it is set in code. Setting it changes three cell styles at
        /// once and the header gradient painted in OnCellPainting.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color ApBaseColor
        {
            get { return this.baseColor; }
            set
            {
                if (baseColor == value) return;
                this.baseColor = value;
                // Selected rows use the base colour lightened by 1.35, alternating rows by 1.7, so
                // alternating rows are paler than the selection.
                DefaultCellStyle.SelectionBackColor = ControlPaint.Light(ApBaseColor, 1.35f);
                GridColor = ApBaseColor;
                AlternatingRowsDefaultCellStyle.BackColor = ControlPaint.Light(ApBaseColor, 1.7f);
            }
        }
        #endregion
        
        #region Column-Sequence

        /// <summary>
        /// Always clears the columns first, so the chosen layout is rebuilt from scratch and
        /// earlier columns do not remain.
        /// </summary>
        private void SetupColumns()
        {
            Columns.Clear();
            // The shared padding is reset on each rebuild; right-aligned columns override it in
            // their own cell style.
            DefaultCellStyle.Padding = ApDefaultPadding;
            switch (this.ApColumnSequence)
            {
                // None only clears the grid.
                case ColumnSequenceType.None:
                    break;
                case ColumnSequenceType.Event:
                    SetupColumnsEvent();
                    break;
                case ColumnSequenceType.Training:
                    SetupColumnsTraining();
                    break;
                case ColumnSequenceType.MyFlightTraining:
                    SetupColumnsMyFlightTraining();
                    break;
                case ColumnSequenceType.MyFlightEvent:
                    SetupColumnsMyFlightEvent();
                    break;
                case ColumnSequenceType.Ranking:
                    SetupColumnsRanking();
                    break;
                case ColumnSequenceType.RankingOnline:
                    SetupColumnsRankingOnline();
                    break;
                case ColumnSequenceType.SeasonRanking:
                    SetupColumnsSeasonRanking();
                    break;
                case ColumnSequenceType.FlightEvaluation:
                    SetupColumnsFlightEvaluation();
                    break;
            }
        }
        /// <summary>
        /// Event list layout. The Description column fills the remaining width; the three icon
        /// columns keep 24 pixels each; BestRank can show an award icon in OnCellPainting.
        /// </summary>
        private void SetupColumnsEvent()
        {
            DataGridViewColumn lColumn = null;

            lColumn = CreateTextBoxColumn("DateTimeLocal", MsgMgr.getMsg("040DateTime"));
            // "g" formats as short date plus short time in the current culture.
            lColumn.DefaultCellStyle.Format = "g";
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumn("LocICAO", MsgMgr.getMsg("040Icao"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumn("LocAirport", MsgMgr.getMsg("040Airport"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumn("Description", MsgMgr.getMsg("040Description"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Columns.Add(lColumn);

            // Empty header text: the column header stays blank and its meaning comes from the
            // column tooltip.
            lColumn = CreateIconColumn("OnOfflineFlag", "", MsgMgr.getMsg("040OnOfflineToolTip"));
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("Status", "", MsgMgr.getMsg("040StatusToolTip"));
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("NewStatus", "", MsgMgr.getMsg("040IsNewStatusToolTip"));
            this.Columns.Add(lColumn);

            // "N0" shows whole numbers with group separators, so 12345.6 is shown as 12,346 in an
            // English culture.
            lColumn = CreateTextBoxColumnRightAligned("BestPointsAttended", MsgMgr.getMsg("040Rating"), MsgMgr.getMsg("040RatingToolTip"));
            lColumn.DefaultCellStyle.Format = "N0";
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Columns.Add(lColumn);

            // Centred, so an award icon drawn by PaintIcon and a plain rank number line up in the
            // same column.
            lColumn = CreateTextBoxColumnCentered("BestRank", MsgMgr.getMsg("040Rank"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Columns.Add(lColumn);

        }
        /// <summary>
        /// Training list layout: Name and Description share the remaining width, and two icon
        /// columns show category and new status.
        /// </summary>
        private void SetupColumnsTraining()
        {
            DataGridViewColumn lColumn = null;

            lColumn = CreateTextBoxColumn("Name", MsgMgr.getMsg("044Name"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumn("Description", MsgMgr.getMsg("044Description"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("FigureCategory", "", MsgMgr.getMsg("044CategoryToolTip"));
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("NewStatus", "", MsgMgr.getMsg("044IsNewStatusToolTip"));
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumnRightAligned("NrMyFlights", MsgMgr.getMsg("044NrMyFlights"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumnRightAligned("BestPoints", MsgMgr.getMsg("044Rating"), MsgMgr.getMsg("044RatingToolTip"));
            lColumn.DefaultCellStyle.Format = "N0";
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Columns.Add(lColumn);

        }
        /// <summary>
        /// Own-flights layout for training flights. It has no Rank column, so no award icons appear
        /// here.
        /// </summary>
        private void SetupColumnsMyFlightTraining()
        {
            DataGridViewColumn lColumn = null;

            lColumn = CreateTextBoxColumn("DateTimeLocal", MsgMgr.getMsg("041DateTime"));
            lColumn.DefaultCellStyle.Format = "g";
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Columns.Add(lColumn);

            // Shown unformatted; the value arrives as the bound property gives it.
            lColumn = CreateTextBoxColumn("DurationSec", MsgMgr.getMsg("041Duration"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumn("AircraftDisplayName", MsgMgr.getMsg("041Aircraft"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("FlightSummary", "", MsgMgr.getMsg("041FlightSummaryToolTip"));
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumnRightAligned("PointsGot", MsgMgr.getMsg("041Rating"));
            lColumn.DefaultCellStyle.Format = "N0";
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("FlightLogDirExistFlag", "", MsgMgr.getMsg("041FlightLogDirExistToolTip"));
            this.Columns.Add(lColumn);

        }
        /// <summary>
        /// Own-flights layout for event flights. It adds category, competition and upload icons,
        /// and its Rank column is one of the columns named in OnCellPainting.
        /// </summary>
        private void SetupColumnsMyFlightEvent()
        {
            DataGridViewColumn lColumn = null;

            lColumn = CreateTextBoxColumn("DateTimeLocal", MsgMgr.getMsg("041DateTime"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            lColumn.DefaultCellStyle.Format = "g";
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumn("DurationSec", MsgMgr.getMsg("041Duration"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("FigureCategory", "", MsgMgr.getMsg("041CategoryToolTip"));
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("CompetitionFlag", "", MsgMgr.getMsg("041CompetitionToolTip"));
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumn("AircraftDisplayName", MsgMgr.getMsg("041Aircraft"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("UploadFlag", "", MsgMgr.getMsg("041UploadToolTip"));
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("FlightSummary", "", MsgMgr.getMsg("041FlightSummaryToolTip"));
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumnRightAligned("PointsGot", MsgMgr.getMsg("041Rating"));
            lColumn.DefaultCellStyle.Format = "N0";
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Columns.Add(lColumn);

            // The name "Rank" is what makes OnCellPainting replace award ranks with icons in this
            // column.
            lColumn = CreateTextBoxColumnCentered("Rank", MsgMgr.getMsg("041Rank"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("FlightLogDirExistFlag", "", MsgMgr.getMsg("041FlightLogDirExistToolTip"));
            this.Columns.Add(lColumn);


        }

        /// <summary>
        /// Ranking layout: rank and points size to their header text, and the user name takes the
        /// rest.
        /// </summary>
        private void SetupColumnsRanking()
        {
            DataGridViewColumn lColumn = null;

            lColumn = CreateTextBoxColumnCentered("Rank", MsgMgr.getMsg("043Rank"));
            // ColumnHeader sizing takes its width from the header text alone, so values wider than
            // the header can be cut off.
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumnRightAligned("PointsGot", MsgMgr.getMsg("043Rating"));
            lColumn.DefaultCellStyle.Format = "N0";
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("IsMyFlightFlag", "", MsgMgr.getMsg("043IsMyFlightToolTip"));
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumn("UserName", MsgMgr.getMsg("043UserName"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Columns.Add(lColumn);
        }
        /// <summary>
        /// Same first four columns as the ranking layout, then duration, aircraft and log-folder
        /// icon. UserName and AircraftDisplayName both fill, so they share the remaining width.
        /// </summary>
        private void SetupColumnsRankingOnline()
        {
            DataGridViewColumn lColumn = null;

            lColumn = CreateTextBoxColumnCentered("Rank", MsgMgr.getMsg("043Rank"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumnRightAligned("PointsGot", MsgMgr.getMsg("043Rating"));
            lColumn.DefaultCellStyle.Format = "N0";
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("IsMyFlightFlag", "", MsgMgr.getMsg("043IsMyFlightToolTip"));
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumn("UserName", MsgMgr.getMsg("043UserName"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumn("DurationSec", MsgMgr.getMsg("043Duration"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumn("AircraftDisplayName", MsgMgr.getMsg("043Aircraft"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("FlightLogDirExistFlag", "", MsgMgr.getMsg("043FlightLogDirExistToolTip"));
            this.Columns.Add(lColumn);
        }
        /// <summary>
        /// Season ranking layout; uses the RankSeason column name that OnCellPainting checks for
        /// season rank icons.
        /// </summary>
        private void SetupColumnsSeasonRanking()
        {
            DataGridViewColumn lColumn = null;

            // RankSeason is matched by name in OnCellPainting, which maps it through SeasonRank
            // rather than FlightFlownByUser.
            lColumn = CreateTextBoxColumnCentered("RankSeason", MsgMgr.getMsg("045Rank"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumnRightAligned("PointsInSeason", MsgMgr.getMsg("045Points"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Columns.Add(lColumn);

            lColumn = CreateIconColumn("IsMyRankFlag", "", MsgMgr.getMsg("045IsMyFlightToolTip"));
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumn("UserName", MsgMgr.getMsg("045UserName"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Columns.Add(lColumn);
        }
        /// <summary>
        /// Flight evaluation layout with one thumbnail per row; it changes the row template and the
        /// row sizing mode before adding columns.
        /// </summary>
        private void SetupColumnsFlightEvaluation()
        {
            DataGridViewColumn lColumn = null;

            // Row height 128 * 0.25 = 32 pixels at the default zoom factor, the same height as the
            // thumbnail.
            this.RowTemplate.Height = (Int32)(ThumbNailsOrigHeight * ThumbNailZoomFactor);
            // Row auto-sizing is switched off so rows keep the template height and are not grown
            // or shrunk to their contents.
            this.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;

            lColumn = CreateTextBoxColumn("Figure", MsgMgr.getMsg("042Figure"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.Columns.Add(lColumn);

            // The thumbnail column gets an empty header text.
            lColumn = CreateThumbNailColumn("ThumbImage", "");
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumnRightAligned("PointsxOfy", MsgMgr.getMsg("042Points"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.Columns.Add(lColumn);

            lColumn = CreateTextBoxColumn("Remark", MsgMgr.getMsg("042Remark"));
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Columns.Add(lColumn);
        }
        #endregion

        #region Spaltentypen
        /// <summary>
        /// The overloads without a tooltip pass null, which the full overload skips.
        /// </summary>
        private DataGridViewTextBoxColumn CreateTextBoxColumn(string pPropertyName, string pHeaderText)
        {
            return CreateTextBoxColumn(pPropertyName, pHeaderText, null);
        }
        /// <summary>
        /// Plain left-aligned text column; every other text column builder starts from this one.
        /// </summary>
        private DataGridViewTextBoxColumn CreateTextBoxColumn(string pPropertyName, string pHeaderText, string pToolTipText)
        {
            DataGridViewTextBoxColumn lColumn = new DataGridViewTextBoxColumn();
            lColumn.DataPropertyName = pPropertyName;
            // Name is copied from the property name, and the painting code finds the rank columns
            // through this name.
            lColumn.Name = lColumn.DataPropertyName;
            lColumn.HeaderText = pHeaderText;
            if (!String.IsNullOrEmpty(pToolTipText))
            {
                lColumn.ToolTipText = pToolTipText;
            }
            return lColumn;
        }
        private DataGridViewTextBoxColumn CreateTextBoxColumnRightAligned(string pPropertyName, string pHeaderText)
        {
            return CreateTextBoxColumnRightAligned(pPropertyName, pHeaderText, null);
        }
        /// <summary>
        /// Right-aligned text column for numbers: header and cells align right, each with its own
        /// padding.
        /// </summary>
        private DataGridViewTextBoxColumn CreateTextBoxColumnRightAligned(string pPropertyName, string pHeaderText, string pToolTipText)
        {
            // Built without the tooltip, which is added below, so the result matches the plain
            // overload plus alignment and padding.
            DataGridViewTextBoxColumn lColumn = CreateTextBoxColumn(pPropertyName, pHeaderText);
            lColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            lColumn.HeaderCell.Style.Padding = ApPaddingRightAlignedHeader;
            lColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            lColumn.DefaultCellStyle.Padding = ApPaddingRightAligned;
            if (!String.IsNullOrEmpty(pToolTipText))
            {
                lColumn.ToolTipText = pToolTipText;
            }
            return lColumn;
        }
        private DataGridViewTextBoxColumn CreateTextBoxColumnCentered(string pPropertyName, string pHeaderText)
        {
            return CreateTextBoxColumnCentered(pPropertyName, pHeaderText, null);
        }
        /// <summary>
        /// Centred text column; the padding from DefaultCellStyle is kept.
        /// </summary>
        private DataGridViewTextBoxColumn CreateTextBoxColumnCentered(string pPropertyName, string pHeaderText, string pToolTipText)
        {
            DataGridViewTextBoxColumn lColumn = CreateTextBoxColumn(pPropertyName, pHeaderText);
            lColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            lColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            if (!String.IsNullOrEmpty(pToolTipText))
            {
                lColumn.ToolTipText = pToolTipText;
            }
            return lColumn;
        }
        private DataGridViewImageColumn CreateIconColumn(string pPropertyName, string pHeaderText)
        {
            return CreateIconColumn(pPropertyName, pHeaderText, null);
        }
        /// <summary>
        /// Small image column for the icons produced by OnCellFormatting; its fixed 24-pixel width
        /// fits one small icon.
        /// </summary>
        private DataGridViewImageColumn CreateIconColumn(string pPropertyName, string pHeaderText, string pToolTipText)
        {
            DataGridViewImageColumn lColumn = new DataGridViewImageColumn();
            lColumn.DataPropertyName = pPropertyName;
            lColumn.Name = lColumn.DataPropertyName;
            lColumn.HeaderText = pHeaderText;
            // Marks values as icons for the grid; OnCellFormatting still turns each Icon into a
            // Bitmap before painting.
            lColumn.ValuesAreIcons = true;
            lColumn.DefaultCellStyle.NullValue = null; //Wegen OnCellFormatting-Event
            // No auto-sizing, so Fill and DisplayedCells settings of other columns never resize
            // icon columns.
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            lColumn.Width = 24;
            if (!String.IsNullOrEmpty(pToolTipText))
            {
                lColumn.ToolTipText = pToolTipText;
            }
            return lColumn;
        }
        private DataGridViewImageColumn CreateThumbNailColumn(string pPropertyName, string pHeaderText)
        {
            return CreateThumbNailColumn(pPropertyName, pHeaderText, null);
        }
        /// <summary>
        /// Image column for thumbnails. Values are already images, so ValuesAreIcons is false.
        /// </summary>
        private DataGridViewImageColumn CreateThumbNailColumn(string pPropertyName, string pHeaderText, string pToolTipText)
        {
            DataGridViewImageColumn lColumn = new DataGridViewImageColumn();
            lColumn.DataPropertyName = pPropertyName;
            lColumn.Name = lColumn.DataPropertyName;
            lColumn.HeaderText = pHeaderText;
            lColumn.ValuesAreIcons = false;
            lColumn.DefaultCellStyle.NullValue = null; //Wegen OnCellFormatting-Event
            lColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            // Zoom scales the image to fit the cell and keeps its aspect ratio; a 256 by 128
            // source in a 64 by 32 cell fills it exactly.
            lColumn.ImageLayout =DataGridViewImageCellLayout.Zoom;
            // 256 * 0.25 = 64 pixels at the default zoom factor; the row height uses the same
            // factor, so the cell keeps the 2:1 shape of the source.
            lColumn.Width = (Int32)(ThumbNailsOrigWidth * ThumbNailZoomFactor);
            if (!String.IsNullOrEmpty(pToolTipText))
            {
                lColumn.ToolTipText = pToolTipText;
            }
            return lColumn;
        }
        #endregion

    }
}
