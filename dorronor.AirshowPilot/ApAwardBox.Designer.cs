using System.Drawing;
using System.Windows.Forms;
using sz.UI;

namespace dorronor.AirshowPilot {
    partial class ApAwardBox {

        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApAwardBox));
            this.tableLayoutPanel = new TableLayoutPanel();
            this.labelOnOffline = new ApLabel();
            this.labelDate = new ApLabel();
            this.labelEventDescr = new ApLabel();
            this.labelAirport = new ApLabel();
            this.labelIcao = new ApLabel();
            this.labelCategory = new ApLabel();
            this.buttonAward = new ApButton();
            this.panelBorder = new Panel();
            this.toolTip = new SzToolTip();
            this.tableLayoutPanel.SuspendLayout();
            this.panelBorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.BackColor = Color.WhiteSmoke;
            this.tableLayoutPanel.ColumnCount = 3;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel.Controls.Add(this.labelOnOffline, 2, 4);
            this.tableLayoutPanel.Controls.Add(this.labelDate, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.labelEventDescr, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.labelAirport, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.labelIcao, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.labelCategory, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.buttonAward, 0, 0);
            this.tableLayoutPanel.Location = new Point(1, 1);
            this.tableLayoutPanel.Margin = new Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 5;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 58F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 18F));
            this.tableLayoutPanel.Size = new Size(120, 128);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // labelOnOffline
            // 
            this.labelOnOffline.Dock = DockStyle.Fill;
            this.labelOnOffline.Image = ((Image)(resources.GetObject("labelOnOffline.Image")));
            this.labelOnOffline.ImageAlign = ContentAlignment.TopLeft;
            this.labelOnOffline.Location = new Point(88, 109);
            this.labelOnOffline.Margin = new Padding(0);
            this.labelOnOffline.Name = "labelOnOffline";
            this.labelOnOffline.Size = new Size(32, 19);
            this.labelOnOffline.TabIndex = 5;
            // 
            // labelDate
            // 
            this.labelDate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelDate.AutoEllipsis = true;
            this.labelDate.AutoSize = true;
            this.tableLayoutPanel.SetColumnSpan(this.labelDate, 3);
            this.labelDate.FontType = FontMgr.FontType.Small;
            this.labelDate.Location = new Point(3, 58);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new Size(114, 13);
            this.labelDate.TabIndex = 0;
            this.labelDate.Text = "date";
            this.labelDate.TextAlign = ContentAlignment.TopCenter;
            // 
            // labelEventDescr
            // 
            this.labelEventDescr.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelEventDescr.AutoEllipsis = true;
            this.labelEventDescr.AutoSize = true;
            this.tableLayoutPanel.SetColumnSpan(this.labelEventDescr, 3);
            this.labelEventDescr.FontType = FontMgr.FontType.Small;
            this.labelEventDescr.Location = new Point(3, 75);
            this.labelEventDescr.Name = "labelEventDescr";
            this.labelEventDescr.Size = new Size(114, 13);
            this.labelEventDescr.TabIndex = 2;
            this.labelEventDescr.Text = "eventDescr";
            this.labelEventDescr.TextAlign = ContentAlignment.TopCenter;
            // 
            // labelAirport
            // 
            this.labelAirport.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelAirport.AutoEllipsis = true;
            this.labelAirport.AutoSize = true;
            this.tableLayoutPanel.SetColumnSpan(this.labelAirport, 3);
            this.labelAirport.FontType = FontMgr.FontType.Small;
            this.labelAirport.Location = new Point(3, 92);
            this.labelAirport.Name = "labelAirport";
            this.labelAirport.Size = new Size(114, 13);
            this.labelAirport.TabIndex = 1;
            this.labelAirport.Text = "airport";
            this.labelAirport.TextAlign = ContentAlignment.TopCenter;
            // 
            // labelIcao
            // 
            this.labelIcao.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelIcao.AutoEllipsis = true;
            this.labelIcao.AutoSize = true;
            this.labelIcao.FontType = FontMgr.FontType.Small;
            this.labelIcao.Location = new Point(35, 109);
            this.labelIcao.Name = "labelIcao";
            this.labelIcao.Size = new Size(50, 13);
            this.labelIcao.TabIndex = 3;
            this.labelIcao.Text = "Icao";
            this.labelIcao.TextAlign = ContentAlignment.TopCenter;
            // 
            // labelCategory
            // 
            this.labelCategory.Dock = DockStyle.Fill;
            this.labelCategory.Image = ((Image)(resources.GetObject("labelCategory.Image")));
            this.labelCategory.ImageAlign = ContentAlignment.TopRight;
            this.labelCategory.Location = new Point(0, 109);
            this.labelCategory.Margin = new Padding(0);
            this.labelCategory.Name = "labelCategory";
            this.labelCategory.Size = new Size(32, 19);
            this.labelCategory.TabIndex = 4;
            this.labelCategory.TextAlign = ContentAlignment.TopRight;
            // 
            // buttonAward
            // 
            this.buttonAward.AutoSize = true;
            this.buttonAward.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonAward.BackColor = Color.Transparent;
            this.tableLayoutPanel.SetColumnSpan(this.buttonAward, 3);
            this.buttonAward.Cursor = Cursors.Hand;
            this.buttonAward.Dock = DockStyle.Fill;
            this.buttonAward.FlatAppearance.BorderSize = 0;
            this.buttonAward.FlatStyle = FlatStyle.Flat;
            this.buttonAward.Image = ((Image)(resources.GetObject("buttonAward.Image")));
            this.buttonAward.Location = new Point(3, 3);
            this.buttonAward.Name = "buttonAward";
            this.buttonAward.Size = new Size(114, 52);
            this.buttonAward.TabIndex = 6;
            this.buttonAward.UseVisualStyleBackColor = false;
            // 
            // panelBorder
            // 
            this.panelBorder.AutoSize = true;
            this.panelBorder.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelBorder.BackColor = Color.OliveDrab;
            this.panelBorder.Controls.Add(this.tableLayoutPanel);
            this.panelBorder.Location = new Point(0, 14);
            this.panelBorder.Name = "panelBorder";
            this.panelBorder.Padding = new Padding(1);
            this.panelBorder.Size = new Size(122, 130);
            this.panelBorder.TabIndex = 1;
            // 
            // ApAwardBox
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.panelBorder);
            this.Margin = new Padding(0);
            this.Name = "ApAwardBox";
            this.Size = new Size(150, 155);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.panelBorder.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private TableLayoutPanel tableLayoutPanel;
        private ApLabel labelDate;
        private ApLabel labelEventDescr;
        private ApLabel labelAirport;
        private ApLabel labelIcao;
        private ApLabel labelCategory;
        private ApLabel labelOnOffline;
        private ApButton buttonAward;
        private Panel panelBorder;
        private SzToolTip toolTip;
    }
}
