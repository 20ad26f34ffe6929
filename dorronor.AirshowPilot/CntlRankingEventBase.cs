/*
 * A base control that lists an event's best flights in a ranking grid, filtered by figure
 * category. Assigning CurrEventOnOffline drives it: the ranking status label is updated, the
 * category combo is refilled from the event's flight programs, the filter is reset and applied,
 * and the toolbar button state is refreshed. ApplyFilter and MyFlightFiltered both test flights
 * through ApplyFilterCategory, so the grid rows and the go-to-my-flight button agree on which
 * flights are visible. The toolbar also offers a jump to the user's own flight and a search that
 * selects rows whose user name starts with the typed text.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;

using dorronor.AirshowPilotDataLib;
using dorronor.Aerobatics;
using static dorronor.Aerobatics.AeroFigures;
using sz.UI;


namespace dorronor.AirshowPilot
{
    internal class CntlRankingEventBase : CntlBase
    {
        /// <summary>
        /// Stays null until CurrEventOnOffline is first assigned; FillFilter, ApplyFilter,
        /// ShowRankingStatus and MyFlightFiltered all dereference it, so they need an event set
        /// first.
        /// </summary>
        FlightEventOnOffline currEventOnOffline;


        // Constructor ==================================
        protected CntlRankingEventBase()
        {
            // Must run before the next line, because it creates comboBoxFilterCategory.
            InitializeComponent();

            // The hosted ComboBox needs the control's binding context so its DataSource binding
            // resolves against this control.
            comboBoxFilterCategory.ComboBox.BindingContext = BindingContext;
		}



        /// <summary>
        /// Passes the new base color on to the grid, which is not derived from this control and has
        /// its own ApBaseColor.
        /// </summary>
        protected override void OnBaseColorChanged(System.EventArgs e)
		{
			base.OnBaseColorChanged(e);

			dataGridView.ApBaseColor = ApBaseColor;
		}
        // Filter Functions --------------------------------------


        private void FillFilter()
        {
            // Holds one entry per flight program, so two programs with the same figure category
            // give that category twice.
            comboBoxFilterCategory.ComboBox.DataSource =
                CurrEventOnOffline.FlightPrograms.Select(prg => prg.FigureCategory).ToArray();
        }


        /// <summary>
        /// Refreshes the buttons after the rows, since SetButtonsEnabled reads the same category
        /// filter.
        /// </summary>
        private void filterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ApplyFilter();
            SetButtonsEnabled();
        }


        protected void ApplyFilter()
        {
            // Only flights of the selected category are shown, in ascending rank order; with no
            // category filter every best flight is listed.
            List<FlightFlownBest> lstBestFlights = CurrEventOnOffline.BestFlights
                .Where(flt => ApplyFilterCategory(flt))
                .OrderBy(flt => flt.Rank)
                .ToList();

            // A fresh BindingList replaces the grid source each time, so earlier row selection is
            // not kept.
            dataGridView.DataSource = new BindingList<FlightFlownBest>(lstBestFlights);

            // The header names the category only while a category filter is active; otherwise it
            // is blank.
            if (comboBoxFilterCategory.IsFilter<Category>())
            {
                Category cat = comboBoxFilterCategory.GetFilterValue<Category>();
                // Puts the category's tooltip text into the localized header message.
                labelRankingHeader.Text = MsgMgr.getMsg("230RankingHeader", EnumMapping.GetToolTip(cat));
            }
            else
                labelRankingHeader.Text = String.Empty;
        }



        /// <summary>
        /// Returns true for every flight when no category filter is set.
        /// </summary>
        private bool ApplyFilterCategory(FlightFlownBest pFlt)
        {
            var cboCategory = comboBoxFilterCategory;
            bool bRetCategory = true;

            if (cboCategory.IsFilter<Category>())
            {
                // For example, with a category selected in the combo, only flights whose
                // FigureCategory equals it pass; all others are dropped from both the grid and
                // MyFlightFiltered.
                bRetCategory = pFlt.FigureCategory == cboCategory.GetFilterValue<Category>();
            }

            return bRetCategory;
        }



        /// <summary>
        /// Virtual so derived controls can enable their own buttons; the base enables the jump
        /// button only when one of the user's flights passes the current filter.
        /// </summary>
        protected virtual void SetButtonsEnabled()
        {
            buttonGoToMyFlight.Enabled = MyFlightFiltered != null;
        }

        private void buttonGoToMyFlight_Click(object sender, EventArgs e)
        {
            // The button is disabled whenever MyFlightFiltered is null, so a click normally has a
            // flight to select.
            dataGridView.SelectObject(MyFlightFiltered);
        }
        private void textBoxGoToUserFlight_TextChanged(object sender, EventArgs e)
        {
            string searchText =textBoxGoToUserFlight.Text.Trim();

            // Empty or whitespace-only text leaves the current selection unchanged.
            if (String.IsNullOrEmpty(searchText))
                return;
            
            // Runs on every keystroke, so the selection follows the growing prefix in the UserName
            // column.
            dataGridView.SelectByStartString(dataGridView.Columns["UserName"], searchText);
        }
        /// <summary>
        /// Clearing on leave makes the next search start from an empty box.
        /// </summary>
        private void textBoxGoToUserFlight_Leave(object sender, EventArgs e)
        {
            textBoxGoToUserFlight.Clear();
        }




        protected void ShowRankingStatus()
        {
            // Final takes precedence over a known cut-off time; without either the status is shown
            // as unknown.
            if (CurrEventOnOffline.AreBestFlightsFinal)
                labelRankingStatus.Text = "230RankingStatusFinal";
            else if (CurrEventOnOffline.BestFlightsCutOffDateTime.HasValue)
                labelRankingStatus.Text = MsgMgr.getMsg("230RankingStatusCutOffDate", currEventOnOffline.BestFlightsCutOffDateTime);
            else
                labelRankingStatus.Text = "230RankingStatusUnknown";
        }






        // Properties ==================================
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected FlightEventOnOffline CurrEventOnOffline
        {
            get { return currEventOnOffline; }
            set 
            {
                // Assigning the same event again skips the refill, so the current filter selection
                // survives.
                if (currEventOnOffline == value)
                    return;

                // Null is rejected only after the equality check, so assigning null while the
                // field is still null returns silently.
                if (value == null)
                    throw new ArgumentNullException("CurrEventOnOffline");

                currEventOnOffline = value;

                ShowRankingStatus();

                // The handler is detached while the combo is refilled and reset so that each
                // intermediate selection change does not rerun the filter; ApplyFilter is then
                // called once explicitly. It must be reattached afterwards or later user
                // selections stop filtering.
                comboBoxFilterCategory.SelectedIndexChanged -= filterComboBox_SelectedIndexChanged;
                FillFilter();
                // ResetFilter sits between refilling and applying, so ApplyFilter reads the reset
                // selection and not one left over from the previous event.
                ResetFilter();
                ApplyFilter();
                comboBoxFilterCategory.SelectedIndexChanged += filterComboBox_SelectedIndexChanged;

                // Placed after ApplyFilter so the button state reflects the new event and the
                // reset filter.
                SetButtonsEnabled();               
            }
        }



        /// <summary>
        /// Write-only, so callers can preselect a category but must read the selection through the
        /// combo itself.
        /// </summary>
        public Category FilterCategory
        {
            set
            {
                try
                {
                    // Any exception from setting the selection is ignored, so a category absent
                    // from the list leaves the current selection as it was.
                    comboBoxFilterCategory.SelectedItem = value;
                }
                catch
                {
                }
            }
        }


        protected override ApToolStripComboBox[] FilterCombos
        {
            // A new array on every read, holding only the category combo.
            get { return new ApToolStripComboBox[] { comboBoxFilterCategory }; }
        }



        /// <summary>
        /// The first of the user's own flights within the current category filter, or null when
        /// none is visible.
        /// </summary>
        FlightFlownBest MyFlightFiltered
        {
            get
            {
                // Searches in BestFlights order, not by Rank as ApplyFilter does, so the flight
                // picked need not be the user's best-ranked one.
                return CurrEventOnOffline.BestFlights
                    .Where(flt => ApplyFilterCategory(flt))
                    .FirstOrDefault(flt => flt.IsMyFlightFlag == FlightFlownBest.IsMyFlight.Yes);
            }
        }


        // Component Designer generated code ----------------
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer component container only on an explicit dispose, then lets the
            // base class release the rest.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CntlRankingEventBase));
            this.dataGridView = new dorronor.AirshowPilot.ApDataGridView();
            this.toolStripFilterBase = new dorronor.AirshowPilot.ApToolStrip();
            this.comboBoxFilterCategory = new dorronor.AirshowPilot.ApToolStripComboBoxForIcons();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonGoToMyFlight = new dorronor.AirshowPilot.ApToolStripButton();
            this.textBoxGoToUserFlight = new dorronor.AirshowPilot.ApToolStripTextBox();
            this.panelRankingHeader = new System.Windows.Forms.Panel();
            this.tableLayoutPanelRankingHeader = new System.Windows.Forms.TableLayoutPanel();
            this.labelRankingHeader = new dorronor.AirshowPilot.ApLabel();
            this.labelRankingStatus = new dorronor.AirshowPilot.ApLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.toolStripFilterBase.SuspendLayout();
            this.panelRankingHeader.SuspendLayout();
            this.tableLayoutPanelRankingHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.ApColumnSequence = dorronor.AirshowPilot.ApDataGridViewBase.ColumnSequenceType.Ranking;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridView.Location = new System.Drawing.Point(0, 28);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new System.Drawing.Size(541, 150);
            this.dataGridView.TabIndex = 1;
            // 
            // toolStripFilterBase
            // 
            this.toolStripFilterBase.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripFilterBase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comboBoxFilterCategory,
            this.toolStripSeparator1,
            this.buttonGoToMyFlight,
            this.textBoxGoToUserFlight});
            this.toolStripFilterBase.Location = new System.Drawing.Point(0, 311);
            this.toolStripFilterBase.Name = "toolStripFilterBase";
            this.toolStripFilterBase.Size = new System.Drawing.Size(541, 39);
            this.toolStripFilterBase.TabIndex = 2;
            // 
            // comboBoxFilterCategory
            // 
            this.comboBoxFilterCategory.Name = "comboBoxFilterCategory";
            this.comboBoxFilterCategory.ToolTipText = "230FilterCategory";
            this.comboBoxFilterCategory.SelectedIndexChanged += new System.EventHandler(this.filterComboBox_SelectedIndexChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // buttonGoToMyFlight
            // 
            this.buttonGoToMyFlight.Image = ((System.Drawing.Image)(resources.GetObject("buttonGoToMyFlight.Image")));
            this.buttonGoToMyFlight.Name = "buttonGoToMyFlight";
            this.buttonGoToMyFlight.Size = new System.Drawing.Size(46, 36);
            this.buttonGoToMyFlight.ToolTipText = "230GoToMyFlight";
            this.buttonGoToMyFlight.Click += new System.EventHandler(this.buttonGoToMyFlight_Click);
            // 
            // textBoxGoToUserFlight
            // 
            this.textBoxGoToUserFlight.Name = "textBoxGoToUserFlight";
            this.textBoxGoToUserFlight.Size = new System.Drawing.Size(100, 39);
            this.textBoxGoToUserFlight.ToolTipText = "230GoToUserFlight";
            this.textBoxGoToUserFlight.Leave += new System.EventHandler(this.textBoxGoToUserFlight_Leave);
            this.textBoxGoToUserFlight.TextChanged += new System.EventHandler(this.textBoxGoToUserFlight_TextChanged);
            // 
            // panelRankingHeader
            // 
            this.panelRankingHeader.AutoSize = true;
            this.panelRankingHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelRankingHeader.Controls.Add(this.tableLayoutPanelRankingHeader);
            this.panelRankingHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRankingHeader.Location = new System.Drawing.Point(0, 0);
            this.panelRankingHeader.Name = "panelRankingHeader";
            this.panelRankingHeader.Size = new System.Drawing.Size(541, 28);
            this.panelRankingHeader.TabIndex = 5;
            // 
            // tableLayoutPanelRankingHeader
            // 
            this.tableLayoutPanelRankingHeader.AutoSize = true;
            this.tableLayoutPanelRankingHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelRankingHeader.ColumnCount = 2;
            this.tableLayoutPanelRankingHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelRankingHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelRankingHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelRankingHeader.Controls.Add(this.labelRankingHeader, 0, 0);
            this.tableLayoutPanelRankingHeader.Controls.Add(this.labelRankingStatus, 1, 0);
            this.tableLayoutPanelRankingHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelRankingHeader.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelRankingHeader.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelRankingHeader.Name = "tableLayoutPanelRankingHeader";
            this.tableLayoutPanelRankingHeader.RowCount = 1;
            this.tableLayoutPanelRankingHeader.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelRankingHeader.Size = new System.Drawing.Size(541, 28);
            this.tableLayoutPanelRankingHeader.TabIndex = 4;
            // 
            // labelRankingHeader
            // 
            this.labelRankingHeader.AutoSize = true;
            this.labelRankingHeader.FontType = sz.UI.FontMgr.FontType.Header2;
            this.labelRankingHeader.Location = new System.Drawing.Point(3, 0);
            this.labelRankingHeader.Name = "labelRankingHeader";
            this.labelRankingHeader.Padding = new System.Windows.Forms.Padding(0, 5, 10, 10);
            this.labelRankingHeader.Size = new System.Drawing.Size(110, 28);
            this.labelRankingHeader.TabIndex = 5;
            this.labelRankingHeader.Text = "230RankingHeader";
            // 
            // labelRankingStatus
            // 
            this.labelRankingStatus.AutoSize = true;
            this.labelRankingStatus.FontType = sz.UI.FontMgr.FontType.Header2;
            this.labelRankingStatus.Location = new System.Drawing.Point(119, 0);
            this.labelRankingStatus.Name = "labelRankingStatus";
            this.labelRankingStatus.Padding = new System.Windows.Forms.Padding(0, 5, 10, 10);
            this.labelRankingStatus.Size = new System.Drawing.Size(127, 28);
            this.labelRankingStatus.TabIndex = 4;
            this.labelRankingStatus.Text = "230RankingStatusFinal";
            // 
            // CntlRankingEventBase
            // 
            this.Controls.Add(this.toolStripFilterBase);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.panelRankingHeader);
            this.Name = "CntlRankingEventBase";
            this.Size = new System.Drawing.Size(541, 350);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.toolStripFilterBase.ResumeLayout(false);
            this.toolStripFilterBase.PerformLayout();
            this.panelRankingHeader.ResumeLayout(false);
            this.panelRankingHeader.PerformLayout();
            this.tableLayoutPanelRankingHeader.ResumeLayout(false);
            this.tableLayoutPanelRankingHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        IContainer components;
        /// <summary>
        /// Protected so derived ranking controls can work with the same grid that ApplyFilter
        /// fills.
        /// </summary>
        protected ApDataGridView dataGridView;
        /// <summary>
        /// Public, so code outside the control can reach the filter toolbar.
        /// </summary>
        public ApToolStrip toolStripFilterBase;
        ApToolStripComboBoxForIcons comboBoxFilterCategory;
        private ToolStripSeparator toolStripSeparator1;
        private ApToolStripButton buttonGoToMyFlight;
        private ApToolStripTextBox textBoxGoToUserFlight;
        Panel panelRankingHeader;
        TableLayoutPanel tableLayoutPanelRankingHeader;
        /// <summary>
        /// Shows the category name while a filter is active and is blanked by ApplyFilter
        /// otherwise.
        /// </summary>
        ApLabel labelRankingHeader;
        /// <summary>
        /// Set by ShowRankingStatus to final, cut-off or unknown.
        /// </summary>
        ApLabel labelRankingStatus;

    }
}
