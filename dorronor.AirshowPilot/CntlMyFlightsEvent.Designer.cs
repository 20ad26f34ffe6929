namespace dorronor.AirshowPilot
{
    partial class CntlMyFlightsEvent
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CntlMyFlightsEvent));
            toolStripFunctionEvent = new ApToolStrip();
            buttonUploadFlight = new ApToolStripButton();
            toolStripFilterEvent = new ApToolStrip();
            comboBoxFilterUpload = new ApToolStripComboBoxForIcons();
            comboBoxFilterCategory = new ApToolStripComboBoxForIcons();
            comboBoxFilterCompetition = new ApToolStripComboBoxForIcons();
            toolStripFunctionEvent.SuspendLayout();
            toolStripFilterEvent.SuspendLayout();
            SuspendLayout();
            // 
            // toolStripFunctionEvent
            // 
            toolStripFunctionEvent.Dock = System.Windows.Forms.DockStyle.Bottom;
            toolStripFunctionEvent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { buttonUploadFlight });
            toolStripFunctionEvent.Location = new System.Drawing.Point(0, 341);
            toolStripFunctionEvent.Name = "toolStripFunctionEvent";
            toolStripFunctionEvent.Size = new System.Drawing.Size(484, 39);
            toolStripFunctionEvent.TabIndex = 2;
            // 
            // buttonUploadFlight
            // 
            buttonUploadFlight.Image = (System.Drawing.Image)resources.GetObject("buttonUploadFlight.Image");
            buttonUploadFlight.Name = "buttonUploadFlight";
            buttonUploadFlight.Size = new System.Drawing.Size(46, 36);
            buttonUploadFlight.ToolTipText = "221ButtonUpload";
            buttonUploadFlight.Click += new System.EventHandler(buttonUploadFlight_Click);
            // 
            // toolStripFilterEvent
            // 
            toolStripFilterEvent.Dock = System.Windows.Forms.DockStyle.Bottom;
            toolStripFilterEvent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { comboBoxFilterCategory, comboBoxFilterCompetition, comboBoxFilterUpload });
            toolStripFilterEvent.Location = new System.Drawing.Point(0, 314);
            toolStripFilterEvent.Name = "toolStripFilterEvent";
            toolStripFilterEvent.Size = new System.Drawing.Size(484, 27);
            toolStripFilterEvent.TabIndex = 3;
            // 
            // comboBoxFilterUpload
            // 
            comboBoxFilterUpload.Name = "comboBoxFilterUpload";
            comboBoxFilterUpload.ToolTipText = "221FilterUploaded";
            // 
            // comboBoxFilterCategory
            // 
            comboBoxFilterCategory.Name = "comboBoxFilterCategory";
            comboBoxFilterCategory.ToolTipText = "221FilterCategory";
            // 
            // comboBoxFilterCompetition
            // 
            comboBoxFilterCompetition.Name = "comboBoxFilterCompetition";
            comboBoxFilterCompetition.ToolTipText = "221FilterCompetition";
            // 
            // CntlMyFlightsEvent
            // 
            Controls.Add(toolStripFilterEvent);
            Controls.Add(toolStripFunctionEvent);
            Name = "CntlMyFlightsEvent";
            Size = new System.Drawing.Size(484, 446);
            Controls.SetChildIndex(toolStripFunctionEvent, 0);
            Controls.SetChildIndex(toolStripFilterEvent, 0);
            toolStripFunctionEvent.ResumeLayout(false);
            toolStripFunctionEvent.PerformLayout();
            toolStripFilterEvent.ResumeLayout(false);
            toolStripFilterEvent.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        public ApToolStrip toolStripFunctionEvent;
        public ApToolStrip toolStripFilterEvent;
        private ApToolStripComboBoxForIcons comboBoxFilterUpload;
        private ApToolStripComboBoxForIcons comboBoxFilterCategory;
        private ApToolStripComboBoxForIcons comboBoxFilterCompetition;
        private ApToolStripButton buttonUploadFlight;

    }
}
