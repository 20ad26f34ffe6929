/*
 * Shows an online event's best flights in a grid and offers toolbar actions on the selected rows:
 * download the event ranking, download flight logs, play back, show an evaluation or delete a log.
 * Every selection change and every finished action calls SetButtonsEnabled, which works out from
 * the current selection which actions apply. The event is stored in the base class's
 * CurrEventOnOffline and read back as an online event through CurrEventOnline, which the download
 * and evaluation actions pass on.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;

using dorronor.AirshowPilotDataLib;
using sz.UI;


namespace dorronor.AirshowPilot
{
    internal class CntlRankingEventOnline : CntlRankingEventBase
	{
		public CntlRankingEventOnline()
		{
			InitializeComponent();

            dataGridView.ApColumnSequence = ApDataGridViewBase.ColumnSequenceType.RankingOnline;
            // Keeps the button states in step with whatever rows the user selects.
            dataGridView.SelectionChanged += dataGridView_SelectionChanged;
		}



        protected override void SetButtonsEnabled()
        {
            base.SetButtonsEnabled();
            
            FlightFlownBest[] arrSelFlts = dataGridView.GetSelectedObjects<FlightFlownBest>();

            // Example: with two rows selected, one with a log directory and one without, download
            // and delete are enabled, while playback and evaluation stay disabled because they
            // need exactly one row.
            buttonDownloadRanking.Enabled = true;
            buttonDownloadFlight.Enabled = arrSelFlts.Any(flt => !flt.FlightLogDirExists);
            buttonPlayBack.Enabled = arrSelFlts.Length == 1 && arrSelFlts[0].FlightLogDirExists;
            // Evaluation checks only for a FlightResult, not for a local log directory.
            buttonFlightEval.Enabled = arrSelFlts.Length == 1 && arrSelFlts[0].FlightResult != null;
            buttonDeleteLog.Enabled = arrSelFlts.Any(flt => flt.FlightLogDirExists);
        }


        private void dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            SetButtonsEnabled();
        }
        
        


        private void buttonDownloadRanking_Click(object sender, EventArgs e)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
			try
			{
                // After the download, the filter is applied again so the grid shows the new
                // rankings, and the buttons are recomputed for the new rows.
                AppData.WebDbAccess.DownloadEventRankings(CurrEventOnline, AppData.AppOptions.UserId);
                ApplyFilter();
                SetButtonsEnabled();

                ShowRankingStatus();
			}
			catch(Exception ex)
			{
				ShowMessage(MsgMgr.getMsg("231DownloadRankingError", ex.Message), MessageBoxIcon.Error);
			}
            // The cursor is restored after the catch, so it is reset whether or not the download
            // failed.
            Cursor.Current = oldCursor;
        }



        private void buttonDownloadFlight_Click(object sender, EventArgs e)
        {
            // Only the selected flights without a log directory are fetched; if there are none,
            // the method returns before the cursor or the usage group is touched.
            FlightFlownBest[] arrSelFltsNotLogged = dataGridView.GetSelectedObjects<FlightFlownBest>()
                .Where(flt => !flt.FlightLogDirExists)
                .ToArray();
            if(arrSelFltsNotLogged.Length == 0)
                return;

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            // Begin and Finish bracket the whole loop, and Finish runs after the catch. A failure
            // stops the remaining downloads, but logs already fetched stay.
            AppData.WebDbAccess.BeginInternetUsageGroup();
            try
            {
                foreach (FlightFlownBest flt in arrSelFltsNotLogged)
                {
                    AppData.WebDbAccess.DownloadFlightLog(CurrEventOnline, flt);

                    // Repaints after each flight so each row shows its new log state as soon as it
                    // arrives.
                    dataGridView.Refresh();
                }
            }
            catch (Exception ex)
            {
                ShowMessage(MsgMgr.getMsg("231DownloadFlightError", ex.Message), MessageBoxIcon.Error);
            }
            AppData.WebDbAccess.FinishInternetUsageGroup();
            Cursor.Current = oldCursor;

            SetButtonsEnabled();
        }


        private void buttonPlayBack_Click(object sender, EventArgs e)
        {
            BasicPlaybackFlight(dataGridView.GetSelectedObject<FlightFlownBest>(), true);
        }


        private void buttonFlightEval_Click(object sender, EventArgs e)
        {
            BasicEvaluateFlight(CurrEventOnline, dataGridView.GetSelectedObject<FlightFlownBest>());
        }


        private void buttonDeleteLog_Click(object sender, EventArgs e)
        {
            // Reads the selection as the base flight type, so every selected row is passed to the
            // delete.
            BasicDeleteLog(dataGridView.GetSelectedObjects<FlightFlownBase>().ToArray());
            SetButtonsEnabled();
        }



		// Properties ------------------------
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public FlightEventOnline CurrEventOnline
		{
			// Returns null when the stored event is not a FlightEventOnline.
			get { return CurrEventOnOffline as FlightEventOnline; }
			set { CurrEventOnOffline = value;}
		}

		protected override void Dispose( bool disposing )
        {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CntlRankingEventOnline));
			this.toolStripFunctionOnline = new dorronor.AirshowPilot.ApToolStrip();
			this.buttonDownloadRanking = new dorronor.AirshowPilot.ApToolStripButton();
			this.buttonDownloadFlight = new dorronor.AirshowPilot.ApToolStripButton();
			this.buttonFlightEval = new dorronor.AirshowPilot.ApToolStripButton();
			this.buttonPlayBack = new dorronor.AirshowPilot.ApToolStripButton();
			this.buttonDeleteLog = new dorronor.AirshowPilot.ApToolStripButton();
			this.toolStripFunctionOnline.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripFunctionOnline
			// 
			this.toolStripFunctionOnline.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStripFunctionOnline.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonDownloadRanking,
            this.buttonDownloadFlight,
            this.buttonFlightEval,
            this.buttonPlayBack,
            this.buttonDeleteLog});
			this.toolStripFunctionOnline.Location = new System.Drawing.Point(0, 272);
			this.toolStripFunctionOnline.Name = "toolStripFunctionOnline";
			this.toolStripFunctionOnline.Size = new System.Drawing.Size(541, 39);
			this.toolStripFunctionOnline.TabIndex = 2;
			this.toolStripFunctionOnline.Text = "apToolStrip1";
			// 
			// buttonDownloadRanking
			// 
			this.buttonDownloadRanking.Image = ((System.Drawing.Image)(resources.GetObject("buttonDownloadRanking.Image")));
			this.buttonDownloadRanking.Name = "buttonDownloadRanking";
			this.buttonDownloadRanking.Size = new System.Drawing.Size(46, 36);
			this.buttonDownloadRanking.ToolTipText = "231ButtonDownloadRanking";
			this.buttonDownloadRanking.Click += new System.EventHandler(this.buttonDownloadRanking_Click);
			// 
			// buttonDownloadFlight
			// 
			this.buttonDownloadFlight.Image = ((System.Drawing.Image)(resources.GetObject("buttonDownloadFlight.Image")));
			this.buttonDownloadFlight.Name = "buttonDownloadFlight";
			this.buttonDownloadFlight.Size = new System.Drawing.Size(46, 36);
			this.buttonDownloadFlight.ToolTipText = "231ButtonDownloadFlight";
			this.buttonDownloadFlight.Click += new System.EventHandler(this.buttonDownloadFlight_Click);
			// 
			// buttonFlightEval
			// 
			this.buttonFlightEval.Image = ((System.Drawing.Image)(resources.GetObject("buttonFlightEval.Image")));
			this.buttonFlightEval.Name = "buttonFlightEval";
			this.buttonFlightEval.Size = new System.Drawing.Size(46, 36);
			this.buttonFlightEval.ToolTipText = "231ButtonShowFlightEvaluation";
			this.buttonFlightEval.Click += new System.EventHandler(this.buttonFlightEval_Click);
			// 
			// buttonPlayBack
			// 
			this.buttonPlayBack.Image = ((System.Drawing.Image)(resources.GetObject("buttonPlayBack.Image")));
			this.buttonPlayBack.Name = "buttonPlayBack";
			this.buttonPlayBack.Size = new System.Drawing.Size(46, 36);
			this.buttonPlayBack.ToolTipText = "231ButtonPlayBack";
			this.buttonPlayBack.Click += new System.EventHandler(this.buttonPlayBack_Click);
			// 
			// buttonDeleteLog
			// 
			this.buttonDeleteLog.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeleteLog.Image")));
			this.buttonDeleteLog.Name = "buttonDeleteLog";
			this.buttonDeleteLog.Size = new System.Drawing.Size(46, 36);
			this.buttonDeleteLog.ToolTipText = "231ButtonDeleteFlightLog";
			this.buttonDeleteLog.Click += new System.EventHandler(this.buttonDeleteLog_Click);
			// 
			// CntlRankingEventOnline
			// 
			this.Controls.Add(this.toolStripFunctionOnline);
			this.Name = "CntlRankingEventOnline";
			this.Controls.SetChildIndex(this.toolStripFunctionOnline, 0);
			this.toolStripFunctionOnline.ResumeLayout(false);
			this.toolStripFunctionOnline.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }


		private IContainer components;
		public ApToolStrip toolStripFunctionOnline;
        private ApToolStripButton buttonDownloadRanking;
        private ApToolStripButton buttonDownloadFlight;
        private ApToolStripButton buttonPlayBack;
        protected ApToolStripButton buttonDeleteLog;
        private ApToolStripButton buttonFlightEval;
	}
}
