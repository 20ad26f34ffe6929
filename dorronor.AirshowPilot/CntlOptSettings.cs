/*
 * Provides an options panel for the application. In it the user picks the message language, opens
 * colour and font dialogs, launches an external FDR options editor and sees the read-only user
 * data directory. The constructor builds the layout, fills the language combo and preselects the
 * current language. The colour and font dialogs are created on first use, seeded from the
 * application managers and kept for later openings. The FDR editor runs on a background worker:
 * the click handler shows a status message and minimizes and disables the main form, and the
 * completion handler restores the form and reports any error.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using sz.UI;
using dorronor.AirshowPilotDataLib;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// Control for App settings.
    /// </summary>
    internal class CntlOptSettings : CntlBase
    {
        #region UI Component Declarations

        /// <summary>Container of the UI components.</summary>
        private System.ComponentModel.IContainer components;

        /// <summary>UI Component <c>TableLayoutPanel</c>.</summary>
        private TableLayoutPanel tableSettings;

        /// <summary>UI Component <c>label</c>.</summary>
        private ApLabel labelLanguage;

        /// <summary>UI Component <c>button</c>.</summary>
        private ApButton buttonGoToColors;

        /// <summary>UI Component <c>label</c>.</summary>
        private ApLabel labelFonts;

        /// <summary>UI Component <c>label</c>.</summary>
        private ApLabel labelColors;

        /// <summary>UI Component <c>button</c>.</summary>
        private ApButton buttonGoToFonts;

        /// <summary>UI Component <c>comboBox</c> for languages.</summary>
        private ApComboBox comboBoxLanguage;

        /// <summary>UI Component <c>panel</c>.</summary>
        private Panel panelSettings;

        /// <summary>UI Component <c>label</c> for FDR options.</summary>
        private ApLabel labelFdrOptions;

        /// <summary>UI Component <c>button</c> for FDR options.</summary>
        private ApButton buttonGoToFdrOptions;

        /// <summary>UI Component <c>backgroundWorker</c>.</summary>
        private BackgroundWorker backgroundWorker;

        /// <summary>UI Component <c>label</c>.</summary>
        private ApLabel labelUserDataDirectory;

        /// <summary>UI Component <c>textBox</c>.</summary>
        private ApTextBox textBoxUserDataDirectory;

        #endregion UI Component Declarations

        #region Private Data

        /// <summary>The colors dialog to be used to change the colors.</summary>
        private SzDiaAppColors colorsDialog;

        /// <summary>The fonts dialog to be used to change the fonts.</summary>
        private SzDiaAppFonts fontsDialog;

        /// <summary>The FDR launcher to be used to change the FDR options.</summary>
        private FdrLauncherEditOptions fdrLauncherOptions;

        #endregion Private Data

        #region Construction

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">The disposing.</param>
        protected override void Dispose(bool disposing) {
            // Disposes the designer container and then the two dialogs, which are created outside
            // that container; each dialog is still null if its button was never clicked.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            if (disposing) {
                if (colorsDialog != null) colorsDialog.Dispose();
                if (fontsDialog != null) fontsDialog.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes component UI.
        /// </summary>
        private void InitializeComponent() {
            this.tableSettings = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxUserDataDirectory = new ApTextBox();
            this.labelUserDataDirectory = new ApLabel();
            this.labelFdrOptions = new ApLabel();
            this.labelFonts = new ApLabel();
            this.labelColors = new ApLabel();
            this.labelLanguage = new ApLabel();
            this.buttonGoToColors = new ApButton();
            this.buttonGoToFonts = new ApButton();
            this.comboBoxLanguage = new ApComboBox();
            this.buttonGoToFdrOptions = new ApButton();
            this.panelSettings = new System.Windows.Forms.Panel();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.tableSettings.SuspendLayout();
            this.panelSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableSettings
            // 
            this.tableSettings.BackColor = Color.White;
            this.tableSettings.ColumnCount = 2;
            this.tableSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableSettings.Controls.Add(this.textBoxUserDataDirectory, 1, 4);
            this.tableSettings.Controls.Add(this.labelUserDataDirectory, 0, 4);
            this.tableSettings.Controls.Add(this.labelFdrOptions, 0, 3);
            this.tableSettings.Controls.Add(this.labelFonts, 0, 2);
            this.tableSettings.Controls.Add(this.labelColors, 0, 1);
            this.tableSettings.Controls.Add(this.labelLanguage, 0, 0);
            this.tableSettings.Controls.Add(this.buttonGoToColors, 1, 1);
            this.tableSettings.Controls.Add(this.buttonGoToFonts, 1, 2);
            this.tableSettings.Controls.Add(this.comboBoxLanguage, 1, 0);
            this.tableSettings.Controls.Add(this.buttonGoToFdrOptions, 1, 3);
            this.tableSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableSettings.Location = new System.Drawing.Point(1, 1);
            this.tableSettings.Margin = new System.Windows.Forms.Padding(0);
            this.tableSettings.Name = "tableSettings";
            this.tableSettings.RowCount = 5;
            this.tableSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableSettings.Size = new System.Drawing.Size(682, 145);
            this.tableSettings.TabIndex = 0;
            // 
            // textBoxUserDataDirectory
            // 
            this.textBoxUserDataDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUserDataDirectory.Location = new System.Drawing.Point(121, 119);
            this.textBoxUserDataDirectory.Name = "textBoxUserDataDirectory";
            this.textBoxUserDataDirectory.ReadOnly = true;
            this.textBoxUserDataDirectory.Size = new System.Drawing.Size(558, 20);
            this.textBoxUserDataDirectory.TabIndex = 9;
            this.textBoxUserDataDirectory.TabStop = false;
            // 
            // labelUserDataDirectory
            // 
            this.labelUserDataDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelUserDataDirectory.AutoSize = true;
            this.labelUserDataDirectory.Location = new System.Drawing.Point(3, 116);
            this.labelUserDataDirectory.Name = "labelUserDataDirectory";
            this.labelUserDataDirectory.Size = new System.Drawing.Size(112, 29);
            this.labelUserDataDirectory.TabIndex = 6;
            this.labelUserDataDirectory.Text = "410UserDataDirectory";
            this.labelUserDataDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelFdrOptions
            // 
            this.labelFdrOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelFdrOptions.AutoSize = true;
            this.labelFdrOptions.Location = new System.Drawing.Point(3, 87);
            this.labelFdrOptions.Name = "labelFdrOptions";
            this.labelFdrOptions.Size = new System.Drawing.Size(76, 29);
            this.labelFdrOptions.TabIndex = 4;
            this.labelFdrOptions.Text = "410FdrOptions";
            this.labelFdrOptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelFonts
            // 
            this.labelFonts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelFonts.AutoSize = true;
            this.labelFonts.Location = new System.Drawing.Point(3, 58);
            this.labelFonts.Name = "labelFonts";
            this.labelFonts.Size = new System.Drawing.Size(51, 29);
            this.labelFonts.TabIndex = 3;
            this.labelFonts.Text = "410Fonts";
            this.labelFonts.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelColors
            // 
            this.labelColors.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelColors.AutoSize = true;
            this.labelColors.Location = new System.Drawing.Point(3, 29);
            this.labelColors.Name = "labelColors";
            this.labelColors.Size = new System.Drawing.Size(60, 29);
            this.labelColors.TabIndex = 2;
            this.labelColors.Text = "410Colours";
            this.labelColors.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLanguage
            // 
            this.labelLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelLanguage.AutoSize = true;
            this.labelLanguage.Location = new System.Drawing.Point(3, 0);
            this.labelLanguage.Name = "labelLanguage";
            this.labelLanguage.Size = new System.Drawing.Size(73, 29);
            this.labelLanguage.TabIndex = 0;
            this.labelLanguage.Text = "410Language";
            this.labelLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonGoToColors
            // 
            this.buttonGoToColors.AutoSize = true;
            this.buttonGoToColors.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonGoToColors.Location = new System.Drawing.Point(121, 32);
            this.buttonGoToColors.Name = "buttonGoToColors";
            this.buttonGoToColors.Size = new System.Drawing.Size(97, 23);
            this.buttonGoToColors.TabIndex = 1;
            this.buttonGoToColors.Text = "410GoToColours";
            this.buttonGoToColors.UseVisualStyleBackColor = true;
            this.buttonGoToColors.Click += new System.EventHandler(this.buttonGoToColors_Click);
            // 
            // buttonGoToFonts
            // 
            this.buttonGoToFonts.AutoSize = true;
            this.buttonGoToFonts.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonGoToFonts.Location = new System.Drawing.Point(121, 61);
            this.buttonGoToFonts.Name = "buttonGoToFonts";
            this.buttonGoToFonts.Size = new System.Drawing.Size(88, 23);
            this.buttonGoToFonts.TabIndex = 2;
            this.buttonGoToFonts.Text = "410GoToFonts";
            this.buttonGoToFonts.UseVisualStyleBackColor = true;
            this.buttonGoToFonts.Click += new System.EventHandler(this.buttonGoToFonts_Click);
            // 
            // comboBoxLanguage
            // 
            this.comboBoxLanguage.FormattingEnabled = true;
            this.comboBoxLanguage.Location = new System.Drawing.Point(121, 3);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.Size = new System.Drawing.Size(121, 21);
            this.comboBoxLanguage.TabIndex = 0;
            this.comboBoxLanguage.SelectedIndexChanged += new System.EventHandler(this.comboBoxLanguage_SelectedIndexChanged);
            // 
            // buttonGoToFdrOptions
            // 
            this.buttonGoToFdrOptions.AutoSize = true;
            this.buttonGoToFdrOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonGoToFdrOptions.Location = new System.Drawing.Point(121, 90);
            this.buttonGoToFdrOptions.Name = "buttonGoToFdrOptions";
            this.buttonGoToFdrOptions.Size = new System.Drawing.Size(113, 23);
            this.buttonGoToFdrOptions.TabIndex = 5;
            this.buttonGoToFdrOptions.Text = "410GoToFdrOptions";
            this.buttonGoToFdrOptions.UseVisualStyleBackColor = true;
            this.buttonGoToFdrOptions.Click += new System.EventHandler(this.buttonGoToFdrOptions_Click);
            // 
            // panelSettings
            // 
            this.panelSettings.BackColor = Color.OliveDrab;
            this.panelSettings.Controls.Add(this.tableSettings);
            this.panelSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSettings.Location = new System.Drawing.Point(0, 0);
            this.panelSettings.Name = "panelSettings";
            this.panelSettings.Padding = new System.Windows.Forms.Padding(1);
            this.panelSettings.Size = new System.Drawing.Size(684, 147);
            this.panelSettings.TabIndex = 1;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // CntlOptSettings
            // 
            this.Controls.Add(this.panelSettings);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CntlOptSettings";
            this.Size = new System.Drawing.Size(684, 201);
            this.tableSettings.ResumeLayout(false);
            this.tableSettings.PerformLayout();
            this.panelSettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CntlOptSettings"/> class.
        /// </summary>
        public CntlOptSettings() {
            // Must run first, since every following line touches controls that InitializeComponent
            // creates.
            InitializeComponent();

            // UI setup.
            tableSettings.BackColor = sz.UI.ColorMgr.getColor(sz.UI.ColorMgr.ColorType.Dlg);
            // Items are added after InitializeComponent has wired SelectedIndexChanged, so setting
            // SelectedItem below fires comboBoxLanguage_SelectedIndexChanged.
            comboBoxLanguage.Items.AddRange(sz.UI.MsgMgr.AvailableLanguages);
            // Names the item property shown as text; WinForms falls back to ToString() if no such
            // property exists.
            comboBoxLanguage.DisplayMember = "languageDisplayName";
            comboBoxLanguage.SelectedItem = sz.UI.MsgMgr.currMsgLanguage;
            // set the user data directory
            if (this.DesignMode == false) {
                // The text box is read-only and out of the tab order, so the directory is only
                // displayed.
                textBoxUserDataDirectory.Text = FileMgrData.UserDataDirectory;
            }
            return;
        }

        #endregion Construction

        #region Properties

        /// <summary>
        /// colors dialog.
        /// </summary>
        private SzDiaAppColors ColorsDialog {
            get {
                // Built once on first access, so Colors and DefaultColors are copied from
                // AppData.ApplColorMgr only at that time; later clicks reuse the same dialog
                // object.
                if (colorsDialog == null) {
                    colorsDialog = new SzDiaAppColors();
                    colorsDialog.Colors = AppData.ApplColorMgr.Colors;
                    colorsDialog.DefaultColors = AppData.ApplColorMgr.DefaultColors;
                }
                return colorsDialog;
            }
        }

        /// <summary>
        /// fonts dialog.
        /// </summary>
        private SzDiaAppFonts FontsDialog {
            get {
                // Same lazy pattern as ColorsDialog, seeded from AppData.ApplFontMgr.
                if (fontsDialog == null) {
                    fontsDialog = new SzDiaAppFonts();
                    fontsDialog.Fonts = AppData.ApplFontMgr.Fonts;
                    fontsDialog.DefaultFonts = AppData.ApplFontMgr.DefaultFonts;
                }
                return fontsDialog;
            }
        }

        /// <summary>
        /// Created on first use and read from the worker thread in backgroundWorker_DoWork.
        /// </summary>
        private FdrLauncherEditOptions FdrLauncherOptions {
            get {
                if (fdrLauncherOptions == null) {
                    fdrLauncherOptions = new FdrLauncherEditOptions();
                }
                return fdrLauncherOptions;
            }
        }

        #endregion Properties

        protected override void OnBaseColorChanged(EventArgs e) {
            base.OnBaseColorChanged(e);
            // The table fills the panel inside its 1-pixel padding, so the panel colour shows as a
            // thin border in the base colour.
            panelSettings.BackColor = ApBaseColor;
        }

        /// <summary>
        /// Combo box language selected index changed event handler.
        /// </summary>
        private void comboBoxLanguage_SelectedIndexChanged(object sender, EventArgs e) {
            // The as cast yields null when nothing is selected or an item is not a MsgLanguage,
            // and the handler then does nothing.
            sz.UI.MsgLanguage language = comboBoxLanguage.SelectedItem as sz.UI.MsgLanguage;
            if (language == null) {
                return;
            }
            // The comparison keeps the language-changed message from showing when the selection
            // equals the current AppLanguage, such as during the constructor's preselection.
            if (AppData.ApplMsgMgr.AppLanguage != language) {
                AppData.ApplMsgMgr.AppLanguage = language;
                ShowMessage(sz.UI.MsgMgr.getMsg("410LanguageChanged"), MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// colors button click event handler.
        /// </summary>
        private void buttonGoToColors_Click(object sender, EventArgs e) {
            // Only OK pushes the dialog's Colors into ApplColorMgr and confirms; any other result
            // leaves the application colours as they were.
            DialogResult result = ColorsDialog.ShowDialog();
            if (result == DialogResult.OK) {
                AppData.ApplColorMgr.update(ColorsDialog.Colors);
                ShowMessage(sz.UI.MsgMgr.getMsg("410ColorsChanged"), MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// fonts button click event handler.
        /// </summary>
        private void buttonGoToFonts_Click(object sender, EventArgs e) {
            // Only OK applies the dialog's Fonts to ApplFontMgr; any other result leaves them
            // unchanged.
            DialogResult result = FontsDialog.ShowDialog();
            if (result == DialogResult.OK) {
                AppData.ApplFontMgr.update(FontsDialog.Fonts);
                ShowMessage(sz.UI.MsgMgr.getMsg("410FontsChanged"), MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Runs on a worker thread and blocks until the editor process exits, so RunWorkerCompleted
        /// fires only after the editor closes; an exception thrown here arrives there as e.Error.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e) {
            FdrLauncherOptions.LaunchEditOptions();
            FdrLauncherOptions.WaitForFdrExit();
        }

        /// <summary>
        /// handle completed FDR options editing.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // The form is re-enabled and restored before the error check, so a failed launch still
            // leaves the main window usable.
            FormMain.DisableControls(dorronor.AirshowPilot.FormMain.DisabledControls.None);
            FormMain.DeMinimize();
            if (e.Error != null) {
                ShowMessage(e.Error.Message, MessageBoxIcon.Error);
                return;
            }
            // Success clears the status message shown by buttonGoToFdrOptions_Click.
            HideMessage();
        }

        private void buttonGoToFdrOptions_Click(object sender, EventArgs e) {
            // process in background as the 'long pole' FDR UI may take indefinite time
            ShowMessage(sz.UI.MsgMgr.getMsg("410StatusEditingFdrOptions"), MessageBoxIcon.Asterisk);
            // The form is disabled before the worker starts, so the button cannot be clicked again
            // while the worker is busy; a second RunWorkerAsync call would throw
            // InvalidOperationException.
            FormMain.Minimize();
            FormMain.DisableControls(dorronor.AirshowPilot.FormMain.DisabledControls.MainButtonsAndForm);
            backgroundWorker.RunWorkerAsync();
        }
    }

}
