/*
 * Shows the evaluation of one flight, either as a disqualification notice or as a grid with one
 * row per figure result followed by a total. Everything is driven by assigning CurrFlight. The
 * setter sets which playback button is visible and whether it is enabled, then ShowEvaluation
 * branches on the flight summary into ShowEvalDisqualified or ShowEvalValid. Each of those two
 * methods makes its own panel visible and hides the other. The constructor points
 * SimObjBase.fsSimObjList at the application's figure list, where each row later finds its
 * thumbnail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using dorronor.AirshowPilotEvalLib;
using dorronor.AirshowPilotDataLib;
using sz.SimObjects;
using sz.FSSimObjects;
using sz.UI;
using sz.Utils;
using dorronor.Aerobatics;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// User control with two views on one flight: a disqualification notice or a grid of per-figure
    /// results. Setting CurrFlight is what refreshes it.
    /// </summary>
    class CntlFlightEvaluation : CntlBase
    {
        #region Members
        /// <summary>
        /// Stored and returned through CurrEvent; the display methods here never read it.
        /// </summary>
        private FlightEventBase currEvent;
        /// <summary>
        /// Backing field of CurrFlight, compared in the setter so that an unchanged flight skips
        /// the refresh.
        /// </summary>
        private FlightFlownByUser currFlight;
        private struct EvalLine
        {
            /// <summary>
            /// Raw figure key; the constructor derives both the display name and the thumbnail from
            /// it.
            /// </summary>
            private string figureTitle;
            private string figure;
            private string points;
            private string remark;
            private Image thumbImage;
            /// <summary>
            /// Builds one grid row. The figure title is resolved to a display name and thumbnail
            /// here, so the grid only reads the getters.
            /// </summary>
            public EvalLine(string pFigureTitle, string pPoints, string pRemark)
            {
                figureTitle = pFigureTitle;
                // The Figure column shows this resolved name, not the raw title.
                figure = SimObjBase.GetDisplayName(figureTitle);
                points = pPoints;
                remark = pRemark;
                // Any failure looking up the figure image leaves the row without a thumbnail
                // instead of breaking the whole list.
                try
                {
                    // The filename lookup works as a guard: the Image is read from fsSimObjList
                    // under the same title only when a filename exists.
                    string fn = SimObjBase.GetImgFilename(figureTitle);
                    if (!String.IsNullOrEmpty(fn)) // no exception would be thrown if filename is null or empty
                        thumbImage = SimObjBase.fsSimObjList[figureTitle].Image;
                    else
                        thumbImage = null;
                }
                catch
                {
                    thumbImage = null;
                }
            }
            public string Figure { get { return figure; } }
            /// <summary>
            /// Holds the already formatted "300Points" message text, not the raw numbers.
            /// </summary>
            public string PointsxOfy { get { return points; } }
            public string Remark { get { return remark; } }
            public Image ThumbImage { get { return thumbImage; } }
        }
        #endregion
        public CntlFlightEvaluation()
        {
            InitializeComponent();
            // Set once here. Only the outer disqualification panel and the grid follow later base
            // colour changes.
            tableLayoutPanelDisqual.BackColor = ColorMgr.getColor(ColorMgr.ColorType.paper);
            // The previous cursor is saved so it can be put back once the figure list has been
            // assigned under a wait cursor.
            Cursor c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            // Must run before any EvalLine is built, because EvalLine reads its thumbnail from
            // SimObjBase.fsSimObjList.
            SimObjBase.fsSimObjList = AppData.FSAeroFigureList;
            Cursor.Current = c;
        }
        /// <summary>
        /// Keeps the disqualification frame and the grid in step with the control's base colour
        /// whenever it changes.
        /// </summary>
        protected override void OnBaseColorChanged(EventArgs e)
        {
            base.OnBaseColorChanged(e);
            // panelDisqual has a padding of 1 around the table, so this colour shows as a
            // one-pixel frame around the white or paper-coloured table.
            panelDisqual.BackColor = ApBaseColor;
            dataGridView.ApBaseColor = ApBaseColor;
        }
        #region private methods
        /// <summary>
        /// Called from the CurrFlight setter after the buttons have been updated.
        /// </summary>
        private void ShowEvaluation()
        {
            // A null flight leaves whichever panel was shown last unchanged.
            if (CurrFlight == null)
            {
                return; // nothing to do
            }
            // Every summary other than Disqualified goes to the grid view.
            if (CurrFlight.FlightSummary == FlightFlownByUser.FlightResultSummary.Disqualified)
            {
                ShowEvalDisqualified();
            }
            else
            {
                ShowEvalValid();
            }
        }
        private void ShowEvalDisqualified()
        {
            // This empty value never reaches getMsg, because the default case throws first.
            string disqualReasonKey = "";
            // Only sim rate changes and slewing have a message. Any other reason throws, so adding
            // a new reason needs a new case here.
            switch (CurrFlight.FlightResult.DisqualReason)
            {
                case FlightAnalyseResult.DisqualificationReason.SimRate:
                    disqualReasonKey = "300DisqualSimRate";
                    break;
                case FlightAnalyseResult.DisqualificationReason.Slew:
                    disqualReasonKey = "300DisqualSlew";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("FlightResult.DisqualReason");
            }
            // The timestamp is floored before it is printed, so the message shows no fractional
            // part.
            TimeSpan timeOfDisq = SzUtils.TimeSpanFloor(CurrFlight.FlightResult.DisqualTimeStamp);
            // The floored time becomes the message argument. For example, 3 min 12.7 s is floored
            // and printed as "00:03:12" by TimeSpan.ToString, assuming whole-second flooring.
            labelDisqual2.Text = MsgMgr.getMsg(disqualReasonKey, timeOfDisq.ToString());
            // Both panels sit at the top-left of panelFill, so visibility alone decides which one
            // is seen.
            panelDisqual.Visible = true;
            panelValid.Visible = false;
        }
        private void ShowEvalValid()
        {
            // Both the per-figure rows and the total row read from this one result.
            FlightAnalyseResult result = CurrFlight.FlightResult;
            // One row per figure result. Only the first matching remark is shown, in the order of
            // this chain, so a figure flown too briefly never reports its later faults. A figure
            // with no fault gets an empty remark.
            List<EvalLine> evalLines = new List<EvalLine>(result.FigureResults.Select(
                res =>
                {
                    string remark = string.Empty;
                    if (res.DurationTooShort)
                    {
                        remark = MsgMgr.getMsg("300DurationTooShort");
                    }
                    else if (res.WasOnGround)
                    {
                        remark = MsgMgr.getMsg("300WasOnGround");
                    }
                    else if (res.FlyPastFailed)
                    {
                        remark = MsgMgr.getMsg("300FlyPastFailed");
                    }
                    else if (res.AltitudeLimitExceeded)
                    {
                        remark = MsgMgr.getMsg("300AltitudeLimitExceeded");
                    }
                    else if (res.SpeedLimitExceeded)
                    {
                        remark = MsgMgr.getMsg("300SpeedLimitExceeded");
                    }
                    else if (res.SequenceCheckFailed)
                    {
                        remark = MsgMgr.getMsg("300SequenceCheckFailed");
                    }
                    else if (res.NrStartGateRepositions > 0)
                    {
                        remark = MsgMgr.getMsg("300Repositions", res.NrStartGateRepositions);
                    }
                    // The points text is built from two numbers. For example, PointsGot 7 and
                    // PointsMax 10 are passed as the arguments of "300Points".
                    return new EvalLine(res.FigureTitle, MsgMgr.getMsg("300Points", res.PointsGot, res.PointsMax), remark);
                }));
            // A default EvalLine has all fields null and acts as a blank separator row before the
            // total.
            evalLines.Add(new EvalLine());
            // The total row passes a message text as its figure title, so it goes through the same
            // name and image lookups as a figure. Its remark carries the total percentage.
            evalLines.Add(new EvalLine(MsgMgr.getMsg("300TotalPoints"),
                MsgMgr.getMsg("300Points", result.TotalPointsGot, result.TotalPointsMax),
                MsgMgr.getMsg("300TotalRatingVal", result.TotalPctGot)));
            // A fresh list is bound on every call, so the grid content is replaced as a whole, not
            // merged.
            dataGridView.DataSource = evalLines;
            panelDisqual.Visible = false;
            panelValid.Visible = true;
            // Selects the total row, which is always last because it is appended after the
            // separator.
            dataGridView.SelectCell(dataGridView.Rows.Count - 1, 0);
        }
        #endregion
        #region control event handling
        /// <summary>
        /// Both playback buttons land here, and playback uses whatever CurrFlight is at the moment
        /// of the click.
        /// </summary>
        private void buttonPlayBack_Click(object sender, EventArgs e)
        {
            BasicPlaybackFlight(CurrFlight, true);
        }
        #endregion
        #region public properties
        /// <summary>
        /// These attributes keep the property out of the Properties window and out of
        /// designer-generated code, so it is set only at run time.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FlightEventBase CurrEvent
        {
            get { return currEvent; }
            set { currEvent = value; }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FlightFlownByUser CurrFlight
        {
            get { return currFlight; }
            set
            {
                // Assigning the same flight again does not rebuild the grid or reset the buttons.
                if (currFlight == value)
                    return; // no change since last time
                currFlight = value;
                // Exactly one of the two playback buttons is visible. Both share one click
                // handler, so only the icon and visibility differ.
                buttonPlayBackMyFlight.Visible = !(CurrFlight is FlightFlownBest);
                buttonPlayBackBestFlight.Visible = (CurrFlight is FlightFlownBest);
                // Playback is only enabled when the flight log directory exists. With a null
                // flight the button is disabled.
                buttonPlayBackMyFlight.Enabled = CurrFlight != null && CurrFlight.FlightLogDirExists;
                buttonPlayBackBestFlight.Enabled = CurrFlight != null && CurrFlight.FlightLogDirExists;
                // The buttons are already updated when this returns early for a null flight.
                ShowEvaluation();
            }
        }
        #endregion
        #region Generated Code
        /// <summary>
        /// Disposes the designer-created components before the base class cleans up the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelFill;
        private System.Windows.Forms.Panel panelDisqual;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDisqual;
        private ApLabel labelDisqual2;
        private ApLabel labelDisqual1;
        private System.Windows.Forms.Panel panelValid;
        private ApDataGridView dataGridView;
        private ApToolStripButton buttonPlayBackMyFlight;
        private ApToolStripButton buttonPlayBackBestFlight;
        /// <summary>
        /// Public unlike the other controls, so code outside this class can reach the tool strip.
        /// </summary>
        public ApToolStrip toolStripMyFunction;

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CntlFlightEvaluation));
            this.panelFill = new System.Windows.Forms.Panel();
            this.panelDisqual = new System.Windows.Forms.Panel();
            this.tableLayoutPanelDisqual = new System.Windows.Forms.TableLayoutPanel();
            this.labelDisqual2 = new dorronor.AirshowPilot.ApLabel();
            this.labelDisqual1 = new dorronor.AirshowPilot.ApLabel();
            this.panelValid = new System.Windows.Forms.Panel();
            this.toolStripMyFunction = new dorronor.AirshowPilot.ApToolStrip();
            this.buttonPlayBackMyFlight = new dorronor.AirshowPilot.ApToolStripButton();
            this.buttonPlayBackBestFlight = new dorronor.AirshowPilot.ApToolStripButton();
            this.dataGridView = new dorronor.AirshowPilot.ApDataGridView();
            this.panelFill.SuspendLayout();
            this.panelDisqual.SuspendLayout();
            this.tableLayoutPanelDisqual.SuspendLayout();
            this.panelValid.SuspendLayout();
            this.toolStripMyFunction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // panelFill
            // 
            this.panelFill.Controls.Add(this.panelDisqual);
            this.panelFill.Controls.Add(this.panelValid);
            this.panelFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFill.Location = new System.Drawing.Point(0, 0);
            this.panelFill.Name = "panelFill";
            this.panelFill.Size = new System.Drawing.Size(484, 248);
            this.panelFill.TabIndex = 8;
            // 
            // panelDisqual
            // 
            this.panelDisqual.AutoSize = true;
            this.panelDisqual.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelDisqual.BackColor = System.Drawing.Color.OliveDrab;
            this.panelDisqual.Controls.Add(this.tableLayoutPanelDisqual);
            this.panelDisqual.Location = new System.Drawing.Point(0, 0);
            this.panelDisqual.Name = "panelDisqual";
            this.panelDisqual.Padding = new System.Windows.Forms.Padding(1);
            this.panelDisqual.Size = new System.Drawing.Size(162, 52);
            this.panelDisqual.TabIndex = 6;
            // 
            // tableLayoutPanelDisqual
            // 
            this.tableLayoutPanelDisqual.AutoSize = true;
            this.tableLayoutPanelDisqual.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelDisqual.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanelDisqual.ColumnCount = 1;
            this.tableLayoutPanelDisqual.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelDisqual.Controls.Add(this.labelDisqual2, 0, 1);
            this.tableLayoutPanelDisqual.Controls.Add(this.labelDisqual1, 0, 0);
            this.tableLayoutPanelDisqual.Location = new System.Drawing.Point(1, 1);
            this.tableLayoutPanelDisqual.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelDisqual.Name = "tableLayoutPanelDisqual";
            this.tableLayoutPanelDisqual.Padding = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanelDisqual.RowCount = 2;
            this.tableLayoutPanelDisqual.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelDisqual.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelDisqual.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelDisqual.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelDisqual.Size = new System.Drawing.Size(160, 50);
            this.tableLayoutPanelDisqual.TabIndex = 3;
            // 
            // labelDisqual2
            // 
            this.labelDisqual2.AutoSize = true;
            this.labelDisqual2.Location = new System.Drawing.Point(7, 25);
            this.labelDisqual2.Name = "labelDisqual2";
            this.labelDisqual2.Padding = new System.Windows.Forms.Padding(4);
            this.labelDisqual2.Size = new System.Drawing.Size(146, 21);
            this.labelDisqual2.TabIndex = 0;
            this.labelDisqual2.Text = "300DisqualFigureSequence";
            // 
            // labelDisqual1
            // 
            this.labelDisqual1.AutoSize = true;
            this.labelDisqual1.Location = new System.Drawing.Point(7, 4);
            this.labelDisqual1.Name = "labelDisqual1";
            this.labelDisqual1.Padding = new System.Windows.Forms.Padding(4);
            this.labelDisqual1.Size = new System.Drawing.Size(68, 21);
            this.labelDisqual1.TabIndex = 1;
            this.labelDisqual1.Text = "300Disqual";
            // 
            // panelValid
            // 
            this.panelValid.Controls.Add(this.toolStripMyFunction);
            this.panelValid.Controls.Add(this.dataGridView);
            this.panelValid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelValid.Location = new System.Drawing.Point(0, 0);
            this.panelValid.Name = "panelValid";
            this.panelValid.Size = new System.Drawing.Size(484, 248);
            this.panelValid.TabIndex = 7;
            // 
            // toolStripMyFunction
            // 
            this.toolStripMyFunction.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripMyFunction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonPlayBackMyFlight,
            this.buttonPlayBackBestFlight});
            this.toolStripMyFunction.Location = new System.Drawing.Point(0, 209);
            this.toolStripMyFunction.Name = "toolStripMyFunction";
            this.toolStripMyFunction.Size = new System.Drawing.Size(484, 39);
            this.toolStripMyFunction.TabIndex = 1;
            this.toolStripMyFunction.Text = "apToolStrip1";
            // 
            // buttonPlayBackMyFlight
            // 
            this.buttonPlayBackMyFlight.Image = ((System.Drawing.Image)(resources.GetObject("buttonPlayBackMyFlight.Image")));
            this.buttonPlayBackMyFlight.Name = "buttonPlayBackMyFlight";
            this.buttonPlayBackMyFlight.Size = new System.Drawing.Size(46, 36);
            this.buttonPlayBackMyFlight.ToolTipText = "300ButtonPlayBack";
            this.buttonPlayBackMyFlight.Click += new System.EventHandler(this.buttonPlayBack_Click);
            // 
            // buttonPlayBackBestFlight
            // 
            this.buttonPlayBackBestFlight.Image = ((System.Drawing.Image)(resources.GetObject("buttonPlayBackBestFlight.Image")));
            this.buttonPlayBackBestFlight.Name = "buttonPlayBackBestFlight";
            this.buttonPlayBackBestFlight.Size = new System.Drawing.Size(46, 36);
            this.buttonPlayBackBestFlight.ToolTipText = "300ButtonPlayBack";
            this.buttonPlayBackBestFlight.Click += new System.EventHandler(this.buttonPlayBack_Click);
            // 
            // dataGridView
            // 
            this.dataGridView.ApColumnSequence = dorronor.AirshowPilot.ApDataGridViewBase.ColumnSequenceType.FlightEvaluation;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new System.Drawing.Size(484, 150);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.TabStop = false;
            // 
            // CntlFlightEvaluation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelFill);
            this.Name = "CntlFlightEvaluation";
            this.Size = new System.Drawing.Size(484, 248);
            this.panelFill.ResumeLayout(false);
            this.panelFill.PerformLayout();
            this.panelDisqual.ResumeLayout(false);
            this.panelDisqual.PerformLayout();
            this.tableLayoutPanelDisqual.ResumeLayout(false);
            this.tableLayoutPanelDisqual.PerformLayout();
            this.panelValid.ResumeLayout(false);
            this.panelValid.PerformLayout();
            this.toolStripMyFunction.ResumeLayout(false);
            this.toolStripMyFunction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
