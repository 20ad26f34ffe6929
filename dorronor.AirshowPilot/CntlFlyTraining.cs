/*
 * A training-mode flight control built on CntlFlyBase: it narrows the base's current event to a
 * FlightEventTraining and answers the base's category, competition-or-training and flight-program
 * queries from that event alone. A bottom tool strip adds a button that plays back the event's
 * demo flight. CurrEvent must be set before base functions read AllCategoryValues or
 * SelectedFlightProgramInfo, since both dereference it without a null check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static dorronor.Aerobatics.AeroFigures;
using dorronor.AirshowPilotDataLib;

namespace dorronor.AirshowPilot
{
    internal class CntlFlyTraining : CntlFlyBase
    {
        private IContainer components;
        private ApToolStripButton buttonPlayBackDemo;
        public ApToolStrip toolStripFunctionTraining;

        //--------------------------------------------------------------------------------------------

        public CntlFlyTraining()
        {
            InitializeComponent();            
        }

        //--------------------------------------------------------------------------------------------

        protected override void SetButtonsEnabled()
        {
            // The base call runs first, so the demo button's state is set after the base has set
            // its own buttons.
            base.SetButtonsEnabled();
            // The short-circuit chain turns a null event or null demo flight into a disabled
            // button instead of an exception.
            buttonPlayBackDemo.Enabled = CurrEvent != null &&
                                         CurrEvent.DemoFlight != null &&
                                         CurrEvent.DemoFlight.FlightLogDirExists;
        }

        //--------------------------------------------------------------------------------------------

        private void buttonPlayBackDemo_Click(object sender, EventArgs e)
        {
            // Neither CurrEvent nor DemoFlight is checked here, so this relies on
            // SetButtonsEnabled having disabled the button when either is null.
            BasicPlaybackFlight(CurrEvent.DemoFlight, false);
        }

        //--------------------------------------------------------------------------------------------

        // set the corresponding members of CntlFlyBase before using the base functions
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new FlightEventTraining CurrEvent
        {
            // The as cast yields null when the base holds an event of another type, which then
            // disables the demo button.
            get { return base.CurrEventBase as FlightEventTraining; }
            set { CurrEventBase = value; }
        }

        //--------------------------------------------------------------------------------------------

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override Category[] AllCategoryValues
        {
            // Always a single category, the training event's own figure category.
            get { return new[]{ CurrEvent.FigureCategory}; }
        }

        //--------------------------------------------------------------------------------------------

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected override FlightFlownByMe.CompetitionOrTraining[] AllCompetitionOrTrainingValues
        {
            // Only Training is offered, whatever the event.
            get { return new []{ FlightFlownByMe.CompetitionOrTraining.Training,}; }
        }

        //--------------------------------------------------------------------------------------------

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected override FlightProgramInfoBase SelectedFlightProgramInfo
        {
            get { return CurrEvent.FlightProgram; }
        }

        //--------------------------------------------------------------------------------------------

        protected override void Dispose(bool disposing)
        {
            // The designer code creates no components container, so it can be null.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //--------------------------------------------------------------------------------------------

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CntlFlyTraining));
            toolStripFunctionTraining = new ApToolStrip();
            buttonPlayBackDemo = new ApToolStripButton();
            toolStripFunctionTraining.SuspendLayout();
            SuspendLayout();
            // 
            // toolStripFunctionTraining
            // 
            toolStripFunctionTraining.Dock = DockStyle.Bottom;
            toolStripFunctionTraining.Items.AddRange(new ToolStripItem[] { buttonPlayBackDemo });
            toolStripFunctionTraining.Location = new Point(0, 357);
            toolStripFunctionTraining.Name = "toolStripFunctionTraining";
            toolStripFunctionTraining.Size = new Size(738, 39);
            toolStripFunctionTraining.TabIndex = 7;
            toolStripFunctionTraining.Text = "apToolStrip1";
            // 
            // buttonPlayBackDemo
            // 
            buttonPlayBackDemo.Image = (Image)resources.GetObject("buttonPlayBackDemo.Image");
            buttonPlayBackDemo.Name = "buttonPlayBackDemo";
            buttonPlayBackDemo.Size = new Size(46, 36);
            buttonPlayBackDemo.ToolTipText = "212ButtonPlayBackDemo";
            buttonPlayBackDemo.Click += new EventHandler(buttonPlayBackDemo_Click);
            // 
            // CntlFlyTraining
            // 
            Controls.Add(toolStripFunctionTraining);
            Name = "CntlFlyTraining";
            Controls.SetChildIndex(toolStripFunctionTraining, 0);
            toolStripFunctionTraining.ResumeLayout(false);
            toolStripFunctionTraining.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        //--------------------------------------------------------------------------------------------
    }
}
