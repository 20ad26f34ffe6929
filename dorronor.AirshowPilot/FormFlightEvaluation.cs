/*
 * A subform showing the evaluation of one flight: an embedded evaluation control plus a one-row
 * context grid above it. Setting CurrEvent and CurrFlight forwards both to the control, but only
 * the CurrFlight setter rebuilds the grid, so CurrEvent must be set first for the grid to use the
 * right layout. When the form becomes visible again, the grid's list is reset so values changed
 * while it was hidden are shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using dorronor.AirshowPilotDataLib;

namespace dorronor.AirshowPilot
{
	class FormFlightEvaluation: ApSubFormBase
	{
		private FlightEventBase currEvent;
		private FlightFlownByUser currFlight;
		private System.ComponentModel.IContainer components = null;
		private CntlFlightEvaluation cntlFlightEvaluation;

		public FormFlightEvaluation()
		{
			this.InitializeComponent();
			// The control's own tool strip items are merged into the form's function area.
			this.AddFunctionalItems(cntlFlightEvaluation.toolStripMyFunction);
		}

		protected override void OnBaseColorChanged(EventArgs e)
		{
			base.OnBaseColorChanged(e);
			// The embedded control takes on the form's color each time it changes.
			cntlFlightEvaluation.ApBaseColor = this.ApBaseColor;
		}

		private void FormFlightEvaluation_VisibleChanged(object sender, System.EventArgs e)
		{
			// ResetBindings raises a list reset, which makes the grid redraw every row from the
			// current object values.
			if ((this.Visible) && (this.DataGridViewContext.DataSource != null))
			{
				if (this.DataGridViewContext.DataSource is BindingList<FlightFlownByMe>)
				{
					BindingList<FlightFlownByMe> bList = (BindingList<FlightFlownByMe>)(this.DataGridViewContext.DataSource);
					bList.ResetBindings();
				}
				else if (this.DataGridViewContext.DataSource is BindingList<FlightFlownBest>)
				{
					BindingList<FlightFlownBest> bList = (BindingList<FlightFlownBest>)(this.DataGridViewContext.DataSource);
					bList.ResetBindings();
				}
			}
		}

		private void SetContext()
		{
			// The grid stays as it was until both values are present.
			if ((this.CurrEvent == null) || (this.CurrFlight == null)) return;
			// The old source is detached before the column sequence changes, so the new layout is
			// applied to an empty grid.
			this.DataGridViewContext.DataSource = null;

			IBindingList bList = null;
			// Training is checked first, so an own training flight gets the training layout.
			if ((this.CurrEvent is FlightEventTraining) && (this.CurrFlight is FlightFlownByMe))
			{
				this.ApColumnSequence = ApDataGridViewBase.ColumnSequenceType.MyFlightTraining;
				bList = new BindingList<FlightFlownByMe>();
			}
			else if (this.CurrFlight is FlightFlownByMe)
			{
				// A training event with an own flight gives MyFlightTraining, any other event with
				// an own flight gives MyFlightEvent, and a best flight gives RankingOnline
				// regardless of the event.
				this.ApColumnSequence = ApDataGridViewBase.ColumnSequenceType.MyFlightEvent;
				bList = new BindingList<FlightFlownByMe>();
			}
			else if (this.CurrFlight is FlightFlownBest)
			{
				this.ApColumnSequence = ApDataGridViewBase.ColumnSequenceType.RankingOnline;
				bList = new BindingList<FlightFlownBest>();
			}
			// The list always holds exactly one row, the current flight.
			bList.Add(this.CurrFlight);
			this.DataGridViewContext.DataSource = bList;
		}

		[Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FlightEventBase CurrEvent
		{
			get { return this.currEvent; }
			set
			{
				this.currEvent = value;
				// This does not rebuild the context grid; only a later CurrFlight change picks up
				// the new event.
				this.cntlFlightEvaluation.CurrEvent = this.CurrEvent;
			}
		}

		[Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FlightFlownByUser CurrFlight
		{
			get { return this.currFlight; }
			set
			{
				// Assigning the same object again neither rebuilds the grid nor notifies the
				// control.
				if (this.currFlight == value) return;
				this.currFlight = value;
				// The grid is rebuilt before the control receives the flight.
				this.SetContext();
				this.cntlFlightEvaluation.CurrFlight = this.CurrFlight;
			}
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.cntlFlightEvaluation = new dorronor.AirshowPilot.CntlFlightEvaluation();
			this.SuspendLayout();
			// 
			// cntlFlightEvaluation
			// 
			this.cntlFlightEvaluation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cntlFlightEvaluation.Location = new System.Drawing.Point(0, 178);
			this.cntlFlightEvaluation.Name = "cntlFlightEvaluation";
			this.cntlFlightEvaluation.Size = new System.Drawing.Size(780, 388);
			this.cntlFlightEvaluation.TabIndex = 4;
			// 
			// FormFlightEvaluation
			// 
			this.ApColumnSequence = dorronor.AirshowPilot.ApDataGridViewBase.ColumnSequenceType.MyFlightTraining;
			this.ApHeaderText = "300EvalTitle";
			this.ApShowContext = true;
			this.Controls.Add(this.cntlFlightEvaluation);
			this.Name = "FormFlightEvaluation";
			this.VisibleChanged += new System.EventHandler(this.FormFlightEvaluation_VisibleChanged);
			this.Controls.SetChildIndex(this.cntlFlightEvaluation, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
