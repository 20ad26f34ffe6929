/*
 * Adapts the shared flight-log open dialog to this application. It builds logs from a chosen
 * directory through FDRFlightLogFP, searches all subdirectories when browsing, and keeps the
 * details option hidden and off. It draws its color manager and player from the shared AppData.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using sz.FDRLib;
using dorronor.FDRLibFP;
using sz.UI;

namespace dorronor.FlightDataRecorderFP
{
    class DialogFltLogOpenFP : DialogFltLogOpenBase
    {
        public DialogFltLogOpenFP()
        {
            InitializeComponent();
            // Hidden because this dialog does not offer the details view; DefShowDetails below
            // also returns false.
            checkDetails.Visible = false;
        }
        protected override FDRFlightLogBase _CreateFlightLogFromDir(string pDir)
        {
            return FDRFlightLogFP.CreateFromLogDirectory(pDir, false);
        }
        /// <summary>
        /// These attributes keep the designer from serializing the property or listing it in the
        /// property grid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected override AppColorMgrBase ApplColorMgr
        {
            get { return AppData.AppColorMgr; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected override FlightDataPlayer ApplPlayer
        {
            get { return AppData.Player; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected override bool DefShowDetails
        {
            get { return false; }
        }

        protected override SearchOption BrowseSearchOption
        {
            get { return SearchOption.AllDirectories; }
        }

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            // components is only disposed on an explicit Dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
