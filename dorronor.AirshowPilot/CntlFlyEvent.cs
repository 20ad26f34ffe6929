/*
 * Adapts the shared flying control to a single flight event, taking the category list and the
 * selected flight programme from the event's flight programmes. Setting CurrEvent stores the event
 * in the base and refreshes an author panel placed in the first split-container pane. Every
 * overridden property reads CurrEvent, so each depends on CurrEvent having been set to a
 * FlightEventOnOffline first. The enable check adds a per-category limit on contest flights on top
 * of the base rules.
 */
using static dorronor.Aerobatics.AeroFigures;
using dorronor.AirshowPilotDataLib;
using sz.SimConnectUtils;
using sz.UI;
using sz.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace dorronor.AirshowPilot {
    internal class CntlFlyEvent : CntlFlyBase {
        private IContainer components;
        private Panel panelAuthor;
        private TableLayoutPanel tableLayoutAuthor;
        private ApLabel labelAuthor;
        private ApLabel labelAuthor2;

        /// <summary>
        /// Until CurrEvent is set, the author panel is visible and its labels show the raw designer
        /// text, which are message keys.
        /// </summary>
        public CntlFlyEvent() {
            InitializeComponent();
        }

        protected override void OnBaseColorChanged(EventArgs e) {
            base.OnBaseColorChanged(e);
            // The author panel's border follows the control's base colour rather than its designer
            // colour.
            panelAuthor.BackColor = this.ApBaseColor;
        }

        protected override void SetButtonsEnabled() {
            base.SetButtonsEnabled();
            // Only narrows what the base enabled: a contest flight is blocked once the event's
            // allowed flights for the selected category are used up, while practice flights stay
            // allowed.
            if (buttonFly.Enabled && this.SelectedCompetitionOrTraining==FlightFlownByMe.CompetitionOrTraining.Competition
                   && CurrEvent.AreCompetitionFlightsCompleteForCat(this.SelectedCategory)) {
                buttonFly.Enabled = false;
                // The selected category's name is passed as the message parameter.
                ShowMessageIfVisible(MsgMgr.getMsg("213NoNewFlightMaxNumber", this.SelectedCategory.ToString()),
                    MessageBoxIcon.Asterisk);
            }
        }

        private void ShowAuthor() {
            // Null or empty author hides the whole author panel instead of showing an empty name.
            if (string.IsNullOrEmpty(this.CurrEvent.AuthorName)) {
                panelAuthor.Visible = false;
                return;
            }
            panelAuthor.Visible = true;
            // Only the second label is filled in; the first keeps its designer text.
            labelAuthor2.Text = MsgMgr.getMsg("213FlightEventAuthor2", this.CurrEvent.AuthorName);
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public FlightEventOnOffline CurrEvent {
            // Null when the base event is not a FlightEventOnOffline, and the overrides below then
            // throw on CurrEvent.
            get { return CurrEventBase as FlightEventOnOffline; }
            set {
                // The author panel is refreshed only here, so setting CurrEventBase directly
                // leaves it showing the previous event's author.
                CurrEventBase = value;
                ShowAuthor();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        override protected Category[] AllCategoryValues {
            // One category per flight programme, in programme order; duplicates are not removed.
            get { return CurrEvent.FlightPrograms.Select(prg => prg.FigureCategory).ToArray(); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        override protected FlightFlownByMe.CompetitionOrTraining[] AllCompetitionOrTrainingValues {
            get {
                // Independent of CurrEvent: the choices come from a shared helper for the enum
                // type, and Cast throws if any returned item is not of that enum.
                return ComboBoxUtils.GetFilter<FlightFlownByMe.CompetitionOrTraining>(false).Cast<FlightFlownByMe.CompetitionOrTraining>().ToArray();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        override protected FlightProgramInfoBase SelectedFlightProgramInfo {
            get {
                // First throws InvalidOperationException when no programme matches
                // SelectedCategory, so the selected category must always come from
                // AllCategoryValues.
                return CurrEvent.FlightPrograms.First(prg => prg.FigureCategory == SelectedCategory);
            }
        }

        #region Designer

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose, never from a finalizer,
        /// before the base releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the panel is built and resumed at the end; the table sits
        /// inside panelAuthor's one-pixel padding, so the panel's back colour shows as a thin
        /// border around the white table.
        /// </summary>
        private void InitializeComponent() {
            this.panelAuthor = new System.Windows.Forms.Panel();
            this.tableLayoutAuthor = new System.Windows.Forms.TableLayoutPanel();
            this.labelAuthor2 = new ApLabel();
            this.labelAuthor = new ApLabel();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panelAuthor.SuspendLayout();
            this.tableLayoutAuthor.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.panelAuthor);
            // 
            // panelAuthor
            // 
            this.panelAuthor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelAuthor.AutoSize = true;
            this.panelAuthor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelAuthor.BackColor = System.Drawing.Color.OliveDrab;
            this.panelAuthor.Controls.Add(this.tableLayoutAuthor);
            this.panelAuthor.Location = new System.Drawing.Point(0, 399);
            this.panelAuthor.Name = "panelAuthor";
            this.panelAuthor.Padding = new System.Windows.Forms.Padding(1);
            this.panelAuthor.Size = new System.Drawing.Size(127, 36);
            this.panelAuthor.TabIndex = 7;
            // 
            // tableLayoutAuthor
            // 
            this.tableLayoutAuthor.AutoSize = true;
            this.tableLayoutAuthor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutAuthor.BackColor = System.Drawing.Color.White;
            this.tableLayoutAuthor.ColumnCount = 1;
            this.tableLayoutAuthor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutAuthor.Controls.Add(this.labelAuthor2, 0, 1);
            this.tableLayoutAuthor.Controls.Add(this.labelAuthor, 0, 0);
            this.tableLayoutAuthor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutAuthor.Location = new System.Drawing.Point(1, 1);
            this.tableLayoutAuthor.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutAuthor.Name = "tableLayoutAuthor";
            this.tableLayoutAuthor.RowCount = 2;
            this.tableLayoutAuthor.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutAuthor.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutAuthor.Size = new System.Drawing.Size(125, 34);
            this.tableLayoutAuthor.TabIndex = 3;
            // 
            // labelAuthor2
            // 
            this.labelAuthor2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAuthor2.AutoSize = true;
            this.labelAuthor2.FontType = sz.UI.FontMgr.FontType.Small;
            this.labelAuthor2.Location = new System.Drawing.Point(3, 17);
            this.labelAuthor2.Name = "labelAuthor2";
            this.labelAuthor2.Padding = new System.Windows.Forms.Padding(2);
            this.labelAuthor2.Size = new System.Drawing.Size(119, 17);
            this.labelAuthor2.TabIndex = 2;
            this.labelAuthor2.Text = "213FlightEventAuthor2";
            this.labelAuthor2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelAuthor
            // 
            this.labelAuthor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAuthor.AutoSize = true;
            this.labelAuthor.FontType = sz.UI.FontMgr.FontType.Small;
            this.labelAuthor.Location = new System.Drawing.Point(3, 0);
            this.labelAuthor.Name = "labelAuthor";
            this.labelAuthor.Padding = new System.Windows.Forms.Padding(2);
            this.labelAuthor.Size = new System.Drawing.Size(119, 17);
            this.labelAuthor.TabIndex = 1;
            this.labelAuthor.Text = "213FlightEventAuthor1";
            this.labelAuthor.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // CntlFlyEvent
            // 
            this.Name = "CntlFlyEvent";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.panelAuthor.ResumeLayout(false);
            this.panelAuthor.PerformLayout();
            this.tableLayoutAuthor.ResumeLayout(false);
            this.tableLayoutAuthor.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
