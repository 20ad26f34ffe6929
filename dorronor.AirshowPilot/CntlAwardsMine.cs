using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using dorronor.AirshowPilotDataLib;
using static dorronor.Aerobatics.AeroFigures;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// The user's awards: one ApAwardBox tile for each own flight that won an award, newest event
    /// first, filtered by category and by on/offline.
    /// </summary>
    internal class CntlAwardsMine : CntlBase
    {
        private System.ComponentModel.IContainer components = null;
        private FlowLayoutPanel flowLayoutPanel;
        public ApToolStrip toolStripMyFilter;
        private ApToolStripComboBoxForIcons comboBoxFilterCategory;
        private ApToolStripComboBoxForIcons comboBoxFilterOnOffline;
        private bool filterHandlersSet;

        public CntlAwardsMine()
        {
            InitializeComponent();
            // A ComboBox hosted in a ToolStrip gets the control's BindingContext so that setting
            // its DataSource takes effect.
            comboBoxFilterCategory.ComboBox.BindingContext = BindingContext;
            comboBoxFilterOnOffline.ComboBox.BindingContext = BindingContext;
        }

        /// <summary>
        /// Fills the filters and the tiles from the current event list; called each time the
        /// awards screen is shown.
        /// </summary>
        public void PrepareData()
        {
            comboBoxFilterCategory.ComboBox.DataSource = ComboBoxUtils.GetFilter<Category>(true);
            comboBoxFilterOnOffline.ComboBox.DataSource = ComboBoxUtils.GetFilter<FlightEventOnOffline.OnOffline>(true);
            // Each showing starts from reset filters before the tiles are built.
            ResetFilter();
            ApplyFilter();

            // Attached once, after the first fill, so filling does not filter again.
            if (!filterHandlersSet)
            {
                comboBoxFilterCategory.SelectedIndexChanged += filterComboBox_SelectedIndexChanged;
                comboBoxFilterOnOffline.SelectedIndexChanged += filterComboBox_SelectedIndexChanged;
                filterHandlersSet = true;
            }
        }

        protected override ApToolStripComboBox[] FilterCombos
        {
            get { return new ApToolStripComboBox[] { comboBoxFilterCategory, comboBoxFilterOnOffline }; }
        }

        private void filterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        private void ApplyFilter()
        {
            // An event passes when the on/offline filter is off or matches; its own flights pass
            // when they won an award and the category filter is off or matches. Newest event
            // first, then by award.
            List<EventAndFlight> awards =
                (from evnt in AppData.EventList
                 where !comboBoxFilterOnOffline.IsFilter<FlightEventOnOffline.OnOffline>()
                    || evnt.OnOfflineFlag == comboBoxFilterOnOffline.GetFilterValue<FlightEventOnOffline.OnOffline>()
                 from flt in evnt.MyFlights
                 where flt.AwardGot != FlightFlownByUser.Award.None
                    && (!comboBoxFilterCategory.IsFilter<Category>() || flt.FigureCategory == comboBoxFilterCategory.GetFilterValue<Category>())
                 orderby evnt.DateTimeLocal descending, flt.AwardGot
                 select new EventAndFlight(evnt, flt)
                ).ToList();

            // Suspended so the panel lays out once after all tiles.
            flowLayoutPanel.SuspendLayout();
            // Disposing a tile also removes it from the panel, so the collection is copied before
            // the loop.
            foreach (Control c in flowLayoutPanel.Controls.Cast<Control>().ToArray())
            {
                c.Dispose();
            }
            foreach (EventAndFlight eaf in awards)
            {
                ApAwardBox box = new ApAwardBox();
                box.EventAndFlight = eaf;
                flowLayoutPanel.Controls.Add(box);
            }
            flowLayoutPanel.ResumeLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStripMyFilter = new dorronor.AirshowPilot.ApToolStrip();
            this.comboBoxFilterCategory = new dorronor.AirshowPilot.ApToolStripComboBoxForIcons();
            this.comboBoxFilterOnOffline = new dorronor.AirshowPilot.ApToolStripComboBoxForIcons();
            this.toolStripMyFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            // 
            // toolStripMyFilter
            // 
            this.toolStripMyFilter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripMyFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comboBoxFilterCategory,
            this.comboBoxFilterOnOffline});
            this.toolStripMyFilter.Name = "toolStripMyFilter";
            this.toolStripMyFilter.Size = new System.Drawing.Size(780, 31);
            // 
            // comboBoxFilterCategory
            // 
            this.comboBoxFilterCategory.Name = "comboBoxFilterCategory";
            this.comboBoxFilterCategory.ToolTipText = "130FilterCategory";
            // 
            // comboBoxFilterOnOffline
            // 
            this.comboBoxFilterOnOffline.Name = "comboBoxFilterOnOffline";
            this.comboBoxFilterOnOffline.ToolTipText = "120FilterOnOffline";
            // 
            // CntlAwardsMine
            // 
            this.Controls.Add(this.flowLayoutPanel);
            this.Controls.Add(this.toolStripMyFilter);
            this.Name = "CntlAwardsMine";
            this.toolStripMyFilter.ResumeLayout(false);
            this.toolStripMyFilter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
