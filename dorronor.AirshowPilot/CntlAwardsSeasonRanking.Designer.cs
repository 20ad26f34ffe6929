using sz.UI;

namespace dorronor.AirshowPilot
{
    partial class CntlAwardsSeasonRanking
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CntlAwardsSeasonRanking));
            this.dataGridView = new ApDataGridView();
            this.toolStripFilter = new ApToolStrip();
            this.comboBoxFilterCategory = new ApToolStripComboBoxForIcons();
            this.comboBoxFilterSeason = new ApToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonGoToMyRank = new ApToolStripButton();
            this.textBoxGoToUserRank = new ApToolStripTextBox();
            this.toolStripFunction = new ApToolStrip();
            this.buttonDownloadSeasonRanking = new ApToolStripButton();
            this.panelRankingHeader = new System.Windows.Forms.Panel();
            this.tableLayoutPanelRankingHeader = new System.Windows.Forms.TableLayoutPanel();
            this.labelRankingHeader = new ApLabel();
            this.labelRankingStatus = new ApLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.toolStripFilter.SuspendLayout();
            this.toolStripFunction.SuspendLayout();
            this.panelRankingHeader.SuspendLayout();
            this.tableLayoutPanelRankingHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.ApColumnSequence = ApDataGridViewBase.ColumnSequenceType.SeasonRanking;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridView.Location = new System.Drawing.Point(0, 28);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new System.Drawing.Size(541, 87);
            this.dataGridView.TabIndex = 1;
            // 
            // toolStripFilter
            // 
            this.toolStripFilter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comboBoxFilterCategory,
            this.comboBoxFilterSeason,
            this.toolStripSeparator1,
            this.buttonGoToMyRank,
            this.textBoxGoToUserRank});
            this.toolStripFilter.Location = new System.Drawing.Point(0, 203);
            this.toolStripFilter.Name = "toolStripFilter";
            this.toolStripFilter.Size = new System.Drawing.Size(541, 39);
            this.toolStripFilter.TabIndex = 2;
            // 
            // comboBoxFilterCategory
            // 
            this.comboBoxFilterCategory.Name = "comboBoxFilterCategory";
            this.comboBoxFilterCategory.ToolTipText = "520FilterCategory";
            this.comboBoxFilterCategory.SelectedIndexChanged += new System.EventHandler(this.filterComboBox_SelectedIndexChanged);
            // 
            // comboBoxFilterSeason
            // 
            this.comboBoxFilterSeason.Name = "comboBoxFilterSeason";
            this.comboBoxFilterSeason.Size = new System.Drawing.Size(75, 39);
            this.comboBoxFilterSeason.ToolTipText = "520FilterSeason";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // buttonGoToMyRank
            // 
            this.buttonGoToMyRank.Image = ((System.Drawing.Image)(resources.GetObject("buttonGoToMyRank.Image")));
            this.buttonGoToMyRank.Name = "buttonGoToMyRank";
            this.buttonGoToMyRank.Size = new System.Drawing.Size(46, 36);
            this.buttonGoToMyRank.ToolTipText = "520GoToMyRank";
            this.buttonGoToMyRank.Click += new System.EventHandler(this.buttonGoToMyRank_Click);
            // 
            // textBoxGoToUserRank
            // 
            this.textBoxGoToUserRank.Name = "textBoxGoToUserRank";
            this.textBoxGoToUserRank.Size = new System.Drawing.Size(100, 39);
            this.textBoxGoToUserRank.ToolTipText = "520GoToUserRank";
            this.textBoxGoToUserRank.Leave += new System.EventHandler(this.textBoxGoToUserRank_Leave);
            this.textBoxGoToUserRank.TextChanged += new System.EventHandler(this.textBoxGoToUserRank_TextChanged);
            // 
            // toolStripFunction
            // 
            this.toolStripFunction.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripFunction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonDownloadSeasonRanking});
            this.toolStripFunction.Location = new System.Drawing.Point(0, 164);
            this.toolStripFunction.Name = "toolStripFunction";
            this.toolStripFunction.Size = new System.Drawing.Size(541, 39);
            this.toolStripFunction.TabIndex = 3;
            // 
            // buttonDownloadSeasonRanking
            // 
            this.buttonDownloadSeasonRanking.Image = ((System.Drawing.Image)(resources.GetObject("buttonDownloadSeasonRanking.Image")));
            this.buttonDownloadSeasonRanking.Name = "buttonDownloadSeasonRanking";
            this.buttonDownloadSeasonRanking.Size = new System.Drawing.Size(46, 36);
            this.buttonDownloadSeasonRanking.ToolTipText = "520ButtonDownloadRanking";
            this.buttonDownloadSeasonRanking.Click += new System.EventHandler(this.buttonDownloadSeasonRanking_Click);
            // 
            // panelRankingHeader
            // 
            this.panelRankingHeader.AutoSize = true;
            this.panelRankingHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelRankingHeader.Controls.Add(this.tableLayoutPanelRankingHeader);
            this.panelRankingHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRankingHeader.Location = new System.Drawing.Point(0, 0);
            this.panelRankingHeader.Name = "panelRankingHeader";
            this.panelRankingHeader.Size = new System.Drawing.Size(541, 28);
            this.panelRankingHeader.TabIndex = 6;
            // 
            // tableLayoutPanelRankingHeader
            // 
            this.tableLayoutPanelRankingHeader.AutoSize = true;
            this.tableLayoutPanelRankingHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelRankingHeader.ColumnCount = 2;
            this.tableLayoutPanelRankingHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelRankingHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelRankingHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelRankingHeader.Controls.Add(this.labelRankingHeader, 0, 0);
            this.tableLayoutPanelRankingHeader.Controls.Add(this.labelRankingStatus, 1, 0);
            this.tableLayoutPanelRankingHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelRankingHeader.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelRankingHeader.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelRankingHeader.Name = "tableLayoutPanelRankingHeader";
            this.tableLayoutPanelRankingHeader.RowCount = 1;
            this.tableLayoutPanelRankingHeader.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelRankingHeader.Size = new System.Drawing.Size(541, 28);
            this.tableLayoutPanelRankingHeader.TabIndex = 4;
            // 
            // labelRankingHeader
            // 
            this.labelRankingHeader.AutoSize = true;
            this.labelRankingHeader.FontType = FontMgr.FontType.Header;
            this.labelRankingHeader.Location = new System.Drawing.Point(3, 0);
            this.labelRankingHeader.Name = "labelRankingHeader";
            this.labelRankingHeader.Padding = new System.Windows.Forms.Padding(0, 5, 10, 10);
            this.labelRankingHeader.Size = new System.Drawing.Size(110, 28);
            this.labelRankingHeader.TabIndex = 5;
            this.labelRankingHeader.Text = "520RankingHeader";
            // 
            // labelRankingStatus
            // 
            this.labelRankingStatus.AutoSize = true;
            this.labelRankingStatus.FontType = FontMgr.FontType.Header;
            this.labelRankingStatus.Location = new System.Drawing.Point(119, 0);
            this.labelRankingStatus.Name = "labelRankingStatus";
            this.labelRankingStatus.Padding = new System.Windows.Forms.Padding(0, 5, 10, 10);
            this.labelRankingStatus.Size = new System.Drawing.Size(127, 28);
            this.labelRankingStatus.TabIndex = 4;
            this.labelRankingStatus.Text = "520RankingStatusFinal";
            // 
            // CntlAwardsSeasonRanking
            // 
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.panelRankingHeader);
            this.Controls.Add(this.toolStripFunction);
            this.Controls.Add(this.toolStripFilter);
            this.Name = "CntlAwardsSeasonRanking";
            this.Size = new System.Drawing.Size(541, 242);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.toolStripFilter.ResumeLayout(false);
            this.toolStripFilter.PerformLayout();
            this.toolStripFunction.ResumeLayout(false);
            this.toolStripFunction.PerformLayout();
            this.panelRankingHeader.ResumeLayout(false);
            this.panelRankingHeader.PerformLayout();
            this.tableLayoutPanelRankingHeader.ResumeLayout(false);
            this.tableLayoutPanelRankingHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public ApToolStrip toolStripFilter;
        private ApToolStripComboBoxForIcons comboBoxFilterCategory;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private ApToolStripButton buttonGoToMyRank;
        private ApToolStripTextBox textBoxGoToUserRank;
        private ApToolStripButton buttonDownloadSeasonRanking;
        public ApToolStrip toolStripFunction;
        private ApToolStripComboBox comboBoxFilterSeason;
        private System.Windows.Forms.Panel panelRankingHeader;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelRankingHeader;
        private ApLabel labelRankingHeader;
        private ApLabel labelRankingStatus;
        private ApDataGridView dataGridView;
    }
}
