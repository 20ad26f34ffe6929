namespace dorronor.AirshowPilot
{
    internal partial class ApSubFormBase
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApSubFormBase));
            this.panelHeader = new System.Windows.Forms.Panel();
            this.panelContext = new System.Windows.Forms.Panel();
            this.panelContextInner = new System.Windows.Forms.Panel();
            this.panelToolStrip = new System.Windows.Forms.Panel();
            this.toolStripFilter = new dorronor.AirshowPilot.ApToolStrip();
            this.toolStripFunction = new dorronor.AirshowPilot.ApToolStrip();
            this.toolStripNavigation = new dorronor.AirshowPilot.ApToolStrip();
            this.buttonBack = new dorronor.AirshowPilot.ApToolStripButton();
            this.toolStripSelection = new dorronor.AirshowPilot.ApToolStrip();
            this.dataGridViewContext = new dorronor.AirshowPilot.ApDataGridViewContext();
            this.labelHeader = new dorronor.AirshowPilot.ApLabel();
            this.panelHeader.SuspendLayout();
            this.panelContext.SuspendLayout();
            this.panelContextInner.SuspendLayout();
            this.panelToolStrip.SuspendLayout();
            this.toolStripNavigation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContext)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.Color.Transparent;
            this.panelHeader.Controls.Add(this.labelHeader);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(780, 38);
            this.panelHeader.TabIndex = 1;
            // 
            // panelContext
            // 
            this.panelContext.AutoSize = true;
            this.panelContext.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelContext.Controls.Add(this.panelContextInner);
            this.panelContext.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelContext.Location = new System.Drawing.Point(0, 38);
            this.panelContext.Name = "panelContext";
            this.panelContext.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.panelContext.Size = new System.Drawing.Size(780, 82);
            this.panelContext.TabIndex = 2;
            // 
            // panelContextInner
            // 
            this.panelContextInner.AutoSize = true;
            this.panelContextInner.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelContextInner.BackColor = System.Drawing.Color.OliveDrab;
            this.panelContextInner.Controls.Add(this.dataGridViewContext);
            this.panelContextInner.Location = new System.Drawing.Point(25, 10);
            this.panelContextInner.Name = "panelContextInner";
            this.panelContextInner.Padding = new System.Windows.Forms.Padding(1);
            this.panelContextInner.Size = new System.Drawing.Size(727, 69);
            this.panelContextInner.TabIndex = 1;
            // 
            // panelToolStrip
            // 
            this.panelToolStrip.AutoSize = true;
            this.panelToolStrip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelToolStrip.Controls.Add(this.toolStripSelection);
            this.panelToolStrip.Controls.Add(this.toolStripFilter);
            this.panelToolStrip.Controls.Add(this.toolStripFunction);
            this.panelToolStrip.Controls.Add(this.toolStripNavigation);
            this.panelToolStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelToolStrip.Location = new System.Drawing.Point(0, 120);
            this.panelToolStrip.Name = "panelToolStrip";
            this.panelToolStrip.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.panelToolStrip.Size = new System.Drawing.Size(780, 58);
            this.panelToolStrip.TabIndex = 3;
            // 
            // toolStripFilter
            // 
            this.toolStripFilter.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripFilter.Location = new System.Drawing.Point(368, 10);
            this.toolStripFilter.MinimumSize = new System.Drawing.Size(0, 38);
            this.toolStripFilter.Name = "toolStripFilter";
            this.toolStripFilter.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStripFilter.Size = new System.Drawing.Size(102, 38);
            this.toolStripFilter.TabIndex = 3;
            this.toolStripFilter.TabStop = true;
            // 
            // toolStripFunction
            // 
            this.toolStripFunction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripFunction.Location = new System.Drawing.Point(66, 10);
            this.toolStripFunction.MinimumSize = new System.Drawing.Size(0, 38);
            this.toolStripFunction.Name = "toolStripFunction";
            this.toolStripFunction.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStripFunction.Size = new System.Drawing.Size(102, 38);
            this.toolStripFunction.TabIndex = 1;
            this.toolStripFunction.TabStop = true;
            // 
            // toolStripNavigation
            // 
            this.toolStripNavigation.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripNavigation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonBack});
            this.toolStripNavigation.Location = new System.Drawing.Point(0, 10);
            this.toolStripNavigation.MinimumSize = new System.Drawing.Size(0, 38);
            this.toolStripNavigation.Name = "toolStripNavigation";
            this.toolStripNavigation.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStripNavigation.Size = new System.Drawing.Size(41, 38);
            this.toolStripNavigation.TabIndex = 0;
            this.toolStripNavigation.TabStop = true;
            // 
            // buttonBack
            // 
            this.buttonBack.Image = ((System.Drawing.Image)(resources.GetObject("buttonBack.Image")));
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(38, 35);
            this.buttonBack.ToolTipText = "001Back";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // toolStripSelection
            // 
            this.toolStripSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStripSelection.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripSelection.Location = new System.Drawing.Point(746, 10);
            this.toolStripSelection.MinimumSize = new System.Drawing.Size(0, 38);
            this.toolStripSelection.Name = "toolStripSelection";
            this.toolStripSelection.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStripSelection.Size = new System.Drawing.Size(34, 38);
            this.toolStripSelection.TabIndex = 4;
            this.toolStripSelection.TabStop = true;
            // 
            // dataGridViewContext
            // 
            this.dataGridViewContext.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewContext.Location = new System.Drawing.Point(1, 1);
            this.dataGridViewContext.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridViewContext.Name = "dataGridViewContext";
            this.dataGridViewContext.Size = new System.Drawing.Size(725, 67);
            this.dataGridViewContext.TabIndex = 0;
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.FontType = sz.UI.FontMgr.FontType.Header;
            this.labelHeader.Location = new System.Drawing.Point(63, 13);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(61, 13);
            this.labelHeader.TabIndex = 0;
            this.labelHeader.Text = "headerText";
            this.labelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ApSubFormBase
            // 
            this.Controls.Add(this.panelToolStrip);
            this.Controls.Add(this.panelContext);
            this.Controls.Add(this.panelHeader);
            this.MaximumSize = new System.Drawing.Size(780, 566);
            this.Name = "ApSubFormBase";
            this.Size = new System.Drawing.Size(780, 566);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelContext.ResumeLayout(false);
            this.panelContext.PerformLayout();
            this.panelContextInner.ResumeLayout(false);
            this.panelToolStrip.ResumeLayout(false);
            this.panelToolStrip.PerformLayout();
            this.toolStripNavigation.ResumeLayout(false);
            this.toolStripNavigation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContext)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ApLabel labelHeader;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Panel panelContext;
        private ApDataGridViewContext dataGridViewContext;
        private System.Windows.Forms.Panel panelToolStrip;
        private ApToolStrip toolStripNavigation;
        private ApToolStrip toolStripFunction;
        private ApToolStrip toolStripSelection;
        private ApToolStripButton buttonBack;
        private System.Windows.Forms.Panel panelContextInner;
        private ApToolStrip toolStripFilter;
    }
}
