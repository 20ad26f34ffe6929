using System;
using System.Windows.Forms;
using System.Drawing.Imaging;

using sz.FSSimObjects;
using sz.UI;
using sz.SimConnectUtils;
using dorronor.FDRLibFP;
using sz.FDRLib;

namespace dorronor.FlightDataRecorderFP
{       
    partial class FormMainFPBase : FormMainBase
    {
        AppRecentFiles _recentFiles;
        FormOptionsBase _formOptions;
        FormExpImportOptionsBase _formOptionsExpImport;
        SzAboutBoxBase _formAbout;
        DialogFltLogOpenBase _formFltLog;

        public FormMainFPBase()
        {
            InitializeComponent();

            // Without a connection handler, none of the event hooks or menu hiding below is
            // applied.
            if (ApplSimConnectHandler == null)
                return;

            // Reading ApplRecentFiles here creates the recent-files list on first use, bound to
            // menuRecentFiles.
            ApplRecentFiles.RecentFileClicked += new EventHandler<sz.Utils.EventArgsString>(ApplRecentFiles_RecentFileClicked);

            // This subscription is what closes the application once the simulator connection shuts
            // down.
            ApplSimConnectHandler.StatusChanged += new EventHandler(ApplSimConnectHandler_StatusChanged);

            // These menu entries are hidden for every mode derived from this form.
            menuProductKey.Visible = false;
            menuManual.Visible = false;

            menuOpen.Visible = false;
            menuRecentFiles.Visible = false;

            menuFileImport.Visible = false;
            menuFileExport.Visible = false;
            toolStripSeparatorImport.Visible = false;
            toolStripSeparatorExit.Visible = false;
            menuExpImportOptions.Visible = false;

            labelCurrFltLog.Visible = false;
        }

        void ApplRecentFiles_RecentFileClicked(object sender, sz.Utils.EventArgsString e)
        {
            FDRFlightLogFP newFlight = FDRFlightLogFP.CreateFromFullFileName(e.value, false);
            _load(newFlight, ApplOptions.LoadFSFlight, true);
        }

        #region Properties
        /// <summary>
        /// Clearing IsFirstStartup before saving stores the flag with the other settings, so later
        /// starts are not treated as the first.
        /// </summary>
        protected override void SaveProperties()
        {
            ApplOptions.IsFirstStartup = false;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Application.Exit also ends the formless loop used in recording mode.
        /// </summary>
        void ApplSimConnectHandler_StatusChanged(object sender, EventArgs e)
        {
            if (ApplSimConnectHandler.status == SimConnectHandler.Status.Shutdown)
                Application.Exit();
        }

        #region Applikation Properties
        protected override AppColorMgrBase ApplColorMgr
        {
            get { return AppData.AppColorMgr; }
        }

        protected override AppMsgMgrBase ApplMsgMgr
        {
            get { return AppData.AppMsgMgr; }
        }

        protected override AppFontMgrBase ApplFontMgr
        {
            get { return AppData.AppFontMgr; }
        }

        protected override sz.FDRLib.FlightDataRecorder ApplRecorder
        {
            get { return AppData.Recorder; }
        }

        protected override sz.FDRLib.FlightDataPlayer ApplPlayer
        {
            get { return AppData.Player; }
        }

        protected override AppOptionsBase ApplOptions
        {
            get { return AppData.Options; }
        }

        /// <summary>
        /// Safe only while AppData.Options holds an AppOptions, which AppData.Initialize always
        /// creates.
        /// </summary>
        protected AppOptions ApplOptionsFP
        {
            get { return (AppOptions)ApplOptions; }
        }

        protected override SimConnectHandler ApplSimConnectHandler
        {
            get { return AppData.simConnectHandler; }
        }

        /// <summary>
        /// Created lazily and kept, holding at most 8 entries in menuRecentFiles.
        /// </summary>
        protected override AppRecentFilesBase ApplRecentFiles
        {
            get
            {
                if (_recentFiles == null)
                    _recentFiles = new AppRecentFiles(menuRecentFiles, 8);
                return _recentFiles;
            }
        }

        /// <summary>
        /// The dialogs below are created on first access and reused afterwards, so settings entered
        /// earlier stay in the same instance.
        /// </summary>
        protected override FormOptionsBase ApplFormOptions
        {
            get
            {
                if (_formOptions == null)
                    _formOptions = new FormOptionsFP();
                return _formOptions;
            }
        }

        protected override FormExpImportOptionsBase ApplFormOptionsExpImport
        {
            get
            {
                if (_formOptionsExpImport == null)
                    _formOptionsExpImport = new FormExpImportOptionsFP();
                return _formOptionsExpImport;
            }
        }

        protected override DialogFltLogOpenBase ApplDialogFltLog
        {
            get
            {
                if (_formFltLog == null)
                    _formFltLog = new DialogFltLogOpenFP();
                return _formFltLog;
            }
        }

        protected override SzAboutBoxBase ApplDialogAbout
        {
            get
            {
                if (_formAbout == null)
                    _formAbout = new DialogAboutFP();
                return _formAbout;
            }
        }  
        #endregion
        #endregion
    }
}
