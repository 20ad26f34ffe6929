using System.ComponentModel;
using System.Windows.Forms;

using dorronor.AirshowPilotDataLib;

namespace dorronor.AirshowPilot
{
	/// <summary>
	/// Screen of one training: its context row and two selectors, fly (with the demo flight) and
	/// my flights.
	/// </summary>
	class FormTraining : ApSubFormBase
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			// The selector images are the event screen's: fly and my flights look the same there.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEvent));
			this.panelFly = new System.Windows.Forms.Panel();
			this.cntlFly = new dorronor.AirshowPilot.CntlFlyTraining();
			this.panelMyFlights = new System.Windows.Forms.Panel();
			this.cntlMyFlights = new dorronor.AirshowPilot.CntlMyFlightsTraining();
			this.toolStripMySelection = new dorronor.AirshowPilot.ApToolStrip();
			this.buttonSelectFly = new dorronor.AirshowPilot.ApToolStripButtonSelect();
			this.buttonSelectMyFlights = new dorronor.AirshowPilot.ApToolStripButtonSelect();
			this.panelFly.SuspendLayout();
			this.panelMyFlights.SuspendLayout();
			this.toolStripMySelection.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelFly
			// 
			this.panelFly.Controls.Add(this.cntlFly);
			this.panelFly.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelFly.Name = "panelFly";
			this.panelFly.Size = new System.Drawing.Size(780, 410);
			this.panelFly.Visible = false;
			// 
			// cntlFly
			// 
			this.cntlFly.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cntlFly.Name = "cntlFly";
			// 
			// panelMyFlights
			// 
			this.panelMyFlights.Controls.Add(this.cntlMyFlights);
			this.panelMyFlights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMyFlights.Name = "panelMyFlights";
			this.panelMyFlights.Size = new System.Drawing.Size(780, 410);
			this.panelMyFlights.Visible = false;
			// 
			// cntlMyFlights
			// 
			this.cntlMyFlights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cntlMyFlights.Name = "cntlMyFlights";
			// 
			// toolStripMySelection
			// 
			this.toolStripMySelection.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStripMySelection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonSelectFly,
            this.buttonSelectMyFlights});
			this.toolStripMySelection.Name = "toolStripMySelection";
			this.toolStripMySelection.Size = new System.Drawing.Size(780, 39);
			// 
			// buttonSelectFly
			// 
			this.buttonSelectFly.ApFunctionalControl = this.panelFly;
			this.buttonSelectFly.Image = ((System.Drawing.Image)(resources.GetObject("buttonSelectFly.Image")));
			this.buttonSelectFly.Name = "buttonSelectFly";
			this.buttonSelectFly.Size = new System.Drawing.Size(46, 36);
			this.buttonSelectFly.ToolTipText = "200ButtonNewFlight";
			// 
			// buttonSelectMyFlights
			// 
			this.buttonSelectMyFlights.ApFunctionalControl = this.panelMyFlights;
			this.buttonSelectMyFlights.Image = ((System.Drawing.Image)(resources.GetObject("buttonSelectMyFlights.Image")));
			this.buttonSelectMyFlights.Name = "buttonSelectMyFlights";
			this.buttonSelectMyFlights.Size = new System.Drawing.Size(46, 36);
			this.buttonSelectMyFlights.ToolTipText = "200ButtonMyFlights";
			// 
			// FormTraining
			// 
			this.ApColumnSequence = ApDataGridViewBase.ColumnSequenceType.Training;
			this.ApHeaderText = "140TrainingTitle";
			this.ApShowContext = true;
			this.Controls.Add(this.toolStripMySelection);
			this.Controls.Add(this.panelMyFlights);
			this.Controls.Add(this.panelFly);
			this.Name = "FormTraining";
			this.Controls.SetChildIndex(this.panelFly, 0);
			this.Controls.SetChildIndex(this.panelMyFlights, 0);
			this.Controls.SetChildIndex(this.toolStripMySelection, 0);
			this.panelFly.ResumeLayout(false);
			this.panelMyFlights.ResumeLayout(false);
			this.toolStripMySelection.ResumeLayout(false);
			this.toolStripMySelection.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Panel panelFly;
		private dorronor.AirshowPilot.CntlFlyTraining cntlFly;
		private System.Windows.Forms.Panel panelMyFlights;
		private dorronor.AirshowPilot.CntlMyFlightsTraining cntlMyFlights;
		private dorronor.AirshowPilot.ApToolStrip toolStripMySelection;
		private dorronor.AirshowPilot.ApToolStripButtonSelect buttonSelectFly;
		private dorronor.AirshowPilot.ApToolStripButtonSelect buttonSelectMyFlights;

		public FormTraining()
		{
			InitializeComponent();

			AddSelectiveItems(toolStripMySelection);

			buttonSelectFly.AddFunctionalItems(cntlFly.toolStripFunctionBase);
			buttonSelectFly.AddFunctionalItems(cntlFly.toolStripFunctionTraining);
			buttonSelectMyFlights.AddFunctionalItems(cntlMyFlights.toolStripFunctionBase);
			buttonSelectMyFlights.AddFilterItems(cntlMyFlights.toolStripFilterBase);
		}

		/// <summary>
		/// The context grid shows the current training as its single row.
		/// </summary>
		private void SetContext()
		{
			BindingList<FlightEventTraining> blist = new BindingList<FlightEventTraining>();
			// A single row, wrapped in a list because the grid binds to a list.
			blist.Add(CurrEvent);
			DataGridViewContext.DataSource = blist;
		}

		protected override void OnBaseColorChanged(System.EventArgs e)
		{
			base.OnBaseColorChanged(e);
			// The pages do not follow the form's colour by themselves, so it is passed on.
			cntlFly.ApBaseColor = ApBaseColor;
			cntlMyFlights.ApBaseColor = ApBaseColor;
		}

		private FlightEventTraining currEvent;

		/// <summary>
		/// The training shown. Opens the fly page while the training has no own flights, else my
		/// flights. Null (no training selected in the list) leaves the screen as it was.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FlightEventTraining CurrEvent
		{
			get { return currEvent; }
			set
			{
				if (value == null)
					return;

				currEvent = value;
				SetContext();
				// Context and both pages get the training before a page is chosen, so the opened
				// page shows it at once.
				cntlFly.CurrEvent = currEvent;
				cntlMyFlights.CurrEvent = currEvent;

				// Only null opens the fly page; a count of 0 still opens my flights.
				if (!currEvent.NrMyFlights.HasValue)
					buttonSelectFly.PerformClick();
				else
					buttonSelectMyFlights.PerformClick();
			}
		}
	}
}
