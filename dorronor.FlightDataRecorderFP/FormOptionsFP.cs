/*
 * Adds aero-figure settings to the shared options dialog: the size of the figure marks and which
 * aircraft to show in the flight program and in figures. Load copies the current values from
 * AppData.Options into the controls. Either spin box redraws a sample mark. OK writes the controls
 * back to the options. Reset puts default values into the controls only, so they reach the options
 * only when OK is pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using sz.FSSimObjects;
using sz.UI;
using dorronor.FDRLibFP;
using sz.FDRLib;

namespace dorronor.FlightDataRecorderFP
{
    partial class FormOptionsFP : FormOptionsBase
    {
        public FormOptionsFP()
        {
            InitializeComponent();
        }

        #region override
        protected override AppOptionsBase ApplOptions
        {
            get { return AppData.Options; }
        }

        /// <summary>
        /// Returns the same object as ApplOptions, typed as AppOptions so the members specific to
        /// this program can be reached.
        /// </summary>
        AppOptions ApplOptionsFP
        {
            get { return AppData.Options; }
        }
        
        protected override AppColorMgrBase ApplColorMgr
        {
            get { return AppData.AppColorMgr; }
        }
        #endregion

        #region Events
        private void FormOptionsFP_Load(object sender, EventArgs e)
        {
            // With no options object nothing is loaded, and the controls keep their designer
            // values, a 1 x 30 mark and empty combo boxes.
            if (ApplOptions == null)
                return;

            //Property Init
            numUpDownGateWidth.Value = ApplOptionsFP.SizeAeroFigureMarks.Width;
            // Assigning Value throws if the stored size is outside the designer ranges (width 1 to
            // 5, height 20 to 40). Each change raises numUpDownGate_ValueChanged, which resizes
            // the sample mark.
            numUpDownGateHeight.Value = ApplOptionsFP.SizeAeroFigureMarks.Height;

            // Items show their displayText, and SelectedValue is their Title, which is the string
            // saved in the options.
            comboBoxShowAcftProg.DataSource = ApplOptions.GetAllShowAircraftDescr();
            comboBoxShowAcftProg.DisplayMember = "displayText";
            comboBoxShowAcftProg.ValueMember = "Title";
            comboBoxShowAcftProg.SelectedValue = ApplOptionsFP.ShowAircraftTitleFlightProg;
            // A saved title that is not in the list leaves SelectedValue null, so the first entry
            // is selected instead.
            if (comboBoxShowAcftProg.SelectedValue == null)
                comboBoxShowAcftProg.SelectedIndex = 0;

            comboBoxShowAcftFigures.DataSource = ApplOptions.GetAllShowAircraftDescr();
            comboBoxShowAcftFigures.DisplayMember = "displayText";
            comboBoxShowAcftFigures.ValueMember = "Title";
            comboBoxShowAcftFigures.SelectedValue = ApplOptionsFP.ShowAircraftTitleFigure;
            if (comboBoxShowAcftFigures.SelectedValue == null)
                comboBoxShowAcftFigures.SelectedIndex = 0;
        }

        private void numUpDownGate_ValueChanged(object sender, EventArgs e)
        {
            // The sample label takes the chosen size in pixels. For example, width 2 and height 30
            // give a 2 x 30 bar in the color used for aero-figure interval marks.
            markGateExampel.Size = new Size((int)numUpDownGateWidth.Value, (int)    numUpDownGateHeight.Value);
            markGateExampel.BackColor = ApplColorMgr.Colors[ColorMgr.ColorType.IntervalMarkAeroFigure];
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {            
            ApplOptionsFP.SizeAeroFigureMarks = new Size((int)numUpDownGateWidth.Value, (int)numUpDownGateHeight.Value);
            // The casts store the Title of the selected item, or null if nothing is selected.
            ApplOptionsFP.ShowAircraftTitleFlightProg = (string)comboBoxShowAcftProg.SelectedValue;
            ApplOptionsFP.ShowAircraftTitleFigure = (string)comboBoxShowAcftFigures.SelectedValue;
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // Only the controls change here; the options object keeps its values until OK is
            // pressed.
            numUpDownGateWidth.Value = ApplOptions.DefMarkSize.Width;
            numUpDownGateHeight.Value = ApplOptions.DefMarkSize.Height;
            comboBoxShowAcftProg.SelectedValue = ApplOptionsFP.DefShowAircraftTitleFlightProg;
            if (comboBoxShowAcftProg.SelectedValue == null)
                comboBoxShowAcftProg.SelectedIndex = 0;
            comboBoxShowAcftFigures.SelectedValue = ApplOptionsFP.DefShowAircraftTitleFigure;
            if (comboBoxShowAcftFigures.SelectedValue == null)
                comboBoxShowAcftFigures.SelectedIndex = 0;
        }
        #endregion
    }
}
