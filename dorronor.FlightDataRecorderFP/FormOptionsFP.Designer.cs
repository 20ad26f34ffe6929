namespace dorronor.FlightDataRecorderFP
{
    partial class FormOptionsFP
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.markGateExampel = new System.Windows.Forms.Label();
            this.labelSizeGate = new sz.UI.SzLabel();
            this.numUpDownGateHeight = new sz.UI.SzNumericUpDown();
            this.labelX3 = new sz.UI.SzLabel();
            this.numUpDownGateWidth = new sz.UI.SzNumericUpDown();
            this.labelShowAcftFigures = new sz.UI.SzLabel();
            this.comboBoxShowAcftProg = new sz.UI.SzComboBox();
            this.labelShowAcftProg = new sz.UI.SzLabel();
            this.comboBoxShowAcftFigures = new sz.UI.SzComboBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownGateHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownGateWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelShowAcftProg);
            this.panel1.Controls.Add(this.comboBoxShowAcftFigures);
            this.panel1.Controls.Add(this.labelShowAcftFigures);
            this.panel1.Controls.Add(this.comboBoxShowAcftProg);
            this.panel1.Controls.Add(this.markGateExampel);
            this.panel1.Controls.Add(this.labelSizeGate);
            this.panel1.Controls.Add(this.numUpDownGateHeight);
            this.panel1.Controls.Add(this.labelX3);
            this.panel1.Controls.Add(this.numUpDownGateWidth);
            this.panel1.TabIndex = 0;
            this.panel1.Controls.SetChildIndex(this.numUpDownGateWidth, 0);
            this.panel1.Controls.SetChildIndex(this.labelX3, 0);
            this.panel1.Controls.SetChildIndex(this.numUpDownGateHeight, 0);
            this.panel1.Controls.SetChildIndex(this.labelSizeGate, 0);
            this.panel1.Controls.SetChildIndex(this.markGateExampel, 0);
            this.panel1.Controls.SetChildIndex(this.comboBoxShowAcftProg, 0);
            this.panel1.Controls.SetChildIndex(this.labelShowAcftFigures, 0);
            this.panel1.Controls.SetChildIndex(this.comboBoxShowAcftFigures, 0);
            this.panel1.Controls.SetChildIndex(this.labelShowAcftProg, 0);
            // 
            // buttonOK
            // 
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // checkShowMiniFormRecording
            // 
            this.checkShowMiniFormRecording.Visible = false;
            // 
            // markGateExampel
            // 
            this.markGateExampel.BackColor = System.Drawing.Color.Goldenrod;
            this.markGateExampel.Location = new System.Drawing.Point(333, 147);
            this.markGateExampel.Name = "markGateExampel";
            this.markGateExampel.Size = new System.Drawing.Size(2, 20);
            this.markGateExampel.TabIndex = 26;
            // 
            // labelSizeGate
            // 
            this.labelSizeGate.AutoSize = true;
            this.labelSizeGate.Location = new System.Drawing.Point(2, 149);
            this.labelSizeGate.Name = "labelSizeGate";
            this.labelSizeGate.Size = new System.Drawing.Size(98, 13);
            this.labelSizeGate.TabIndex = 25;
            this.labelSizeGate.Text = "030MarkSizeFigure";
            // 
            // numUpDownGateHeight
            // 
            this.numUpDownGateHeight.AutoSize = true;
            this.numUpDownGateHeight.Location = new System.Drawing.Point(265, 147);
            this.numUpDownGateHeight.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.numUpDownGateHeight.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numUpDownGateHeight.Name = "numUpDownGateHeight";
            this.numUpDownGateHeight.Size = new System.Drawing.Size(41, 20);
            this.numUpDownGateHeight.TabIndex = 9;
            this.numUpDownGateHeight.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numUpDownGateHeight.ValueChanged += new System.EventHandler(this.numUpDownGate_ValueChanged);
            // 
            // labelX3
            // 
            this.labelX3.AutoSize = true;
            this.labelX3.Location = new System.Drawing.Point(250, 149);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(30, 13);
            this.labelX3.TabIndex = 23;
            this.labelX3.Text = "030x";
            // 
            // numUpDownGateWidth
            // 
            this.numUpDownGateWidth.AutoSize = true;
            this.numUpDownGateWidth.Location = new System.Drawing.Point(208, 147);
            this.numUpDownGateWidth.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numUpDownGateWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownGateWidth.Name = "numUpDownGateWidth";
            this.numUpDownGateWidth.Size = new System.Drawing.Size(31, 20);
            this.numUpDownGateWidth.TabIndex = 8;
            this.numUpDownGateWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownGateWidth.ValueChanged += new System.EventHandler(this.numUpDownGate_ValueChanged);
            // 
            // labelShowAcftFigures
            // 
            this.labelShowAcftFigures.AutoSize = true;
            this.labelShowAcftFigures.Location = new System.Drawing.Point(370, 71);
            this.labelShowAcftFigures.Name = "labelShowAcftFigures";
            this.labelShowAcftFigures.Size = new System.Drawing.Size(141, 13);
            this.labelShowAcftFigures.TabIndex = 28;
            this.labelShowAcftFigures.Text = "030ShowAircraftAeroFigures";
            // 
            // comboBoxShowAcftProg
            // 
            this.comboBoxShowAcftProg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxShowAcftProg.FormattingEnabled = true;
            this.comboBoxShowAcftProg.Location = new System.Drawing.Point(541, 41);
            this.comboBoxShowAcftProg.Name = "comboBoxShowAcftProg";
            this.comboBoxShowAcftProg.Size = new System.Drawing.Size(136, 21);
            this.comboBoxShowAcftProg.TabIndex = 27;
            // 
            // labelShowAcftProg
            // 
            this.labelShowAcftProg.AutoSize = true;
            this.labelShowAcftProg.Location = new System.Drawing.Point(370, 44);
            this.labelShowAcftProg.Name = "labelShowAcftProg";
            this.labelShowAcftProg.Size = new System.Drawing.Size(132, 13);
            this.labelShowAcftProg.TabIndex = 30;
            this.labelShowAcftProg.Text = "030ShowAircraftFlightProg";
            // 
            // comboBoxShowAcftFigures
            // 
            this.comboBoxShowAcftFigures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxShowAcftFigures.FormattingEnabled = true;
            this.comboBoxShowAcftFigures.Location = new System.Drawing.Point(541, 68);
            this.comboBoxShowAcftFigures.Name = "comboBoxShowAcftFigures";
            this.comboBoxShowAcftFigures.Size = new System.Drawing.Size(136, 21);
            this.comboBoxShowAcftFigures.TabIndex = 29;
            // 
            // FormOptionsFP
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(689, 481);
            this.Name = "FormOptionsFP";
            this.Load += new System.EventHandler(this.FormOptionsFP_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownGateHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownGateWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label markGateExampel;
        private sz.UI.SzLabel labelSizeGate;
        private sz.UI.SzNumericUpDown numUpDownGateHeight;
        private sz.UI.SzLabel labelX3;
        private sz.UI.SzNumericUpDown numUpDownGateWidth;
        private sz.UI.SzLabel labelShowAcftProg;
        private sz.UI.SzComboBox comboBoxShowAcftFigures;
        private sz.UI.SzLabel labelShowAcftFigures;
        private sz.UI.SzComboBox comboBoxShowAcftProg;
    }
}
