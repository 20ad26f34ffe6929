/*
 * Shows the current event's flights flown by this user in a grid, newest first, narrowed by a
 * result-summary filter combo, and enables the evaluate, playback and delete-log buttons from the
 * grid selection. Assigning CurrEventBase subscribes to its MyFlights ListChanged event, then
 * resets the filter, rebinds the grid and refreshes the buttons. Later list changes and filter
 * selections rebind through ApplyFilter, which reads FilteredFlights. Subclasses can add filters
 * by overriding FillFilter, FilterCombos and FilteredFlights. The button handlers hand the
 * selected flights to the inherited BasicEvaluateFlight, BasicPlaybackFlight and BasicDeleteLog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using dorronor.AirshowPilotDataLib;
using sz.UI;
using sz.Utils;

namespace dorronor.AirshowPilot {

	internal class CntlMyFlightsBase : CntlBase {

		#region Constructor

		public CntlMyFlightsBase() {
			InitializeComponent();
			// Gives the hosted ComboBox this control's binding context before FillFilter assigns
			// its DataSource.
			comboBoxFilterDisqualified.ComboBox.BindingContext = this.BindingContext;
		} // CntlMyFlightsBase

		#endregion

		#region Protected Instance Overrides

		protected override void OnBaseColorChanged(EventArgs e) {
			base.OnBaseColorChanged(e);
			dataGridView.ApBaseColor = ApBaseColor;
		} // OnBaseColorChanged

		#endregion

		#region Private Events

		/// <summary>
		/// Handlers are attached only after FillFilter and ResetFilter have run, so index changes
		/// made by those calls do not trigger ApplyFilter.
		/// </summary>
		private void CntlMyFlightsBase_Load(object sender, EventArgs e) {
			FillFilter();
			ResetFilter();
			foreach (ApToolStripComboBoxForIcons combo in FilterCombos) {
				combo.SelectedIndexChanged += filterComboBox_SelectedIndexChanged;
			}
		} // CntlMyFlightsBase_Load

		#endregion

		#region Protected Instance Methods

		protected virtual void FillFilter() {
			comboBoxFilterDisqualified.ComboBox.DataSource = ComboBoxUtils.GetFilter<FlightFlownByUser.FlightResultSummary>(true);
		} // FillFilter

		/// <summary>
		/// FilteredFlights reads CurrEventBase.MyFlights, so filtering is skipped until an event
		/// has been assigned.
		/// </summary>
		private void filterComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			if (CurrEventBase != null) {
				ApplyFilter();
			}
		} // filterComboBox_SelectedIndexChanged

		/// <summary>
		/// Rebuilds the grid's data source from scratch on every call, sorting by DateTimeLocal
		/// descending, so a flight from yesterday appears above one from last week.
		/// </summary>
		protected void ApplyFilter() {
			List<FlightFlownByMe> lFlights = FilteredFlights.OrderByDescending(flt => flt.DateTimeLocal).ToList();
			dataGridView.DataSource = new SzBindingList<FlightFlownByMe>(lFlights);
		} // ApplyFilter

		/// <summary>
		/// Passes every flight while the combo shows no filter choice; otherwise only flights whose
		/// FlightSummary equals the chosen value pass.
		/// </summary>
		private bool ApplyFilterDisqualified(FlightFlownByMe pFlight) {
			ApToolStripComboBoxForIcons lCombo = comboBoxFilterDisqualified;
			bool lApplyFilterDisqualified = true;
			if (lCombo.IsFilter<FlightFlownByUser.FlightResultSummary>()) {
				lApplyFilterDisqualified = pFlight.FlightSummary == lCombo.GetFilterValue<FlightFlownByUser.FlightResultSummary>();
			}
			return lApplyFilterDisqualified;
		} // ApplyFilterDisqualified

		/// <summary>
		/// Expects CurrEventBase to be set. With three selected flights, only one of which has a
		/// log directory, playback and evaluation stay off because they need exactly one selection,
		/// but delete-log is on because any one flight with a log is enough.
		/// </summary>
		protected virtual void SetButtonsEnabled() {
			FlightFlownByMe[] lSelFlights = dataGridView.GetSelectedObjects<FlightFlownByMe>();
			buttonPlayBack.Enabled = lSelFlights.Length == 1 && lSelFlights[0].FlightLogDirExists;
			buttonFlightEval.Enabled = lSelFlights.Length == 1 && lSelFlights[0].FlightResult != null;
			buttonDeleteLog.Enabled = lSelFlights.Any(flt => flt.FlightLogDirExists);
			comboBoxFilterDisqualified.Enabled = CurrEventBase.MyFlights.Count > 0;
		} // SetButtonsEnabled

		#endregion

		#region Protected Event Handlers

		private void dataGridView_SelectionChanged(object sender, EventArgs e) {
			SetButtonsEnabled();
		} // dataGridView_SelectionChanged

		/// <summary>
		/// Adds, deletes and resets rebuild the filtered list. An edited item only refreshes the
		/// button states, and only when the whole item or its FlightLogDirExists changed.
		/// </summary>
		protected virtual void MyFlights_ListChanged(object sender, ListChangedEventArgs e) {
			if (sender == CurrEventBase.MyFlights) {
				switch (e.ListChangedType) {
				case ListChangedType.Reset:
				case ListChangedType.ItemAdded:
				case ListChangedType.ItemDeleted:
					ApplyFilter();
					SetButtonsEnabled();
					break;

				case ListChangedType.ItemChanged:
					// Without a property descriptor the whole item has changed.
					if (e.PropertyDescriptor == null || e.PropertyDescriptor.Name == "FlightLogDirExists") {
						SetButtonsEnabled();
					}
					break;
				} // switch
			} // if
		} // MyFlights_ListChanged

		private void buttonPlayBack_Click(object sender, EventArgs e) {
			BasicPlaybackFlight(dataGridView.GetSelectedObject<FlightFlownByMe>(), true);
		} // buttonPlayBack_Click

		private void buttonFlightEval_Click(object sender, EventArgs e) {
			BasicEvaluateFlight(CurrEventBase, dataGridView.GetSelectedObject<FlightFlownByMe>());
		} // buttonFlightEval_Click

		private void dataGridView_DoubleClick(object sender, EventArgs e) {
			buttonFlightEval.PerformClick();
		} // dataGridView_DoubleClick

		private void buttonDeleteLog_Click(object sender, EventArgs e) {
			BasicDeleteLog(dataGridView.GetSelectedObjects<FlightFlownBase>().ToArray());
		} // buttonDeleteLog_Click

		#endregion

		#region Protected Instance Properties


		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected FlightEventBase CurrEventBase {
			get { return currEventBase; }
			set {
				if (currEventBase == value) { return; }
				if (value == null) { throw new ArgumentNullException("CurrEventBase"); }
				if (currEventBase != null) {
					currEventBase.MyFlights.ListChanged -= MyFlights_ListChanged;
				}
				currEventBase = value;
				if (currEventBase != null) {
					currEventBase.MyFlights.ListChanged += MyFlights_ListChanged;
				}
				ResetFilter();
				ApplyFilter();
				SetButtonsEnabled();
			} // set
		} // CurrEventBase

		/// <summary>
		/// Lazy sequence, enumerated once when ApplyFilter calls ToList.
		/// </summary>
		protected virtual IEnumerable<FlightFlownByMe> FilteredFlights {
			get {
				return CurrEventBase.MyFlights.Where(flt => ApplyFilterDisqualified(flt));
			}
		} // FilteredFlights

		protected override ApToolStripComboBox[] FilterCombos {
			get { return new ApToolStripComboBox[] { comboBoxFilterDisqualified }; }
		} // FilterCombos

		#endregion

		#region Private Instance Methods

		/// <summary>
		/// Controls added last dock first, so the function strip takes the bottom edge, the filter
		/// strip docks just above it, and the grid fills from the top.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CntlMyFlightsBase));
			this.dataGridView = new ApDataGridView();
			this.toolStripFunctionBase = new ApToolStrip();
			this.buttonFlightEval = new ApToolStripButton();
			this.buttonPlayBack = new ApToolStripButton();
			this.buttonDeleteLog = new ApToolStripButton();
			this.toolStripFilterBase = new ApToolStrip();
			this.comboBoxFilterDisqualified = new ApToolStripComboBoxForIcons();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			this.toolStripFunctionBase.SuspendLayout();
			this.toolStripFilterBase.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridView
			// 
			this.dataGridView.Dock = System.Windows.Forms.DockStyle.Top;
			this.dataGridView.Location = new System.Drawing.Point(0, 0);
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.Size = new System.Drawing.Size(484, 184);
			this.dataGridView.TabIndex = 0;
			this.dataGridView.DoubleClick += new System.EventHandler(this.dataGridView_DoubleClick);
			this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
			// 
			// toolStripFunctionBase
			// 
			this.toolStripFunctionBase.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStripFunctionBase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonFlightEval,
            this.buttonPlayBack,
            this.buttonDeleteLog});
			this.toolStripFunctionBase.Location = new System.Drawing.Point(0, 229);
			this.toolStripFunctionBase.Name = "toolStripFunctionBase";
			this.toolStripFunctionBase.Size = new System.Drawing.Size(484, 39);
			this.toolStripFunctionBase.TabIndex = 0;
			// 
			// buttonFlightEval
			// 
			this.buttonFlightEval.Image = ((System.Drawing.Image)(resources.GetObject("buttonFlightEval.Image")));
			this.buttonFlightEval.Name = "buttonFlightEval";
			this.buttonFlightEval.Size = new System.Drawing.Size(46, 36);
			this.buttonFlightEval.ToolTipText = "220ButtonShowFlightEvaluation";
			this.buttonFlightEval.Click += new System.EventHandler(this.buttonFlightEval_Click);
			// 
			// buttonPlayBack
			// 
			this.buttonPlayBack.Image = ((System.Drawing.Image)(resources.GetObject("buttonPlayBack.Image")));
			this.buttonPlayBack.Name = "buttonPlayBack";
			this.buttonPlayBack.Size = new System.Drawing.Size(46, 36);
			this.buttonPlayBack.ToolTipText = "220ButtonPlayBack";
			this.buttonPlayBack.Click += new System.EventHandler(this.buttonPlayBack_Click);
			// 
			// buttonDeleteLog
			// 
			this.buttonDeleteLog.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeleteLog.Image")));
			this.buttonDeleteLog.Name = "buttonDeleteLog";
			this.buttonDeleteLog.Size = new System.Drawing.Size(46, 36);
			this.buttonDeleteLog.ToolTipText = "220ButtonDeleteFlightLog";
			this.buttonDeleteLog.Click += new System.EventHandler(this.buttonDeleteLog_Click);
			// 
			// toolStripFilterBase
			// 
			this.toolStripFilterBase.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStripFilterBase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comboBoxFilterDisqualified});
			this.toolStripFilterBase.Location = new System.Drawing.Point(0, 202);
			this.toolStripFilterBase.Name = "toolStripFilterBase";
			this.toolStripFilterBase.Size = new System.Drawing.Size(484, 27);
			this.toolStripFilterBase.TabIndex = 0;
			// 
			// comboBoxFilterDisqualified
			// 
			this.comboBoxFilterDisqualified.Name = "comboBoxFilterDisqualified";
			this.comboBoxFilterDisqualified.ToolTipText = "220FilterResult";
			// 
			// CntlMyFlightsBase
			// 
			this.Controls.Add(this.toolStripFilterBase);
			this.Controls.Add(this.dataGridView);
			this.Controls.Add(this.toolStripFunctionBase);
			this.Name = "CntlMyFlightsBase";
			this.Size = new System.Drawing.Size(484, 268);
			this.Load += new System.EventHandler(this.CntlMyFlightsBase_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.toolStripFunctionBase.ResumeLayout(false);
			this.toolStripFunctionBase.PerformLayout();
			this.toolStripFilterBase.ResumeLayout(false);
			this.toolStripFilterBase.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		} // InitializeComponent

		#endregion

		#region Protected Instance Fields

		/// <summary>
		/// Protected so subclasses can configure the grid, for example its column sequence.
		/// </summary>
		protected ApDataGridView dataGridView;

		#endregion

		#region Private Instance Fields

		private FlightEventBase currEventBase;
		private ApToolStripButton buttonPlayBack;
		public ApToolStrip toolStripFunctionBase;
		private ApToolStripButton buttonFlightEval;
		protected ApToolStripButton buttonDeleteLog;
		public ApToolStrip toolStripFilterBase;
		private ApToolStripComboBoxForIcons comboBoxFilterDisqualified;

		private System.ComponentModel.IContainer components;

		#endregion

		/// <summary>
		/// Removing the ListChanged handler keeps the event list from calling back into a disposed
		/// control.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			if (disposing && (currEventBase != null)) {
				currEventBase.MyFlights.ListChanged -= MyFlights_ListChanged;
			}
			base.Dispose(disposing);
		} // Dispose
	} // CntlMyFlightsBase

} // namespace
