namespace dorronor.AirshowPilot
{
    partial class FormAwards
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAwards));
            this.toolStripMySelection = new dorronor.AirshowPilot.ApToolStrip();
            this.buttonSelectMyAwards = new dorronor.AirshowPilot.ApToolStripButtonSelect();
            this.panelMyAwards = new System.Windows.Forms.Panel();
            this.cntlMyAwards = new dorronor.AirshowPilot.CntlAwardsMine();
            this.buttonSelectSeasonRanking = new dorronor.AirshowPilot.ApToolStripButtonSelect();
            this.panelSeasonRanking = new System.Windows.Forms.Panel();
            this.cntlSeasonRanking = new dorronor.AirshowPilot.CntlAwardsSeasonRanking();
            this.toolStripMySelection.SuspendLayout();
            this.panelMyAwards.SuspendLayout();
            this.panelSeasonRanking.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripMySelection
            // 
            this.toolStripMySelection.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripMySelection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonSelectMyAwards,
            this.buttonSelectSeasonRanking});
            this.toolStripMySelection.Location = new System.Drawing.Point(0, 527);
            this.toolStripMySelection.Name = "toolStripMySelection";
            this.toolStripMySelection.Size = new System.Drawing.Size(780, 39);
            this.toolStripMySelection.TabIndex = 4;
            // 
            // buttonSelectMyAwards
            // 
            this.buttonSelectMyAwards.ApFunctionalControl = this.panelMyAwards;
            this.buttonSelectMyAwards.Image = ((System.Drawing.Image)(resources.GetObject("buttonSelectMyAwards.Image")));
            this.buttonSelectMyAwards.Name = "buttonSelectMyAwards";
            this.buttonSelectMyAwards.Size = new System.Drawing.Size(46, 36);
            this.buttonSelectMyAwards.ToolTipText = "500ButtonMyAwards";
            // 
            // panelMyAwards
            // 
            this.panelMyAwards.Controls.Add(this.cntlMyAwards);
            this.panelMyAwards.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMyAwards.Location = new System.Drawing.Point(0, 178);
            this.panelMyAwards.Name = "panelMyAwards";
            this.panelMyAwards.Size = new System.Drawing.Size(780, 102);
            this.panelMyAwards.TabIndex = 5;
            // 
            // cntlMyAwards
            // 
            this.cntlMyAwards.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cntlMyAwards.Location = new System.Drawing.Point(0, 0);
            this.cntlMyAwards.MinimumSize = new System.Drawing.Size(780, 0);
            this.cntlMyAwards.Name = "cntlMyAwards";
            this.cntlMyAwards.Size = new System.Drawing.Size(780, 102);
            this.cntlMyAwards.TabIndex = 0;
            // 
            // buttonSelectSeasonRanking
            // 
            this.buttonSelectSeasonRanking.ApFunctionalControl = this.panelSeasonRanking;
            this.buttonSelectSeasonRanking.Image = ((System.Drawing.Image)(resources.GetObject("buttonSelectSeasonRanking.Image")));
            this.buttonSelectSeasonRanking.Name = "buttonSelectSeasonRanking";
            this.buttonSelectSeasonRanking.Size = new System.Drawing.Size(46, 36);
            this.buttonSelectSeasonRanking.ToolTipText = "500ButtonSeasonRankings";
            // 
            // panelSeasonRanking
            // 
            this.panelSeasonRanking.Controls.Add(this.cntlSeasonRanking);
            this.panelSeasonRanking.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSeasonRanking.Location = new System.Drawing.Point(0, 280);
            this.panelSeasonRanking.Name = "panelSeasonRanking";
            this.panelSeasonRanking.Size = new System.Drawing.Size(780, 178);
            this.panelSeasonRanking.TabIndex = 6;
            // 
            // cntlSeasonRanking
            // 
            this.cntlSeasonRanking.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cntlSeasonRanking.Location = new System.Drawing.Point(0, 0);
            this.cntlSeasonRanking.Name = "cntlSeasonRanking";
            this.cntlSeasonRanking.Size = new System.Drawing.Size(780, 178);
            this.cntlSeasonRanking.TabIndex = 0;
            // 
            // FormAwards
            // 
            this.ApHeaderText = "500AwardsTitle";
            this.Controls.Add(this.panelSeasonRanking);
            this.Controls.Add(this.panelMyAwards);
            this.Controls.Add(this.toolStripMySelection);
            this.Name = "FormAwards";
            this.Controls.SetChildIndex(this.toolStripMySelection, 0);
            this.Controls.SetChildIndex(this.panelMyAwards, 0);
            this.Controls.SetChildIndex(this.panelSeasonRanking, 0);
            this.toolStripMySelection.ResumeLayout(false);
            this.toolStripMySelection.PerformLayout();
            this.panelMyAwards.ResumeLayout(false);
            this.panelSeasonRanking.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ApToolStrip toolStripMySelection;
        private ApToolStripButtonSelect buttonSelectMyAwards;
        private System.Windows.Forms.Panel panelMyAwards;
        private CntlAwardsMine cntlMyAwards;
        private System.Windows.Forms.Panel panelSeasonRanking;
        private CntlAwardsSeasonRanking cntlSeasonRanking;
        private ApToolStripButtonSelect buttonSelectSeasonRanking;
    }
}
