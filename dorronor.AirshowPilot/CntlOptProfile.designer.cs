namespace dorronor.AirshowPilot {
    partial class CntlOptProfile
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CntlOptProfile));
            this.panelOffline = new System.Windows.Forms.Panel();
            this.tableOffline = new System.Windows.Forms.TableLayoutPanel();
            this.labelOfflineTimeOfDay = new dorronor.AirshowPilot.ApLabel();
            this.comboBoxOfflineDayOfWeek = new dorronor.AirshowPilot.ApComboBox();
            this.labelOfflineDayOfWeek = new dorronor.AirshowPilot.ApLabel();
            this.labelOfflineNrWeeks = new dorronor.AirshowPilot.ApLabel();
            this.numNrWeeks = new dorronor.AirshowPilot.ApNumericUpDown();
            this.timeOfDayPicker = new dorronor.AirshowPilot.ApTimeOfDayPicker();
            this.labelHeaderOffline = new dorronor.AirshowPilot.ApLabel();
            this.labelProgMode = new dorronor.AirshowPilot.ApLabel();
            this.comboBoxProgMode = new dorronor.AirshowPilot.ApComboBox();
            this.panelProfile = new System.Windows.Forms.Panel();
            this.tableProfile = new System.Windows.Forms.TableLayoutPanel();
            this.labelUserName = new dorronor.AirshowPilot.ApLabel();
            this.labelHomeBase = new dorronor.AirshowPilot.ApLabel();
            this.textBoxUserName = new dorronor.AirshowPilot.ApTextBox();
            this.textBoxHomeBase = new dorronor.AirshowPilot.ApTextBox();
            this.buttonGoToHomeBase = new dorronor.AirshowPilot.ApButton();
            this.labelHeaderGeneral = new dorronor.AirshowPilot.ApLabel();
            this.panelOnline = new System.Windows.Forms.Panel();
            this.tableOnline = new System.Windows.Forms.TableLayoutPanel();
            this.labelUserRegistered = new dorronor.AirshowPilot.ApLabel();
            this.labelHeaderOnline = new dorronor.AirshowPilot.ApLabel();
            this.labelAskBeforeUsingInternet = new dorronor.AirshowPilot.ApLabel();
            this.checkBoxAskBeforeUsingInternet = new dorronor.AirshowPilot.ApCheckBox();
            this.checkBoxUserRegistered = new dorronor.AirshowPilot.ApCheckBox();
            this.toolStripFunction = new dorronor.AirshowPilot.ApToolStrip();
            this.buttonRegisterUser = new dorronor.AirshowPilot.ApToolStripButton();
            this.tableAll = new System.Windows.Forms.TableLayoutPanel();
            this.panelOffline.SuspendLayout();
            this.tableOffline.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNrWeeks)).BeginInit();
            this.panelProfile.SuspendLayout();
            this.tableProfile.SuspendLayout();
            this.panelOnline.SuspendLayout();
            this.tableOnline.SuspendLayout();
            this.toolStripFunction.SuspendLayout();
            this.tableAll.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelOffline
            // 
            this.panelOffline.AutoSize = true;
            this.panelOffline.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelOffline.BackColor = System.Drawing.Color.OliveDrab;
            this.panelOffline.Controls.Add(this.tableOffline);
            this.panelOffline.Location = new System.Drawing.Point(0, 143);
            this.panelOffline.Margin = new System.Windows.Forms.Padding(0, 25, 0, 0);
            this.panelOffline.Name = "panelOffline";
            this.panelOffline.Padding = new System.Windows.Forms.Padding(1);
            this.panelOffline.Size = new System.Drawing.Size(219, 110);
            this.panelOffline.TabIndex = 2;
            // 
            // tableOffline
            // 
            this.tableOffline.AutoSize = true;
            this.tableOffline.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableOffline.BackColor = System.Drawing.Color.White;
            this.tableOffline.ColumnCount = 2;
            this.tableOffline.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableOffline.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableOffline.Controls.Add(this.labelOfflineTimeOfDay, 0, 3);
            this.tableOffline.Controls.Add(this.comboBoxOfflineDayOfWeek, 1, 2);
            this.tableOffline.Controls.Add(this.labelOfflineDayOfWeek, 0, 2);
            this.tableOffline.Controls.Add(this.labelOfflineNrWeeks, 0, 1);
            this.tableOffline.Controls.Add(this.numNrWeeks, 1, 1);
            this.tableOffline.Controls.Add(this.timeOfDayPicker, 1, 3);
            this.tableOffline.Controls.Add(this.labelHeaderOffline, 0, 0);
            this.tableOffline.Location = new System.Drawing.Point(1, 1);
            this.tableOffline.Margin = new System.Windows.Forms.Padding(0);
            this.tableOffline.Name = "tableOffline";
            this.tableOffline.RowCount = 4;
            this.tableOffline.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableOffline.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableOffline.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableOffline.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableOffline.Size = new System.Drawing.Size(217, 108);
            this.tableOffline.TabIndex = 0;
            // 
            // labelOfflineTimeOfDay
            // 
            this.labelOfflineTimeOfDay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOfflineTimeOfDay.AutoSize = true;
            this.labelOfflineTimeOfDay.Location = new System.Drawing.Point(3, 81);
            this.labelOfflineTimeOfDay.Name = "labelOfflineTimeOfDay";
            this.labelOfflineTimeOfDay.Size = new System.Drawing.Size(78, 27);
            this.labelOfflineTimeOfDay.TabIndex = 6;
            this.labelOfflineTimeOfDay.Text = "420TimeOfDay";
            this.labelOfflineTimeOfDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxOfflineDayOfWeek
            // 
            this.comboBoxOfflineDayOfWeek.FormattingEnabled = true;
            this.comboBoxOfflineDayOfWeek.Location = new System.Drawing.Point(93, 57);
            this.comboBoxOfflineDayOfWeek.Name = "comboBoxOfflineDayOfWeek";
            this.comboBoxOfflineDayOfWeek.Size = new System.Drawing.Size(121, 21);
            this.comboBoxOfflineDayOfWeek.TabIndex = 1;
            // 
            // labelOfflineDayOfWeek
            // 
            this.labelOfflineDayOfWeek.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOfflineDayOfWeek.AutoSize = true;
            this.labelOfflineDayOfWeek.Location = new System.Drawing.Point(3, 54);
            this.labelOfflineDayOfWeek.Name = "labelOfflineDayOfWeek";
            this.labelOfflineDayOfWeek.Size = new System.Drawing.Size(84, 27);
            this.labelOfflineDayOfWeek.TabIndex = 3;
            this.labelOfflineDayOfWeek.Text = "420DayOfWeek";
            this.labelOfflineDayOfWeek.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelOfflineNrWeeks
            // 
            this.labelOfflineNrWeeks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOfflineNrWeeks.AutoSize = true;
            this.labelOfflineNrWeeks.Location = new System.Drawing.Point(3, 27);
            this.labelOfflineNrWeeks.Name = "labelOfflineNrWeeks";
            this.labelOfflineNrWeeks.Size = new System.Drawing.Size(70, 27);
            this.labelOfflineNrWeeks.TabIndex = 2;
            this.labelOfflineNrWeeks.Text = "420NrWeeks";
            this.labelOfflineNrWeeks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numNrWeeks
            // 
            this.numNrWeeks.AutoSize = true;
            this.numNrWeeks.Location = new System.Drawing.Point(93, 30);
            this.numNrWeeks.Maximum = new decimal(new int[] {
            13,
            0,
            0,
            0});
            this.numNrWeeks.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numNrWeeks.Name = "numNrWeeks";
            this.numNrWeeks.Size = new System.Drawing.Size(35, 20);
            this.numNrWeeks.TabIndex = 0;
            this.numNrWeeks.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numNrWeeks.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // timeOfDayPicker
            // 
            this.timeOfDayPicker.CustomFormat = "HH\':00\'";
            this.timeOfDayPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeOfDayPicker.Location = new System.Drawing.Point(93, 84);
            this.timeOfDayPicker.Name = "timeOfDayPicker";
            this.timeOfDayPicker.ShowUpDown = true;
            this.timeOfDayPicker.Size = new System.Drawing.Size(121, 20);
            this.timeOfDayPicker.TabIndex = 2;
            this.timeOfDayPicker.Value = System.TimeSpan.Parse("20:13:38.5629046");
            // 
            // labelHeaderOffline
            // 
            this.labelHeaderOffline.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeaderOffline.AutoSize = true;
            this.tableOffline.SetColumnSpan(this.labelHeaderOffline, 2);
            this.labelHeaderOffline.FontType = sz.UI.FontMgr.FontType.SegoeUILarge;
            this.labelHeaderOffline.Location = new System.Drawing.Point(3, 0);
            this.labelHeaderOffline.Name = "labelHeaderOffline";
            this.labelHeaderOffline.Size = new System.Drawing.Size(211, 27);
            this.labelHeaderOffline.TabIndex = 8;
            this.labelHeaderOffline.Text = "420HeaderOffline";
            this.labelHeaderOffline.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelProgMode
            // 
            this.labelProgMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelProgMode.AutoSize = true;
            this.labelProgMode.Location = new System.Drawing.Point(3, 87);
            this.labelProgMode.Name = "labelProgMode";
            this.labelProgMode.Size = new System.Drawing.Size(91, 29);
            this.labelProgMode.TabIndex = 0;
            this.labelProgMode.Text = "420ProgramMode";
            this.labelProgMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxProgMode
            // 
            this.comboBoxProgMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxProgMode.FormattingEnabled = true;
            this.comboBoxProgMode.Location = new System.Drawing.Point(116, 90);
            this.comboBoxProgMode.Name = "comboBoxProgMode";
            this.comboBoxProgMode.Size = new System.Drawing.Size(121, 21);
            this.comboBoxProgMode.TabIndex = 0;
            // 
            // panelProfile
            // 
            this.panelProfile.AutoSize = true;
            this.panelProfile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelProfile.BackColor = System.Drawing.Color.OliveDrab;
            this.panelProfile.Controls.Add(this.tableProfile);
            this.panelProfile.Location = new System.Drawing.Point(0, 0);
            this.panelProfile.Margin = new System.Windows.Forms.Padding(0);
            this.panelProfile.Name = "panelProfile";
            this.panelProfile.Padding = new System.Windows.Forms.Padding(1);
            this.panelProfile.Size = new System.Drawing.Size(472, 118);
            this.panelProfile.TabIndex = 0;
            // 
            // tableProfile
            // 
            this.tableProfile.AutoSize = true;
            this.tableProfile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableProfile.BackColor = System.Drawing.Color.White;
            this.tableProfile.ColumnCount = 3;
            this.tableProfile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableProfile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableProfile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableProfile.Controls.Add(this.labelUserName, 0, 1);
            this.tableProfile.Controls.Add(this.labelHomeBase, 0, 2);
            this.tableProfile.Controls.Add(this.textBoxUserName, 1, 1);
            this.tableProfile.Controls.Add(this.textBoxHomeBase, 1, 2);
            this.tableProfile.Controls.Add(this.buttonGoToHomeBase, 2, 2);
            this.tableProfile.Controls.Add(this.labelProgMode, 0, 3);
            this.tableProfile.Controls.Add(this.comboBoxProgMode, 1, 3);
            this.tableProfile.Controls.Add(this.labelHeaderGeneral, 0, 0);
            this.tableProfile.Location = new System.Drawing.Point(1, 1);
            this.tableProfile.Margin = new System.Windows.Forms.Padding(0);
            this.tableProfile.Name = "tableProfile";
            this.tableProfile.RowCount = 4;
            this.tableProfile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableProfile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableProfile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableProfile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableProfile.Size = new System.Drawing.Size(470, 116);
            this.tableProfile.TabIndex = 0;
            // 
            // labelUserName
            // 
            this.labelUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelUserName.AutoSize = true;
            this.labelUserName.Location = new System.Drawing.Point(3, 29);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(75, 29);
            this.labelUserName.TabIndex = 3;
            this.labelUserName.Text = "420UserName";
            this.labelUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHomeBase
            // 
            this.labelHomeBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelHomeBase.AutoSize = true;
            this.labelHomeBase.Location = new System.Drawing.Point(3, 58);
            this.labelHomeBase.Name = "labelHomeBase";
            this.labelHomeBase.Size = new System.Drawing.Size(107, 29);
            this.labelHomeBase.TabIndex = 2;
            this.labelHomeBase.Text = "420HomeBaseAirport";
            this.labelHomeBase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUserName.Location = new System.Drawing.Point(116, 32);
            this.textBoxUserName.MaxLength = 30;
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(200, 20);
            this.textBoxUserName.TabIndex = 0;
            // 
            // textBoxHomeBase
            // 
            this.textBoxHomeBase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxHomeBase.Location = new System.Drawing.Point(116, 61);
            this.textBoxHomeBase.Name = "textBoxHomeBase";
            this.textBoxHomeBase.ReadOnly = true;
            this.textBoxHomeBase.Size = new System.Drawing.Size(200, 20);
            this.textBoxHomeBase.TabIndex = 8;
            this.textBoxHomeBase.TabStop = false;
            // 
            // buttonGoToHomeBase
            // 
            this.buttonGoToHomeBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonGoToHomeBase.AutoSize = true;
            this.buttonGoToHomeBase.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonGoToHomeBase.Location = new System.Drawing.Point(322, 61);
            this.buttonGoToHomeBase.Name = "buttonGoToHomeBase";
            this.buttonGoToHomeBase.Size = new System.Drawing.Size(145, 23);
            this.buttonGoToHomeBase.TabIndex = 1;
            this.buttonGoToHomeBase.Text = "420ButtonGoToHomeBase";
            this.buttonGoToHomeBase.UseVisualStyleBackColor = true;
            this.buttonGoToHomeBase.Click += new System.EventHandler(this.buttonGoToHomeBase_Click);
            // 
            // labelHeaderGeneral
            // 
            this.labelHeaderGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeaderGeneral.AutoSize = true;
            this.tableProfile.SetColumnSpan(this.labelHeaderGeneral, 2);
            this.labelHeaderGeneral.FontType = sz.UI.FontMgr.FontType.SegoeUILarge;
            this.labelHeaderGeneral.Location = new System.Drawing.Point(3, 0);
            this.labelHeaderGeneral.Name = "labelHeaderGeneral";
            this.labelHeaderGeneral.Size = new System.Drawing.Size(313, 29);
            this.labelHeaderGeneral.TabIndex = 9;
            this.labelHeaderGeneral.Text = "420HeaderGeneral";
            this.labelHeaderGeneral.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelOnline
            // 
            this.panelOnline.AutoSize = true;
            this.panelOnline.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelOnline.BackColor = System.Drawing.Color.OliveDrab;
            this.panelOnline.Controls.Add(this.tableOnline);
            this.panelOnline.Location = new System.Drawing.Point(0, 278);
            this.panelOnline.Margin = new System.Windows.Forms.Padding(0, 25, 0, 0);
            this.panelOnline.Name = "panelOnline";
            this.panelOnline.Padding = new System.Windows.Forms.Padding(1);
            this.panelOnline.Size = new System.Drawing.Size(166, 62);
            this.panelOnline.TabIndex = 4;
            // 
            // tableOnline
            // 
            this.tableOnline.AutoSize = true;
            this.tableOnline.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableOnline.BackColor = System.Drawing.Color.White;
            this.tableOnline.ColumnCount = 2;
            this.tableOnline.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableOnline.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableOnline.Controls.Add(this.labelUserRegistered, 0, 1);
            this.tableOnline.Controls.Add(this.labelHeaderOnline, 0, 0);
            this.tableOnline.Controls.Add(this.labelAskBeforeUsingInternet, 0, 2);
            this.tableOnline.Controls.Add(this.checkBoxAskBeforeUsingInternet, 1, 2);
            this.tableOnline.Controls.Add(this.checkBoxUserRegistered, 1, 1);
            this.tableOnline.Location = new System.Drawing.Point(1, 1);
            this.tableOnline.Margin = new System.Windows.Forms.Padding(0);
            this.tableOnline.Name = "tableOnline";
            this.tableOnline.RowCount = 3;
            this.tableOnline.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableOnline.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableOnline.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableOnline.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableOnline.Size = new System.Drawing.Size(164, 60);
            this.tableOnline.TabIndex = 0;
            // 
            // labelUserRegistered
            // 
            this.labelUserRegistered.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelUserRegistered.AutoSize = true;
            this.labelUserRegistered.Location = new System.Drawing.Point(3, 20);
            this.labelUserRegistered.Name = "labelUserRegistered";
            this.labelUserRegistered.Size = new System.Drawing.Size(98, 20);
            this.labelUserRegistered.TabIndex = 11;
            this.labelUserRegistered.Text = "420UserRegistered";
            this.labelUserRegistered.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeaderOnline
            // 
            this.labelHeaderOnline.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeaderOnline.AutoSize = true;
            this.tableOnline.SetColumnSpan(this.labelHeaderOnline, 2);
            this.labelHeaderOnline.FontType = sz.UI.FontMgr.FontType.SegoeUILarge;
            this.labelHeaderOnline.Location = new System.Drawing.Point(3, 0);
            this.labelHeaderOnline.Name = "labelHeaderOnline";
            this.labelHeaderOnline.Size = new System.Drawing.Size(158, 20);
            this.labelHeaderOnline.TabIndex = 10;
            this.labelHeaderOnline.Text = "420HeaderOnline";
            this.labelHeaderOnline.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelAskBeforeUsingInternet
            // 
            this.labelAskBeforeUsingInternet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelAskBeforeUsingInternet.AutoSize = true;
            this.labelAskBeforeUsingInternet.Location = new System.Drawing.Point(3, 40);
            this.labelAskBeforeUsingInternet.Name = "labelAskBeforeUsingInternet";
            this.labelAskBeforeUsingInternet.Size = new System.Drawing.Size(137, 20);
            this.labelAskBeforeUsingInternet.TabIndex = 2;
            this.labelAskBeforeUsingInternet.Text = "420AskBeforeUsingInternet";
            this.labelAskBeforeUsingInternet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxAskBeforeUsingInternet
            // 
            this.checkBoxAskBeforeUsingInternet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxAskBeforeUsingInternet.AutoSize = true;
            this.checkBoxAskBeforeUsingInternet.Location = new System.Drawing.Point(146, 43);
            this.checkBoxAskBeforeUsingInternet.Name = "checkBoxAskBeforeUsingInternet";
            this.checkBoxAskBeforeUsingInternet.Size = new System.Drawing.Size(15, 14);
            this.checkBoxAskBeforeUsingInternet.TabIndex = 2;
            this.checkBoxAskBeforeUsingInternet.UseVisualStyleBackColor = true;
            // 
            // checkBoxUserRegistered
            // 
            this.checkBoxUserRegistered.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxUserRegistered.AutoSize = true;
            this.checkBoxUserRegistered.Enabled = false;
            this.checkBoxUserRegistered.Location = new System.Drawing.Point(146, 23);
            this.checkBoxUserRegistered.Name = "checkBoxUserRegistered";
            this.checkBoxUserRegistered.Size = new System.Drawing.Size(15, 14);
            this.checkBoxUserRegistered.TabIndex = 1;
            this.checkBoxUserRegistered.UseVisualStyleBackColor = true;
            // 
            // toolStripFunction
            // 
            this.toolStripFunction.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripFunction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonRegisterUser});
            this.toolStripFunction.Location = new System.Drawing.Point(0, 370);
            this.toolStripFunction.Name = "toolStripFunction";
            this.toolStripFunction.Size = new System.Drawing.Size(561, 39);
            this.toolStripFunction.TabIndex = 5;
            this.toolStripFunction.Text = "apToolStrip1";
            // 
            // buttonRegisterUser
            // 
            this.buttonRegisterUser.Image = ((System.Drawing.Image)(resources.GetObject("buttonRegisterUser.Image")));
            this.buttonRegisterUser.Name = "buttonRegisterUser";
            this.buttonRegisterUser.Size = new System.Drawing.Size(46, 36);
            this.buttonRegisterUser.ToolTipText = "420ButtonRegisterUser";
            this.buttonRegisterUser.Click += new System.EventHandler(this.buttonRegisterUser_Click);
            // 
            // tableAll
            // 
            this.tableAll.AutoSize = true;
            this.tableAll.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableAll.ColumnCount = 1;
            this.tableAll.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableAll.Controls.Add(this.panelProfile, 0, 0);
            this.tableAll.Controls.Add(this.panelOffline, 0, 1);
            this.tableAll.Controls.Add(this.panelOnline, 0, 2);
            this.tableAll.Location = new System.Drawing.Point(0, 0);
            this.tableAll.Margin = new System.Windows.Forms.Padding(0);
            this.tableAll.Name = "tableAll";
            this.tableAll.RowCount = 3;
            this.tableAll.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableAll.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableAll.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableAll.Size = new System.Drawing.Size(472, 340);
            this.tableAll.TabIndex = 6;
            // 
            // CntlOptProfile
            // 
            this.Controls.Add(this.tableAll);
            this.Controls.Add(this.toolStripFunction);
            this.Name = "CntlOptProfile";
            this.Size = new System.Drawing.Size(561, 409);
            this.panelOffline.ResumeLayout(false);
            this.panelOffline.PerformLayout();
            this.tableOffline.ResumeLayout(false);
            this.tableOffline.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNrWeeks)).EndInit();
            this.panelProfile.ResumeLayout(false);
            this.panelProfile.PerformLayout();
            this.tableProfile.ResumeLayout(false);
            this.tableProfile.PerformLayout();
            this.panelOnline.ResumeLayout(false);
            this.panelOnline.PerformLayout();
            this.tableOnline.ResumeLayout(false);
            this.tableOnline.PerformLayout();
            this.toolStripFunction.ResumeLayout(false);
            this.toolStripFunction.PerformLayout();
            this.tableAll.ResumeLayout(false);
            this.tableAll.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panelOffline;
        private System.Windows.Forms.TableLayoutPanel tableOffline;
        private ApLabel labelOfflineDayOfWeek;
        private ApLabel labelOfflineNrWeeks;
        private ApLabel labelProgMode;
        private ApComboBox comboBoxProgMode;
        private ApNumericUpDown numNrWeeks;
        private ApComboBox comboBoxOfflineDayOfWeek;
        private ApLabel labelOfflineTimeOfDay;
        private ApTimeOfDayPicker timeOfDayPicker;
        private System.Windows.Forms.Panel panelProfile;
        private System.Windows.Forms.TableLayoutPanel tableProfile;
        private ApLabel labelHomeBase;
        private ApTextBox textBoxHomeBase;
        private System.Windows.Forms.Panel panelOnline;
        private System.Windows.Forms.TableLayoutPanel tableOnline;
        private ApLabel labelUserName;
        private ApLabel labelAskBeforeUsingInternet;
        private ApCheckBox checkBoxAskBeforeUsingInternet;
        private ApTextBox textBoxUserName;
        private ApToolStripButton buttonRegisterUser;
        public ApToolStrip toolStripFunction;
        private ApLabel labelHeaderOffline;
        private ApLabel labelHeaderOnline;
        private System.Windows.Forms.TableLayoutPanel tableAll;
        private ApLabel labelUserRegistered;
        private ApCheckBox checkBoxUserRegistered;
        private ApButton buttonGoToHomeBase;
        private ApLabel labelHeaderGeneral;
    }
}
