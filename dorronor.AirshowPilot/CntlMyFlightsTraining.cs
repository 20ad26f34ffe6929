/*
 * Training-event variant of the flight list that switches the grid to the training column layout.
 * It exposes the current event typed as FlightEventTraining.
 */
using System.ComponentModel;

namespace dorronor.AirshowPilot {
	using dorronor.AirshowPilotDataLib;

	class CntlMyFlightsTraining : CntlMyFlightsBase {

		#region Constructor

		public CntlMyFlightsTraining() {
			InitializeComponent();
			dataGridView.ApColumnSequence = ApDataGridViewBase.ColumnSequenceType.MyFlightTraining;
		} // CntlMyFlightsTraining

		#endregion
		
		#region Public Instance Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FlightEventTraining CurrEvent {
			// Yields null if the assigned event is not a FlightEventTraining.
			get { return CurrEventBase as FlightEventTraining; }
			// Goes through the base setter, so null is rejected and the filter and grid are
			// rebuilt.
			set { CurrEventBase = value; }
		} // CurrEvent

		#endregion

		#region Private Instance Methods

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		} // InitializeComponent

		#endregion

		#region Private Instance Fields

		/// <summary>
		/// Separate from the base class's private container; created here and disposed in this
		/// class's Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		} // Dispose
	} // CntlMyFlightsTraining

} // namespace
