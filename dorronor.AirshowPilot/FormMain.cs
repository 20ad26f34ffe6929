/*
 * Hosts the application's subforms as stacked children of one panel and runs a status strip for
 * messages, blocking yes/no questions and an upload indicator. Each side button starts a new
 * branch: AddFormNewBranch removes the subforms in the panel and adds one lazily created, reused
 * instance tinted with the button's color, and ShowLatestForm then displays it. AddForm stacks a
 * further form on the current one with the same color, and callers must follow it with
 * ShowLatestForm because forms are always added hidden. The constructor hands ShowQuestion to
 * WebDbAccess and subscribes to its upload events. Closing the form saves settings and user data,
 * then disposes the subforms still in the panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using sz.UI;
using dorronor.AirshowPilotDataLib;
using sz.Utils;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// Main window. Side buttons replace the subforms in panelMain, and the bottom strip shows
    /// messages, yes/no questions and the upload indicator.
    /// </summary>
    class FormMain : SzForm
    {
        #region Declarations
        ///////////////////////////////////////////////////////////////////
        // Declarations
        public enum DisabledControls { None, MainButtons, MainButtonsAndForm };

        /// <summary>
        /// Backing fields for the Subform properties below; each stays null until its property is
        /// first read, and that single instance is then handed out on every later read.
        /// </summary>
        private FormEventList subformEventList;
        private FormEvent subformEvent;
        private FormTrainingList subformTrainingList;
        private FormTraining subformTraining;
        private FormAwards subformAwards;
        private FormOptions subformOptions;
        private FormFlightEvaluation subformFlightEvaluation;

        private new IContainer components;
        /// <summary>
        /// Holds the pending answer: None while ShowQuestion waits, then OK or Cancel as set by the
        /// two strip buttons.
        /// </summary>
        private DialogResult msgDialogResult;

        /// <summary>
        /// Container for the stacked subforms; besides ApSubFormBase children it may hold other
        /// controls, which the branch logic leaves in place.
        /// </summary>
        private Panel panelMain;
        private ApToolStrip toolStripMain;
        private ApToolStripButtonSelect buttonAwards;
        private ApToolStripButtonSelect buttonCurrEvent;
        private ApToolStripButtonSelect buttonEventList;
        private ApToolStripButtonSelect buttonTrainings;
        private ApToolStripButtonSelect buttonOptions;
        /// <summary>
        /// The hidden info, warning, error and question labels on this strip are never made visible
        /// in the code shown; they only supply images that are copied into labelMsg.
        /// </summary>
        private ApToolStrip toolStripMsg;
        private ApToolStripLabel labelMsgInfo;
        private ApToolStripLabel labelMsg;
        private ApToolStripLabel labelMsgWarning;
        private ApToolStripLabel labelMsgError;
        private ApToolStripButton buttonMsgOk;
        private ApToolStripButton buttonMsgCancel;
        private ApToolStripLabel labelMsgQuestion;
        private ApToolStripLabel labelUpload;
        /// <summary>
        /// Holds four large letter labels docked to the top, so they stack vertically in the order
        /// the designer adds them.
        /// </summary>
        private Panel panelDemo;
        private Label labelDemoE;
        private Label labelDemoD;
        private Label labelDemoO;
        private Label labelDemoM;
        #endregion Declarations

        #region Dispose
        ///////////////////////////////////////////////////////////////////
        // Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Windows Form Designer generated code
        /// <summary>
        /// Places every control at a fixed pixel position in a borderless 1024 by 768 client area;
        /// layout stays suspended while items are added and is resumed at the end, so each strip
        /// lays out once.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMain));
            this.panelMain = new Panel();
            this.panelDemo = new Panel();
            this.labelDemoO = new Label();
            this.labelDemoM = new Label();
            this.labelDemoE = new Label();
            this.labelDemoD = new Label();
            this.toolStripMain = new ApToolStrip();
            this.buttonEventList = new ApToolStripButtonSelect();
            this.buttonCurrEvent = new ApToolStripButtonSelect();
            this.buttonTrainings = new ApToolStripButtonSelect();
            this.buttonAwards = new ApToolStripButtonSelect();
            this.buttonOptions = new ApToolStripButtonSelect();
            this.toolStripMsg = new ApToolStrip();
            this.labelUpload = new ApToolStripLabel();
            this.labelMsgInfo = new ApToolStripLabel();
            this.labelMsgWarning = new ApToolStripLabel();
            this.labelMsgError = new ApToolStripLabel();
            this.labelMsgQuestion = new ApToolStripLabel();
            this.labelMsg = new ApToolStripLabel();
            this.buttonMsgOk = new ApToolStripButton();
            this.buttonMsgCancel = new ApToolStripButton();
            this.panelDemo.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.toolStripMsg.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.BackColor = Color.Transparent;
            this.panelMain.Location = new Point(193, 91);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(780, 566);
            this.panelMain.TabIndex = 6;
            // 
            // panelDemo
            // 
            this.panelDemo.BackColor = Color.Transparent;
            this.panelDemo.Controls.Add(this.labelDemoO);
            this.panelDemo.Controls.Add(this.labelDemoM);
            this.panelDemo.Controls.Add(this.labelDemoE);
            this.panelDemo.Controls.Add(this.labelDemoD);
            this.panelDemo.Location = new Point(46, 509);
            this.panelDemo.Name = "panelDemo";
            this.panelDemo.Size = new Size(58, 195);
            this.panelDemo.TabIndex = 12;
            this.panelDemo.Visible = false;
            // 
            // labelDemoO
            // 
            this.labelDemoO.AutoSize = true;
            this.labelDemoO.Dock = DockStyle.Top;
            this.labelDemoO.Font = new Font("Arial Black", 24F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
            this.labelDemoO.ForeColor = Color.OrangeRed;
            this.labelDemoO.Location = new Point(0, 135);
            this.labelDemoO.Name = "labelDemoO";
            this.labelDemoO.Size = new Size(47, 45);
            this.labelDemoO.TabIndex = 3;
            this.labelDemoO.Text = "O";
            // 
            // labelDemoM
            // 
            this.labelDemoM.AutoSize = true;
            this.labelDemoM.Dock = DockStyle.Top;
            this.labelDemoM.Font = new Font("Arial Black", 24F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
            this.labelDemoM.ForeColor = Color.OrangeRed;
            this.labelDemoM.Location = new Point(0, 90);
            this.labelDemoM.Name = "labelDemoM";
            this.labelDemoM.Size = new Size(50, 45);
            this.labelDemoM.TabIndex = 2;
            this.labelDemoM.Text = "M";
            // 
            // labelDemoE
            // 
            this.labelDemoE.AutoSize = true;
            this.labelDemoE.Dock = DockStyle.Top;
            this.labelDemoE.Font = new Font("Arial Black", 24F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
            this.labelDemoE.ForeColor = Color.OrangeRed;
            this.labelDemoE.Location = new Point(0, 45);
            this.labelDemoE.Name = "labelDemoE";
            this.labelDemoE.Size = new Size(43, 45);
            this.labelDemoE.TabIndex = 1;
            this.labelDemoE.Text = "E";
            // 
            // labelDemoD
            // 
            this.labelDemoD.AutoSize = true;
            this.labelDemoD.Dock = DockStyle.Top;
            this.labelDemoD.Font = new Font("Arial Black", 24F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
            this.labelDemoD.ForeColor = Color.OrangeRed;
            this.labelDemoD.Location = new Point(0, 0);
            this.labelDemoD.Name = "labelDemoD";
            this.labelDemoD.Size = new Size(45, 45);
            this.labelDemoD.TabIndex = 0;
            this.labelDemoD.Text = "D";
            // 
            // toolStripMain
            // 
            this.toolStripMain.AutoSize = false;
            this.toolStripMain.Dock = DockStyle.None;
            this.toolStripMain.Items.AddRange(new ToolStripItem[] {
                this.buttonEventList,
                this.buttonCurrEvent,
                this.buttonTrainings,
                this.buttonAwards,
                this.buttonOptions});
            this.toolStripMain.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolStripMain.Location = new Point(29, 91);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Padding = new Padding(0, 48, 1, 0);
            this.toolStripMain.RenderMode = ToolStripRenderMode.Professional;
            this.toolStripMain.Size = new Size(84, 383);
            this.toolStripMain.TabIndex = 9;
            // 
            // buttonEventList
            // 
            this.buttonEventList.Image = (Image)resources.GetObject("buttonEventList.Image");
            this.buttonEventList.Name = "buttonEventList";
            this.buttonEventList.Size = new Size(82, 52);
            this.buttonEventList.ToolTipText = "100ButtonEventList";
            this.buttonEventList.Click += new EventHandler(this.buttonEventList_Click);
            // 
            // buttonCurrEvent
            // 
            this.buttonCurrEvent.Image = (Image)resources.GetObject("buttonCurrEvent.Image");
            this.buttonCurrEvent.Margin = new Padding(0, 10, 0, 2);
            this.buttonCurrEvent.Name = "buttonCurrEvent";
            this.buttonCurrEvent.Size = new Size(82, 52);
            this.buttonCurrEvent.ToolTipText = "100ButtonCurrentEvent";
            this.buttonCurrEvent.Click += new EventHandler(this.buttonCurrEvent_Click);
            // 
            // buttonTrainings
            // 
            this.buttonTrainings.Image = (Image)resources.GetObject("buttonTrainings.Image");
            this.buttonTrainings.Margin = new Padding(0, 10, 0, 2);
            this.buttonTrainings.Name = "buttonTrainings";
            this.buttonTrainings.Size = new Size(82, 52);
            this.buttonTrainings.ToolTipText = "100ButtonTrainings";
            this.buttonTrainings.Click += new EventHandler(this.buttonTrainings_Click);
            // 
            // buttonAwards
            // 
            this.buttonAwards.Image = (Image)resources.GetObject("buttonAwards.Image");
            this.buttonAwards.Margin = new Padding(0, 10, 0, 2);
            this.buttonAwards.Name = "buttonAwards";
            this.buttonAwards.Size = new Size(82, 52);
            this.buttonAwards.ToolTipText = "100ButtonAwards";
            this.buttonAwards.Click += new EventHandler(this.buttonAwards_Click);
            // 
            // buttonOptions
            // 
            this.buttonOptions.Image = (Image)resources.GetObject("buttonOptions.Image");
            this.buttonOptions.Margin = new Padding(0, 10, 0, 2);
            this.buttonOptions.Name = "buttonOptions";
            this.buttonOptions.Size = new Size(82, 52);
            this.buttonOptions.ToolTipText = "100ButtonOptions";
            this.buttonOptions.Click += new EventHandler(this.buttonOptions_Click);
            // 
            // toolStripMsg
            // 
            this.toolStripMsg.AutoSize = false;
            this.toolStripMsg.Dock = DockStyle.None;
            this.toolStripMsg.Items.AddRange(new ToolStripItem[] {
                this.labelUpload,
                this.labelMsgInfo,
                this.labelMsgWarning,
                this.labelMsgError,
                this.labelMsgQuestion,
                this.labelMsg,
                this.buttonMsgOk,
                this.buttonMsgCancel});
            this.toolStripMsg.Location = new Point(193, 660);
            this.toolStripMsg.Name = "toolStripMsg";
            this.toolStripMsg.Size = new Size(780, 25);
            this.toolStripMsg.TabIndex = 10;
            // 
            // labelUpload
            // 
            this.labelUpload.Alignment = ToolStripItemAlignment.Right;
            this.labelUpload.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.labelUpload.Image = (Image)resources.GetObject("labelUpload.Image");
            this.labelUpload.ImageScaling = ToolStripItemImageScaling.None;
            this.labelUpload.Name = "labelUpload";
            this.labelUpload.Size = new Size(16, 22);
            this.labelUpload.ToolTipText = "100IconUpload";
            this.labelUpload.Visible = false;
            // 
            // labelMsgInfo
            // 
            this.labelMsgInfo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.labelMsgInfo.Image = (Image)resources.GetObject("labelMsgInfo.Image");
            this.labelMsgInfo.ImageScaling = ToolStripItemImageScaling.None;
            this.labelMsgInfo.Name = "labelMsgInfo";
            this.labelMsgInfo.Size = new Size(16, 22);
            this.labelMsgInfo.ToolTipText = "";
            this.labelMsgInfo.Visible = false;
            // 
            // labelMsgWarning
            // 
            this.labelMsgWarning.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.labelMsgWarning.Image = (Image)resources.GetObject("labelMsgWarning.Image");
            this.labelMsgWarning.ImageScaling = ToolStripItemImageScaling.None;
            this.labelMsgWarning.Name = "labelMsgWarning";
            this.labelMsgWarning.Size = new Size(16, 22);
            this.labelMsgWarning.ToolTipText = "";
            this.labelMsgWarning.Visible = false;
            // 
            // labelMsgError
            // 
            this.labelMsgError.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.labelMsgError.Image = (Image)resources.GetObject("labelMsgError.Image");
            this.labelMsgError.ImageScaling = ToolStripItemImageScaling.None;
            this.labelMsgError.Name = "labelMsgError";
            this.labelMsgError.Size = new Size(16, 22);
            this.labelMsgError.ToolTipText = "";
            this.labelMsgError.Visible = false;
            // 
            // labelMsgQuestion
            // 
            this.labelMsgQuestion.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.labelMsgQuestion.Image = (Image)resources.GetObject("labelMsgQuestion.Image");
            this.labelMsgQuestion.ImageScaling = ToolStripItemImageScaling.None;
            this.labelMsgQuestion.Name = "labelMsgQuestion";
            this.labelMsgQuestion.Size = new Size(16, 22);
            this.labelMsgQuestion.ToolTipText = "";
            this.labelMsgQuestion.Visible = false;
            // 
            // labelMsg
            // 
            this.labelMsg.BackColor = Color.White;
            this.labelMsg.ImageScaling = ToolStripItemImageScaling.None;
            this.labelMsg.Name = "labelMsg";
            this.labelMsg.Size = new Size(71, 22);
            this.labelMsg.Text = "MessageText";
            this.labelMsg.TextAlign = ContentAlignment.MiddleLeft;
            this.labelMsg.ToolTipText = "";
            // 
            // buttonMsgOk
            // 
            this.buttonMsgOk.Image = (Image)resources.GetObject("buttonMsgOk.Image");
            this.buttonMsgOk.Name = "buttonMsgOk";
            this.buttonMsgOk.Size = new Size(30, 22);
            this.buttonMsgOk.ToolTipText = "001OK";
            this.buttonMsgOk.Visible = false;
            this.buttonMsgOk.Click += new EventHandler(this.buttonMsgOk_Click);
            // 
            // buttonMsgCancel
            // 
            this.buttonMsgCancel.Image = (Image)resources.GetObject("buttonMsgCancel.Image");
            this.buttonMsgCancel.Name = "buttonMsgCancel";
            this.buttonMsgCancel.Size = new Size(30, 22);
            this.buttonMsgCancel.ToolTipText = "001Cancel";
            this.buttonMsgCancel.Visible = false;
            this.buttonMsgCancel.Click += new EventHandler(this.buttonMsgCancel_Click);
            // 
            // FormMain
            // 
            this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            this.BackgroundImageLayout = ImageLayout.Center;
            this.ClientSize = new Size(1024, 768);
            this.Controls.Add(this.panelDemo);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.toolStripMsg);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormMain";
            this.Shown += new EventHandler(this.FormMain_Shown);
            this.FormClosed += new FormClosedEventHandler(this.FormMain_FormClosed);
            this.panelDemo.ResumeLayout(false);
            this.panelDemo.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.toolStripMsg.ResumeLayout(false);
            this.toolStripMsg.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion Windows Form Designer generated code

        #region Construction
        ///////////////////////////////////////////////////////////////////
        // Construction
        public FormMain()
        {
            // InitializeComponent must run first, because every line below sets a property on a
            // control it creates.
            InitializeComponent();
            // These button colors also become the base colors of the subforms opened from each
            // button.
            buttonEventList.BackColor = ColorMgr.getColor(ColorMgr.ColorType.F_EventList);
            buttonCurrEvent.BackColor = ColorMgr.getColor(ColorMgr.ColorType.F_Event);
            buttonTrainings.BackColor = ColorMgr.getColor(ColorMgr.ColorType.F_TrainingList);
            buttonAwards.BackColor = ColorMgr.getColor(ColorMgr.ColorType.F_Awards);
            buttonOptions.BackColor = ColorMgr.getColor(ColorMgr.ColorType.F_Options);
            // The message label takes its own color, apart from the branch colors used by the
            // buttons.
            labelMsg.BackColor = ColorMgr.getColor(ColorMgr.ColorType.ApMsg);
            toolStripMain.Renderer = new ApToolStripRendererMain();
            // The designer leaves labelMsg visible with placeholder text, so the strip starts
            // empty only because of this call.
            HideMessage();
            // Questions raised by WebDbAccess are answered through this form's status bar.
            AppData.WebDbAccess.ShowQuestion = ShowQuestion;
            // Upload state changes toggle the upload icon, and each failed flight upload is
            // reported in the status strip.
            AppData.WebDbAccess.PropertyChanged += new PropertyChangedEventHandler(WebDbAccess_PropertyChanged);
            AppData.WebDbAccess.UploadFlightCompletedWithError += new EventHandler<EventArgsString>(WebDbAccess_UploadFlightCompletedWithError);
            // The designer creates the demo banner hidden, and it is made visible here
            // unconditionally.
            panelDemo.Visible = true;
        }

        /// <summary>
        /// Shown is raised the first time the form is displayed, so this runs once and after the
        /// constructor.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            // The event list is the start page once the form is first shown.
            buttonEventList.PerformClick();
        }

        /// <summary>
        /// Any exception the steps below do not catch themselves is swallowed by the outer catch,
        /// so closing goes on regardless.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // A failure while saving the settings or the user data is shown, and the
                // subforms are still disposed.
                try { dorronor.AirshowPilot.Properties.Settings.Default.Save(); }
                catch (Exception ex) { MessageBox.Show(ex.Message, MsgMgr.getMsg("100FormTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error); }
                // Each save has its own try, so a failing settings save still lets the user data
                // save run, and the reverse.
                try { AppData.SaveUserData(); }
                catch (Exception ex) { MessageBox.Show(ex.Message, MsgMgr.getMsg("100FormTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error); }

                // Mono loops forever disposing a subform whose tool strip item holds the focus.
                this.ActiveControl = toolStripMain;
                ApSubFormBase subform;
                // ToArray copies the children first, because disposing a control removes it from
                // panelMain.Controls while the loop runs. Only subforms still in the panel are
                // reached; instances taken out earlier by RemoveForm are not disposed here.
                foreach (Control c in panelMain.Controls.Cast<Control>().ToArray())
                {
                    subform = c as ApSubFormBase;
                    if (subform != null) subform.Dispose();
                }
            }
            catch { }
        }
        #endregion Construction

        #region Messages
        ///////////////////////////////////////////////////////////////////
        // Messages
        public void ShowMessage(string pMessageText, MessageBoxIcon pIcon)
        {
            switch (pIcon)
            {
                // Asterisk equals Information, and Hand equals Error and Stop, so those values map
                // here too.
                case MessageBoxIcon.Asterisk: labelMsg.Image = labelMsgInfo.Image; break;
                case MessageBoxIcon.Exclamation: labelMsg.Image = labelMsgWarning.Image; break;
                case MessageBoxIcon.Hand: labelMsg.Image = labelMsgError.Image; break;
                // Question and None land here and get no image; ShowQuestion sets the question
                // image itself after this method is bypassed.
                default: labelMsg.Image = null; break;
            }
            ShowMsgTextVisible(pMessageText);
        }

        /// <summary>
        /// Returns OK or Cancel and nothing else. The caller's code stops here until a strip button
        /// is clicked, while the window stays responsive through DoEvents. WebDbAccess reaches this
        /// method through its ShowQuestion delegate.
        /// </summary>
        public DialogResult ShowQuestion(string pMessageText)
        {
            labelMsg.Image = labelMsgQuestion.Image;
            ShowMsgTextVisible(pMessageText);
            // These buttons become visible after ShowMsgTextVisible has already shortened the
            // text.
            buttonMsgCancel.Visible = true;
            buttonMsgOk.Visible = true;
            // Other events are still processed while the question waits. The main buttons and the
            // content panel are disabled so no branch switch or subform action can run underneath
            // the question.
            DisableControls(DisabledControls.MainButtonsAndForm);
            // The message pumping can change the cursor, so it is restored once the answer
            // arrives.
            Cursor tempCursor = Cursor.Current;
            // The loop below keeps pumping window messages until buttonMsgOk_Click or
            // buttonMsgCancel_Click replaces None. Resetting it here stops a previous answer from
            // ending the wait at once.
            msgDialogResult = DialogResult.None;
            // Focus starts on the OK button.
            buttonMsgOk.Select();
            while (msgDialogResult == DialogResult.None) Application.DoEvents();
            Cursor.Current = tempCursor;
            // Afterwards every main button and the content panel are enabled, whatever state they
            // had before the question.
            DisableControls(DisabledControls.None);
            // Any message shown before the question is gone too, since the question replaced it
            // and this clears the strip.
            HideMessage();
            return msgDialogResult;
        }

        /// <summary>
        /// pMsgText must not be null, because Replace is called on it directly. The text is put
        /// into labelMsg before the buttons are considered, so only the label's own width is
        /// checked.
        /// </summary>
        private void ShowMsgTextVisible(string pMsgText)
        {
            // The status label holds one line, so line breaks become spaces.
            string fullText = pMsgText.Replace(Environment.NewLine, " ").Replace('\n', ' ');
            // The full text goes in first, so IsOnOverflow measures the text before any
            // shortening.
            labelMsg.Text = fullText;
            // Cleared so that a short message does not keep the full text of an earlier, shortened
            // one.
            labelMsg.ToolTipText = string.Empty;
            labelMsg.Visible = true;
            // Each pass cuts 10 characters and appends "...", so after the first pass the text
            // shrinks by 7 per pass. For example, 40 characters become 33, then 26, and so on. The
            // loop stops when the label fits or the text is 10 characters or fewer. The tooltip is
            // filled only when the text was shortened.
            while (labelMsg.IsOnOverflow && labelMsg.Text.Length > 10)
            {
                labelMsg.Text = labelMsg.Text.Substring(0, labelMsg.Text.Length - 10) + "...";
                labelMsg.ToolTipText = fullText;
            }
        }

        private void buttonMsgOk_Click(object sender, EventArgs e)
        {
            // This ends the wait loop in ShowQuestion; outside a question the button is hidden, so
            // the value is only stored.
            msgDialogResult = DialogResult.OK;
        }

        private void buttonMsgCancel_Click(object sender, EventArgs e)
        {
            msgDialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Image, text and tooltip are left as they are; the next ShowMessage or ShowQuestion
        /// overwrites them.
        /// </summary>
        public void HideMessage()
        {
            labelMsg.Visible = false;
            buttonMsgCancel.Visible = false;
            buttonMsgOk.Visible = false;
        }
        #endregion Messages

        #region Controls En-/Disable
        ///////////////////////////////////////////////////////////////////
        // Controls En-/Disable
        public void DisableControls(DisabledControls pDisabled)
        {
            // Every item on toolStripMain gets the same value. For example, MainButtons disables
            // all items but keeps panelMain enabled, and None enables both.
            foreach (ToolStripItem c in toolStripMain.Items)
            {
                // Main buttons are enabled only for DisabledControls.None.
                c.Enabled = pDisabled != DisabledControls.MainButtons && pDisabled != DisabledControls.MainButtonsAndForm;
            }
            // The content panel is disabled only for MainButtonsAndForm.
            panelMain.Enabled = pDisabled != DisabledControls.MainButtonsAndForm;
        }
        #endregion Controls En-/Disable

        #region WebDbAccess Events
        ///////////////////////////////////////////////////////////////////
        // WebDbAccess Events
        void WebDbAccess_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Matched by property name as a string, so a renamed property in WebDbAccess would
            // stop updating the icon.
            if (e.PropertyName == "AreUploadsInProgress")
            {
                // Only AreUploadsInProgress drives the upload icon. Other property changes are
                // ignored.
                labelUpload.Visible = AppData.WebDbAccess.AreUploadsInProgress;
                return;
            }
        }

        void WebDbAccess_UploadFlightCompletedWithError(object sender, EventArgsString e)
        {
            // The failing value from the event is passed into the message text, and Hand selects
            // the error image.
            ShowMessage(MsgMgr.getMsg("100UploadFlightError", e.value), MessageBoxIcon.Hand);
        }
        #endregion WebDbAccess Events

        #region Subform Management
        ///////////////////////////////////////////////////////////////////
        // Subform Management

        private void AddFormNewBranch(ApSubFormBase pForm, Color pBaseColor)
        {
            // Every branch switch clears whatever message the strip was showing.
            HideMessage();
            // Reselecting a branch whose single form is already shown only re-shows it and keeps
            // its state. A null pForm removes all subforms and leaves the panel empty.
            if (panelMain.Controls.Count == 1 &&
                pForm != null &&
                panelMain.Controls.Contains(pForm))
            {
                // Callers still call ShowLatestForm after this, which shows the same form again
                // and raises it.
                pForm.Show(); return;
            }
            // Only ApSubFormBase children are removed; other controls in panelMain stay.
            IEnumerable<ApSubFormBase> subforms =  panelMain.Controls.OfType<ApSubFormBase>();
            // ToArray takes a snapshot, because RemoveForm changes panelMain.Controls and the live
            // sequence cannot be enumerated while it is modified.
            foreach (ApSubFormBase sf in subforms.ToArray()) RemoveForm(sf);
            AddForm(pForm, pBaseColor);
        }

        /// <summary>
        /// Stacks a form on the current branch without clearing it. Callers must call
        /// ShowLatestForm afterwards, because the form is added hidden. A null form only clears the
        /// message.
        /// </summary>
        public void AddForm(ApSubFormBase pForm)
        {
            HideMessage();
            if (pForm == null) return;
            ApSubFormBase latestForm = LatestSubForm;
            // A form added on top of the current one inherits that form's base color, so a
            // drill-down keeps its branch color. With no subform present, Color.Empty leaves the
            // new form's own color.
            Color baseColor = latestForm == null ? Color.Empty : latestForm.ApBaseColor;
            AddForm(pForm, baseColor);
        }

        private void AddForm(ApSubFormBase pForm, Color pBaseColor)
        {
            if (pForm == null) return;
            // A non-empty color replaces the form's own base color. For example, a branch button
            // passes its BackColor, so the list form takes that button's tint.
            if (pBaseColor != Color.Empty) pForm.ApBaseColor = pBaseColor;
            // Forms are added hidden. ShowLatestForm then shows the last one added.
            pForm.Hide();
            // The newly added form becomes the one LatestSubForm returns.
            panelMain.Controls.Add(pForm);
        }

        /// <summary>
        /// Shows the form LatestSubForm returns; with no subform in the panel it does nothing.
        /// </summary>
        public void ShowLatestForm()
        {
            ApSubFormBase form = LatestSubForm;
            if (form == null) return;
            form.Show();
            // BringToFront raises it above the other controls in panelMain, so it draws on top of
            // the earlier stacked forms.
            form.BringToFront();
        }

        /// <summary>
        /// pForm must not be null, because Hide is called on it before anything else.
        /// </summary>
        public void RemoveForm(ApSubFormBase pForm)
        {
            // The form is detached but not disposed. The lazily created instances below are reused
            // later.
            pForm.Hide();
            panelMain.Controls.Remove(pForm);
        }

        public void Minimize()
        {
            // Delegates to the hosting FormBackground when there is one.
            if (FormBack != null) FormBack.Minimize();
        }

        public void DeMinimize()
        {
            if (FormBack != null) FormBack.DeMinimize();
        }
        #endregion Subform Management

        #region Main Buttons
        ///////////////////////////////////////////////////////////////////
        // Main Buttons

        private void buttonEventList_Click(object sender, EventArgs e)
        {
            // The button's color becomes the branch base color; ShowLatestForm then displays the
            // form that was added hidden.
            AddFormNewBranch(SubformEventList, buttonEventList.BackColor);
            ShowLatestForm();
        }

        private void buttonTrainings_Click(object sender, EventArgs e)
        {
            AddFormNewBranch(SubformTrainingList, buttonTrainings.BackColor);
            ShowLatestForm();
        }

        /// <summary>
        /// Finds the current event. For example, with A open at 10:00, B open at 09:00 and C closed
        /// at 08:00, C is filtered out and B wins as the earliest open one.
        /// </summary>
        private void buttonCurrEvent_Click(object sender, EventArgs e)
        {
            // The current event is the open event with the earliest DateTimeLocal. It is null when
            // no event is open.
            FlightEventOnOffline ev =
                AppData.EventList
                .Where((evnt) => { return evnt.IsOpen; })
                .OrderBy((evnt) => { return evnt.DateTimeLocal; })
                .FirstOrDefault();
            if (ev == null)
            {
                // The panel is cleared so no previous branch stays visible beside the warning.
                AddFormNewBranch(null, Color.Empty);
                // MessageBoxIcon.Warning has the same value as Exclamation, so it gets the warning
                // image.
                ShowMessage(MsgMgr.getMsg("100NoCurrentEvent"), MessageBoxIcon.Warning);
                return;
            }
            // The form is placed first and then given its header and event, so a reused instance
            // is updated on every click.
            AddFormNewBranch(SubformEvent, buttonCurrEvent.BackColor);
            // Set on every click, so it replaces any header left by an earlier use of the shared
            // SubformEvent instance.
            SubformEvent.ApHeaderText = "200CurrentEventTitle";
            // Set even when the form was already shown, so it always follows the earliest open
            // event at the moment of the click.
            SubformEvent.CurrEvent = ev;
            ShowLatestForm();
        }

        private void buttonAwards_Click(object sender, EventArgs e)
        {
            // The reused awards instance is prepared again on each click.
            AddFormNewBranch(SubformAwards, buttonAwards.BackColor);
            // PrepareShow runs after the form is placed and before it is shown.
            SubformAwards.PrepareShow();
            ShowLatestForm();
        }

        private void buttonOptions_Click(object sender, EventArgs e)
        {
            // The options form is reused, so values entered earlier are still there when the
            // branch is selected again.
            AddFormNewBranch(SubformOptions, buttonOptions.BackColor);
            ShowLatestForm();
        }
        #endregion Main Buttons

        #region Properties
        ///////////////////////////////////////////////////////////////////
        // Properties

        private FormBackground FormBack
        {
            // This is null when the form is not hosted in a FormBackground, and then Minimize and
            // DeMinimize do nothing.
            get { return this.TopLevelControl as FormBackground; }
        }

        /// <summary>
        /// Public read of the panel's child count, as the getter shows.
        /// </summary>
        public int NrSubFormsVisible
        {
            // This counts every control in the panel, not only subforms.
            get { return panelMain.Controls.Count; }
        }

        private ApSubFormBase LatestSubForm
        {
            // Controls.Add appends, so the last subform is the most recently added one.
            get { return panelMain.Controls.OfType<ApSubFormBase>().LastOrDefault(); }
        }

        /// <summary>
        /// Each subform is created on first use and reused afterwards, so its state survives
        /// switching branches.
        /// </summary>
        private FormEventList SubformEventList
        {
            get
            {
                if (subformEventList == null)
                {
                    subformEventList = new FormEventList();
                }
                return subformEventList;
            }
        }

        /// <summary>
        /// Public, so other code can reach the same shared instance; every read returns the one
        /// object created on first use.
        /// </summary>
        public FormEvent SubformEvent
        {
            get
            {
                if (subformEvent == null)
                {
                    subformEvent = new FormEvent();
                }
                return subformEvent;
            }
        }

        private FormTrainingList SubformTrainingList
        {
            get
            {
                if (subformTrainingList == null)
                {
                    subformTrainingList = new FormTrainingList();
                }
                return subformTrainingList;
            }
        }

        /// <summary>
        /// No main button in this class opens this form; it is created only through this public
        /// property.
        /// </summary>
        public FormTraining SubformTraining
        {
            get
            {
                if (subformTraining == null)
                {
                    subformTraining = new FormTraining();
                }
                return subformTraining;
            }
        }

        private FormAwards SubformAwards
        {
            get
            {
                if (subformAwards == null)
                {
                    subformAwards = new FormAwards();
                }
                return subformAwards;
            }
        }

        private FormOptions SubformOptions
        {
            get
            {
                if (subformOptions == null)
                {
                    subformOptions = new FormOptions();
                }
                return subformOptions;
            }
        }

        /// <summary>
        /// As with SubformTraining, no main button here opens it; the single instance comes into
        /// being on the first read of this property.
        /// </summary>
        public FormFlightEvaluation SubformFlightEvaluation
        {
            get
            {
                if (subformFlightEvaluation == null)
                {
                    subformFlightEvaluation = new FormFlightEvaluation();
                }
                return subformFlightEvaluation;
            }
        }
        #endregion Properties
    }
}
