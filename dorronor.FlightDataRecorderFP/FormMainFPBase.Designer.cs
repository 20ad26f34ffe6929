namespace dorronor.FlightDataRecorderFP
{
    partial class FormMainFPBase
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
            this.SuspendLayout();
            // 
            // FormMainFPBase
            // 
            this.ClientSize = new System.Drawing.Size(992, 221);
            this.Name = "FormMainFPBase";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
