namespace dorronor.UISim {
	partial class SzFSSimObjSelector {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent() {
			this.panelBackground = new System.Windows.Forms.Panel();
			this.panelMid = new System.Windows.Forms.Panel();
			this.dataGridView1 = new sz.UI.SzDataGridView();
			this.labelNrElements = new sz.UI.SzLabel();
			this.splitContainerButtom = new System.Windows.Forms.SplitContainer();
			this.comboBoxSelCrit1 = new sz.UI.SzComboBox();
			this.comboBoxSelCrit2 = new sz.UI.SzComboBox();
			this.panelBackground.SuspendLayout();
			this.panelMid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.splitContainerButtom.Panel1.SuspendLayout();
			this.splitContainerButtom.Panel2.SuspendLayout();
			this.splitContainerButtom.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelBackground
			// 
			this.panelBackground.Controls.Add(this.panelMid);
			this.panelBackground.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBackground.Location = new System.Drawing.Point(0, 0);
			this.panelBackground.Name = "panelBackground";
			this.panelBackground.Size = new System.Drawing.Size(329, 318);
			this.panelBackground.TabIndex = 0;
			// 
			// panelMid
			// 
			this.panelMid.Controls.Add(this.dataGridView1);
			this.panelMid.Controls.Add(this.labelNrElements);
			this.panelMid.Controls.Add(this.splitContainerButtom);
			this.panelMid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMid.Location = new System.Drawing.Point(0, 0);
			this.panelMid.Name = "panelMid";
			this.panelMid.Size = new System.Drawing.Size(329, 318);
			this.panelMid.TabIndex = 0;
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.AllowUserToResizeRows = false;
			this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
			this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Control;
			this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView1.Location = new System.Drawing.Point(0, 0);
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = true;
			this.dataGridView1.RowHeadersVisible = false;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView1.Size = new System.Drawing.Size(329, 257);
			this.dataGridView1.StandardTab = true;
			this.dataGridView1.TabIndex = 2;
			this.dataGridView1.TabStop = false;
			this.dataGridView1.Sorted += new System.EventHandler(this.dataGridView1_Sorted);
			this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
			// 
			// labelNrElements
			// 
			this.labelNrElements.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.labelNrElements.Location = new System.Drawing.Point(0, 257);
			this.labelNrElements.Name = "labelNrElements";
			this.labelNrElements.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
			this.labelNrElements.Size = new System.Drawing.Size(329, 23);
			this.labelNrElements.TabIndex = 1;
			this.labelNrElements.Text = "950Unfiltered";
			this.labelNrElements.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// splitContainerButtom
			// 
			this.splitContainerButtom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitContainerButtom.Location = new System.Drawing.Point(0, 280);
			this.splitContainerButtom.Name = "splitContainerButtom";
			// 
			// splitContainerButtom.Panel1
			// 
			this.splitContainerButtom.Panel1.Controls.Add(this.comboBoxSelCrit1);
			this.splitContainerButtom.Panel1.Padding = new System.Windows.Forms.Padding(5);
			// 
			// splitContainerButtom.Panel2
			// 
			this.splitContainerButtom.Panel2.Controls.Add(this.comboBoxSelCrit2);
			this.splitContainerButtom.Panel2.Padding = new System.Windows.Forms.Padding(5);
			this.splitContainerButtom.Size = new System.Drawing.Size(329, 38);
			this.splitContainerButtom.SplitterDistance = 164;
			this.splitContainerButtom.TabIndex = 0;
			// 
			// comboBoxSelCrit1
			// 
			this.comboBoxSelCrit1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.comboBoxSelCrit1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSelCrit1.FormattingEnabled = true;
			this.comboBoxSelCrit1.Location = new System.Drawing.Point(5, 5);
			this.comboBoxSelCrit1.Name = "comboBoxSelCrit1";
			this.comboBoxSelCrit1.Size = new System.Drawing.Size(154, 21);
			this.comboBoxSelCrit1.TabIndex = 0;
			this.comboBoxSelCrit1.SelectedIndexChanged += new System.EventHandler(this.comboBoxCreatedBy_SelectedIndexChanged);
			// 
			// comboBoxSelCrit2
			// 
			this.comboBoxSelCrit2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.comboBoxSelCrit2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSelCrit2.FormattingEnabled = true;
			this.comboBoxSelCrit2.Location = new System.Drawing.Point(5, 5);
			this.comboBoxSelCrit2.Name = "comboBoxSelCrit2";
			this.comboBoxSelCrit2.Size = new System.Drawing.Size(151, 21);
			this.comboBoxSelCrit2.TabIndex = 0;
			this.comboBoxSelCrit2.SelectedIndexChanged += new System.EventHandler(this.comboBoxCategory_SelectedIndexChanged);
			// 
			// SzFSSimObjSelector
			// 
			this.Controls.Add(this.panelBackground);
			this.Name = "SzFSSimObjSelector";
			this.Size = new System.Drawing.Size(329, 318);
			this.panelBackground.ResumeLayout(false);
			this.panelMid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.splitContainerButtom.Panel1.ResumeLayout(false);
			this.splitContainerButtom.Panel2.ResumeLayout(false);
			this.splitContainerButtom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		protected sz.UI.SzDataGridView dataGridView1;
		protected System.Windows.Forms.Panel panelBackground;
		protected System.Windows.Forms.Panel panelMid;
		protected sz.UI.SzComboBox comboBoxSelCrit1;
		protected sz.UI.SzComboBox comboBoxSelCrit2;
		protected sz.UI.SzLabel labelNrElements;
		protected System.Windows.Forms.SplitContainer splitContainerButtom;
	}
}
