namespace dorronor.AirshowPilot
{
    partial class FormEventList {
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEventList));
            this.dataGridView = new dorronor.AirshowPilot.ApDataGridView();
            this.toolStripMyFunction = new dorronor.AirshowPilot.ApToolStrip();
            this.buttonGoToEvent = new dorronor.AirshowPilot.ApToolStripButton();
            this.toolStripMyFilter = new dorronor.AirshowPilot.ApToolStrip();
            this.comboBoxFilterOnOffline = new dorronor.AirshowPilot.ApToolStripComboBoxForIcons();
            this.comboBoxFilterEventState = new dorronor.AirshowPilot.ApToolStripComboBoxForIcons();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.toolStripMyFunction.SuspendLayout();
            this.toolStripMyFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.ApColumnSequence = dorronor.AirshowPilot.ApDataGridViewBase.ColumnSequenceType.Event;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridView.Location = new System.Drawing.Point(0, 178);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new System.Drawing.Size(780, 297);
            this.dataGridView.TabIndex = 4;
            this.dataGridView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseDoubleClick);
            // 
            // toolStripMyFunction
            // 
            this.toolStripMyFunction.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripMyFunction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonGoToEvent});
            this.toolStripMyFunction.Location = new System.Drawing.Point(0, 527);
            this.toolStripMyFunction.Name = "toolStripMyFunction";
            this.toolStripMyFunction.Size = new System.Drawing.Size(780, 39);
            this.toolStripMyFunction.TabIndex = 0;
            // 
            // buttonGoToEvent
            // 
            this.buttonGoToEvent.Image = ((System.Drawing.Image)(resources.GetObject("buttonGoToEvent.Image")));
            this.buttonGoToEvent.Name = "buttonGoToEvent";
            this.buttonGoToEvent.Size = new System.Drawing.Size(46, 36);
            this.buttonGoToEvent.ToolTipText = "120GoToEvent";
            this.buttonGoToEvent.Click += new System.EventHandler(this.buttonGoToEvent_Click);
            // 
            // toolStripMyFilter
            // 
            this.toolStripMyFilter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripMyFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comboBoxFilterOnOffline,
            this.comboBoxFilterEventState});
            this.toolStripMyFilter.Location = new System.Drawing.Point(0, 500);
            this.toolStripMyFilter.Name = "toolStripMyFilter";
            this.toolStripMyFilter.Size = new System.Drawing.Size(780, 27);
            this.toolStripMyFilter.TabIndex = 5;
            // 
            // comboBoxFilterOnOffline
            // 
            this.comboBoxFilterOnOffline.Name = "comboBoxFilterOnOffline";
            this.comboBoxFilterOnOffline.ToolTipText = "120FilterOnOffline";
            // 
            // comboBoxFilterEventState
            // 
            this.comboBoxFilterEventState.Name = "comboBoxFilterEventState";
            this.comboBoxFilterEventState.ToolTipText = "120FilterEventState";
            // 
            // FormEventList
            // 
            this.ApHeaderText = "120EventListTitle";
            this.Controls.Add(this.toolStripMyFilter);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.toolStripMyFunction);
            this.Name = "FormEventList";
            this.Load += new System.EventHandler(this.FormEventList_Load);
            this.Controls.SetChildIndex(this.toolStripMyFunction, 0);
            this.Controls.SetChildIndex(this.dataGridView, 0);
            this.Controls.SetChildIndex(this.toolStripMyFilter, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.toolStripMyFunction.ResumeLayout(false);
            this.toolStripMyFunction.PerformLayout();
            this.toolStripMyFilter.ResumeLayout(false);
            this.toolStripMyFilter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ApDataGridView dataGridView;
        private ApToolStrip toolStripMyFunction;
        private ApToolStrip toolStripMyFilter;
        private ApToolStripButton buttonGoToEvent;
        private ApToolStripComboBoxForIcons comboBoxFilterOnOffline;
        private ApToolStripComboBoxForIcons comboBoxFilterEventState;
    }
}
