/*
 * Main window for the options-editing start mode: the toolbar is disabled, the extra options open
 * as soon as the window appears, and no simulator connection is needed.
 */
using System;
using System.Windows.Forms;

using sz.FSSimObjects;
using sz.UI;
using sz.SimConnectUtils;

namespace dorronor.FlightDataRecorderFP
{       
    partial class FormMainFPOptions : FormMainFPBase
    {
        public FormMainFPOptions()
        {
            InitializeComponent();

            toolStrip.Enabled = false;
        }

        private void FormMainFPOptions_Shown(object sender, EventArgs e)
        {
            // Clicking the menu item from Shown rather than the constructor means the window is
            // already on screen when the options open.
            menuMoreOptions.PerformClick();
        }

        protected override bool ApplSimConnectionRequired
        {
            get { return false; }
        }        
    }
}
