/*
 * Base main window that wires a recorder, a player and a simulator connection to menus, a tool bar
 * and an interval bar with marks. Status events from all three call SetMenusEnabled, which works
 * out which commands are enabled from the connection state, the player status and whether
 * recording is active. StartFS tries one direct connect and may launch the simulator. A background
 * worker then retries every half second for up to two minutes, and the status handler loads a
 * pending flight file once a connection exists. _load feeds a log to the player and the bar, and
 * user marks round-trip through the log's edit info file. The program calls Setup after
 * construction and ShuttingDown before exit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using sz.FDRLib;
using sz.SimConnectUtils;

namespace sz.UI
{
    /// <summary>
    /// Main window of the flight data recorder: menus, tool bar, the interval bar of the loaded
    /// flight log with its marks, and the wiring of recorder, player and simulator connection.
    /// The program supplies its managers, options, recorder, player and dialogs.
    /// </summary>
    public abstract class FormMainBase : SzForm
    {
        /// <summary>The simulator program and its content folder; the program sets them from its settings.</summary>
        public static string FSExecutable;
        /// <summary>
        /// StartFS passes this to the launched simulator as the quoted --content argument.
        /// </summary>
        public static string FSContentDirectory;

        /// <summary>Seconds that the connector tries to reach the simulator.</summary>
        const int SimConnectTimeoutSec = 120;

        protected MenuStrip menuStripMain;
        protected SzToolStripMenuItem menuOpen;
        protected SzToolStripMenuItem menuRecentFiles;
        protected ToolStripSeparator toolStripSeparatorImport;
        protected SzToolStripMenuItem menuFileImport;
        protected SzToolStripMenuItem menuFileExport;
        protected ToolStripSeparator toolStripSeparatorExit;
        protected SzToolStripMenuItem menuMoreOptions;
        protected SzToolStripMenuItem menuExpImportOptions;
        protected SzToolStripMenuItem menuProductKey;
        protected SzToolStripMenuItem menuAddMark;
        protected SzToolStripMenuItem menuManual;
        protected ToolStrip toolStrip;
        protected SzToolStripButton buttonPlay;
        protected SzToolStripButton buttonStop;
        protected SzToolStripButton buttonStartRecording;
        protected SzToolStripButton buttonMarkAdd;
        protected SzToolStripLabel labelCurrFltLog;
        protected ContextMenuStrip contextMenuMarkUser;
        protected SzToolStripMenuItem menuMarkAsBeg;
        protected SzToolStripMenuItem menuMarkAsEnd;
        protected SzToolStripMenuItem menuMarkGoto;
        /// <summary>
        /// Its Marks collection is also the DataSource of listMarks, so adding or clearing marks
        /// changes both views.
        /// </summary>
        protected SzIntervalBar flightLogInterval;
        protected ListBox listMarks;
        /// <summary>
        /// Retries the connection off the UI thread; ShuttingDown requests its cancellation.
        /// </summary>
        protected BackgroundWorker simConnector;
        /// <summary>The user aircraft, moved by "go to mark".</summary>
        protected SimObjFDR _currUserAcft = new SimObjFDR();

        /// <summary>
        /// The simulator flight file waiting to be loaded. StartFS and _load set it, and the status
        /// handler reads it once the simulator is connected.
        /// </summary>
        string _fsFlightFile;
        bool _markListCollapsed;

        public FormMainBase()
        {
            InitializeComponent();
            // The base constructor runs before the derived constructor body, so these overridden
            // getters must already work without anything the derived constructor sets.
            if (ApplSimConnectHandler == null)
                return;     // design mode
            ApplSimConnectHandler.StatusChanged += ApplSimConnectHandler_StatusChanged;
            ApplRecorder.StatusChanged += (s, e) => SetMenusEnabled();
            ApplPlayer.StatusChanged += (s, e) => SetMenusEnabled();
            // During playback the bar's current value follows the player's offset from the log
            // start.
            ApplPlayer.PositionChanged += (s, e) => flightLogInterval.ValueCurr = ApplPlayer.SpanToStart;
        }

        #region Application
        /// <summary>
        /// Each of these is read on every use, not cached, so the derived getters return the
        /// program's shared objects.
        /// </summary>
        protected abstract AppColorMgrBase ApplColorMgr { get; }
        protected abstract AppMsgMgrBase ApplMsgMgr { get; }
        protected abstract AppFontMgrBase ApplFontMgr { get; }
        protected abstract FlightDataRecorder ApplRecorder { get; }
        protected abstract FlightDataPlayer ApplPlayer { get; }
        protected abstract AppOptionsBase ApplOptions { get; }
        protected abstract SimConnectHandler ApplSimConnectHandler { get; }
        protected abstract AppRecentFilesBase ApplRecentFiles { get; }
        protected abstract FormOptionsBase ApplFormOptions { get; }
        protected abstract FormExpImportOptionsBase ApplFormOptionsExpImport { get; }
        protected abstract DialogFltLogOpenBase ApplDialogFltLog { get; }
        protected abstract SzAboutBoxBase ApplDialogAbout { get; }

        /// <summary>False: the window works without the simulator (e.g. options only).</summary>
        protected virtual bool ApplSimConnectionRequired { get { return true; } }
        #endregion

        #region Setup and shutdown
        /// <summary>Reads the settings; the modes then load their input.</summary>
        public virtual void Setup()
        {
            // GetSettings dereferences ApplOptions, ApplRecorder and ApplPlayer without null
            // checks, so Setup must wait until those exist.
            GetSettings();
            SetMenusEnabled();
        }

        /// <summary>Ends recording and playing, saves the settings, leaves the simulator.</summary>
        public virtual void ShuttingDown()
        {
            // CancelAsync only raises CancellationPending. The worker notices it at its next loop
            // test, after any connect call in progress and up to a 500 ms sleep.
            simConnector.CancelAsync();
            if (ApplRecorder != null && ApplRecorder.IsActive)
                ApplRecorder.Stop();
            if (ApplPlayer != null && ApplPlayer.IsStopAllowed)
                ApplPlayer.Stop();
            // Empty in this class; a derived program overrides it to persist its options.
            SaveProperties();
            if (ApplSimConnectHandler != null)
                ApplSimConnectHandler.disconnect();
        }

        protected virtual void GetSettings()
        {
            // The saved option says whether the list is shown, so it is inverted here; the setter
            // also hides or shows listMarks.
            MarkListCollapsed = !ApplOptions.ShowMarkList;
            flightLogInterval.DefMarkSize = ApplOptions.DefMarkSize;
            ApplRecorder.RecordingFrequency = ApplOptions.RecordingFrequency;
            ApplPlayer.PlayFrequency = ApplOptions.PlayFrequency;
            flightLogInterval.UpdateMarks();
        }

        protected virtual void SaveProperties()
        {
        }

        protected bool MarkListCollapsed
        {
            get { return _markListCollapsed; }
            set
            {
                _markListCollapsed = value;
                listMarks.Visible = !value;
            }
        }

        protected virtual void SetMenusEnabled()
        {
            // When the program does not require the simulator, connected is true and the commands
            // ignore the connection. For example, with the player Playing, loaded is true and idle
            // false: Play, Add mark, the begin and end entries and Go to mark are off, and Stop
            // follows IsStopAllowed. With the player Empty, everything but Stop and recording is
            // off.
            bool connected = !ApplSimConnectionRequired ||
                (ApplSimConnectHandler != null && ApplSimConnectHandler.status == SimConnectHandler.Status.connected);
            bool loaded = ApplPlayer != null && ApplPlayer.Status != FlightDataPlayer.PlayerStatus.Empty;
            bool idle = loaded && ApplPlayer.Status == FlightDataPlayer.PlayerStatus.Loaded;
            buttonPlay.Enabled = idle && connected;
            buttonStop.Enabled = ApplPlayer != null && ApplPlayer.IsStopAllowed;
            menuAddMark.Enabled = idle;
            buttonMarkAdd.Enabled = idle;
            menuMarkAsBeg.Enabled = idle;
            menuMarkAsEnd.Enabled = idle;
            menuMarkGoto.Enabled = idle && connected;
            menuFileExport.Enabled = loaded && ApplPlayer.IsExportAllowed;
            // Recording needs the connection but no loaded log.
            buttonStartRecording.Enabled = connected && ApplRecorder != null && !ApplRecorder.IsActive;
        }
        #endregion

        #region Simulator
        /// <summary>True while a saved flight waits to be loaded into the simulator on connecting.</summary>
        protected bool LoadFSFlightWhenFSConnected { get; set; }

        protected void StartFS(out bool pFlightLoaded)
        {
            StartFS(null, out pFlightLoaded);
        }

        /// <summary>
        /// Connects to the simulator; if it does not answer, starts it (with the flight file, if
        /// given and present) when the options allow. pFlightLoaded: the simulator starts with
        /// that flight. The connector goes on trying in the background.
        /// </summary>
        protected void StartFS(string pFltFile, out bool pFlightLoaded)
        {
            // An out parameter must be assigned on every path, so it starts false and becomes true
            // only on the launch path.
            pFlightLoaded = false;
            bool flightExists = !String.IsNullOrEmpty(pFltFile) && File.Exists(pFltFile);
            // Short-circuit order: the simulator is launched only if the direct connect fails,
            // StartupFS is on and the executable file exists. A simulator that is already running
            // is therefore never started twice.
            if (!ApplSimConnectHandler.connect(ConnectName) && ApplOptions.StartupFS && File.Exists(FSExecutable))
            {
                ProcessStartInfo psi = new ProcessStartInfo(FSExecutable);
                // EnvironmentVariables only reach the started process when UseShellExecute is
                // false.
                psi.UseShellExecute = false;
                // InvariantCulture keeps the port free of culture formatting. The quotes keep a
                // content path with spaces as one argument.
                psi.Arguments = String.Format(CultureInfo.InvariantCulture, "--port {0} --content \"{1}\"",
                    SimConnectHandler.ServerPort, FSContentDirectory);
                if (flightExists)
                    psi.Arguments += " --flight \"" + pFltFile + "\"";
                // Our stdout carries the result to the calling program: the simulator logs to a file.
                if (Environment.GetEnvironmentVariable("FLIGHTSIM_LOG") == null)
                    psi.EnvironmentVariables["FLIGHTSIM_LOG"] = Path.Combine(Path.GetTempPath(), "FlightSimulator.log");
                Process.Start(psi);
                // The flight counts as loaded only when the simulator was started with --flight.
                pFlightLoaded = flightExists;
            }
            _fsFlightFile = flightExists ? pFltFile : null;
            // Example: if the simulator was already running, connect succeeds and pFlightLoaded
            // stays false. With an existing flight file, the flag turns true and the status
            // handler loads the file when it sees the connected status.
            LoadFSFlightWhenFSConnected = _fsFlightFile != null && !pFlightLoaded;
            // IsBusy is checked because RunWorkerAsync throws on a worker that is still running.
            if (ApplSimConnectHandler.status != SimConnectHandler.Status.connected && !simConnector.IsBusy)
                simConnector.RunWorkerAsync();
        }

        string ConnectName
        {
            // GetType gives the runtime type, so this is the derived program's assembly name, not
            // this library's.
            get { return GetType().Assembly.GetName().Name; }
        }

        /// <summary>
        /// Tries connect about every 500 ms until it succeeds, 120 seconds pass or cancellation is
        /// requested. That is at most about 240 attempts when each attempt returns at once.
        /// </summary>
        void simConnector_DoWork(object sender, DoWorkEventArgs e)
        {
            DateTime until = DateTime.Now.AddSeconds(SimConnectTimeoutSec);
            while (!simConnector.CancellationPending)
            {
                if (ApplSimConnectHandler.connect(ConnectName))
                {
                    e.Result = true;
                    return;
                }
                // The deadline is tested after an attempt, so one last attempt runs even when the
                // time is nearly up.
                if (DateTime.Now > until)
                {
                    e.Result = false;
                    return;
                }
                Thread.Sleep(500);
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Clearing the flag loads the flight only once, so a later reconnect does not reload it.
        /// _load also calls this directly, to load at once when a connection already exists.
        /// </summary>
        void ApplSimConnectHandler_StatusChanged(object sender, EventArgs e)
        {
            if (ApplSimConnectHandler.status == SimConnectHandler.Status.connected &&
                LoadFSFlightWhenFSConnected && _fsFlightFile != null)
            {
                ApplSimConnectHandler.loadFlight(_fsFlightFile);
                LoadFSFlightWhenFSConnected = false;
            }
            SetMenusEnabled();
        }
        #endregion

        #region Flight log and marks
        /// <summary>
        /// Loads the log into the player and the interval bar. pLoadFSFlight: not Unchecked = its
        /// saved flight goes into the simulator (now, or on connecting).
        /// </summary>
        protected void _load(FDRFlightLogBase pFlightLog, CheckState pLoadFSFlight, bool pAddToRecentFiles)
        {
            // Playback of the previous log is stopped before the player takes the new one.
            if (ApplPlayer.IsStopAllowed)
                ApplPlayer.Stop();
            ApplPlayer.Load(pFlightLog);
            List<RecItem> items = ApplPlayer.RecItemsAll;
            // Marks of the previous log are cleared before _SetupMarks adds the new ones.
            flightLogInterval.Marks.Clear();
            // Example: with no recorded duration and a last item at 00:05:00, the bar spans five
            // minutes. A log with no items spans zero.
            flightLogInterval.Maximum = pFlightLog.Duration ??
                (items.Count > 0 ? items[items.Count - 1].SpanSinceStart : TimeSpan.Zero);
            _SetupMarks();
            labelCurrFltLog.Text = pFlightLog.Key;
            if (pAddToRecentFiles)
                ApplRecentFiles.Add(pFlightLog.LogFileFullName);
            // Indeterminate counts as yes, as Checked does.
            if (pLoadFSFlight != CheckState.Unchecked && File.Exists(pFlightLog.FSFlightFileFullName))
            {
                _fsFlightFile = pFlightLog.FSFlightFileFullName;
                LoadFSFlightWhenFSConnected = true;
                ApplSimConnectHandler_StatusChanged(this, EventArgs.Empty);
            }
            SetMenusEnabled();
        }

        /// <summary>Puts the user marks of the log's edit info on the interval bar.</summary>
        protected virtual void _SetupMarks()
        {
            // A log without an edit info file simply has no user marks.
            if (ApplPlayer.FlightLog == null || !File.Exists(ApplPlayer.FlightLog.EditInfoFileFullName))
                return;
            foreach (string line in File.ReadAllLines(ApplPlayer.FlightLog.EditInfoFileFullName))
            {
                // The split stops at the first tab, so mark text may itself contain tabs. For
                // example "12.500\tTakeoff" gives 12.5 seconds and "Takeoff". Lines that do not
                // parse are skipped.
                string[] parts = line.Split(new char[] { '\t' }, 2);
                double sec;
                // The invariant culture matches the "F3" format written by _SaveMarks, whatever
                // the user's decimal separator.
                if (parts.Length == 2 && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out sec))
                    flightLogInterval.Marks.Add(CreateUserMark(TimeSpan.FromSeconds(sec), parts[1]));
            }
        }

        /// <summary>Writes the user marks into the log's edit info: "seconds TAB text" per line.</summary>
        protected virtual void _SaveMarks()
        {
            if (ApplPlayer.FlightLog == null)
                return;
            List<string> lines = new List<string>();
            foreach (SzIntervalMarkBase mark in flightLogInterval.Marks)
            {
                // Read-only marks are left out, so only editable marks are written to the file.
                if (!mark.ReadOnly)
                    lines.Add(mark.TimeStamp.TotalSeconds.ToString("F3", CultureInfo.InvariantCulture) + "\t" + mark.InfoText);
            }
            // The whole file is rewritten on each save, with one line per mark.
            File.WriteAllLines(ApplPlayer.FlightLog.EditInfoFileFullName, lines.ToArray());
        }

        SzIntervalMarkBase CreateUserMark(TimeSpan pTimeStamp, string pText)
        {
            SzIntervalMarkBase mark = new SzIntervalMarkBase(pTimeStamp, pText);
            mark.MarkSize = ApplOptions.SizeUserMarks;
            // Right-clicking the mark's label opens contextMenuMarkUser, and UserMarkClicked then
            // finds the mark through that label.
            mark.MarkContextMenu = contextMenuMarkUser;
            return mark;
        }

        SzIntervalMarkBase UserMarkClicked
        {
            get
            {
                // SourceControl is the control that opened the menu. The property is re-read on
                // each use and gives null when that control is not a mark label.
                SzMarkLabel label = contextMenuMarkUser.SourceControl as SzMarkLabel;
                return label == null ? null : label.Mark;
            }
        }
        #endregion

        #region Event handlers
        /// <summary>Starts the recorder.</summary>
        protected void buttonStartRecording_Click(object sender, EventArgs e)
        {
            // The frequency is re-read in case the options changed since the last GetSettings.
            ApplRecorder.RecordingFrequency = ApplOptions.RecordingFrequency;
            ApplRecorder.Start();
            SetMenusEnabled();
        }

        void buttonPlay_Click(object sender, EventArgs e)
        {
            // Plays only the range selected on the bar.
            ApplPlayer.Show(flightLogInterval.ValueBeg, flightLogInterval.ValueEnd);
        }

        void buttonStop_Click(object sender, EventArgs e)
        {
            ApplPlayer.Stop();
        }

        void flightLogInterval_ValueCurrChanged(object sender, EventArgs e)
        {
            ApplPlayer.Show(flightLogInterval.ValueCurr);
        }

        void listMarks_DoubleClick(object sender, EventArgs e)
        {
            SzIntervalMarkBase mark = listMarks.SelectedItem as SzIntervalMarkBase;
            if (mark != null)
                ApplPlayer.Show(mark.TimeStamp);
        }

        void buttonMarkAdd_Click(object sender, EventArgs e)
        {
            // The new mark goes at the bar's current position and is saved at once.
            flightLogInterval.Marks.Add(CreateUserMark(flightLogInterval.ValueCurr, MsgMgr.getMsg("016NewMark")));
            _SaveMarks();
        }

        void menuMarkShow_Click(object sender, EventArgs e)
        {
            if (UserMarkClicked == null)
                return;
            FormMark fm = new FormMark();
            fm.MarkToShow = UserMarkClicked;
            fm.ReadOnly = UserMarkClicked.ReadOnly;
            // The dialog edits the mark in place; only on OK is the bar redrawn and the file
            // rewritten.
            if (fm.ShowDialog(this) == DialogResult.OK)
            {
                flightLogInterval.UpdateMarks();
                _SaveMarks();
            }
        }

        void menuMarkAsBeg_Click(object sender, EventArgs e)
        {
            // Keeps begin no later than end. For example, a mark at 10 min is ignored while the
            // end is at 8 min.
            if (UserMarkClicked != null && UserMarkClicked.TimeStamp <= flightLogInterval.ValueEnd)
                flightLogInterval.ValueBeg = UserMarkClicked.TimeStamp;
        }

        void menuMarkAsEnd_Click(object sender, EventArgs e)
        {
            if (UserMarkClicked != null && UserMarkClicked.TimeStamp >= flightLogInterval.ValueBeg)
                flightLogInterval.ValueEnd = UserMarkClicked.TimeStamp;
        }

        void menuMarkGoto_Click(object sender, EventArgs e)
        {
            if (UserMarkClicked == null)
                return;
            FSDataPosAbs pos = ApplPlayer.GetPosForTimeStamp(UserMarkClicked.TimeStamp);
            // No position for that time means the aircraft is not moved.
            if (pos != null)
                _currUserAcft.updateInFS(pos, true);
        }

        void menuMoreOptions_Click(object sender, EventArgs e)
        {
            if (ApplFormOptions.ShowDialog(this) == DialogResult.OK)
            {
                // FormOptionsFP's OK changes only the in-memory options. Saving them and then
                // GetSettings applies them to the bar, recorder and player.
                SaveProperties();
                GetSettings();
            }
        }
        #endregion

        #region Layout
        static SzToolStripMenuItem MenuItem(string pText, EventHandler pClick, params ToolStripItem[] pItems)
        {
            SzToolStripMenuItem item = new SzToolStripMenuItem();
            item.Text = pText;
            // A null pClick adds no handler.
            if (pClick != null)
                item.Click += pClick;
            item.DropDownItems.AddRange(pItems);
            return item;
        }

        static SzToolStripButton Button(string pText, EventHandler pClick)
        {
            SzToolStripButton button = new SzToolStripButton();
            button.Text = pText;
            button.Click += pClick;
            return button;
        }

        /// <summary>
        /// Controls are built in code. Docking is laid out from the last control added to the
        /// first: the menu and tool bar take the top first, then the list the right edge, and the
        /// bar fills what remains. The context menu is registered with components.
        /// </summary>
        void InitializeComponent()
        {
            components = new Container();
            menuOpen = MenuItem("012Open", null);
            menuRecentFiles = MenuItem("012RecentFiles", null);
            toolStripSeparatorImport = new ToolStripSeparator();
            menuFileImport = MenuItem("012Import", null);
            menuFileExport = MenuItem("012Export", null);
            toolStripSeparatorExit = new ToolStripSeparator();
            menuMoreOptions = MenuItem("012MoreOptions", menuMoreOptions_Click);
            menuExpImportOptions = MenuItem("012ExpImportOptions", null);
            menuProductKey = MenuItem("012ProductKey", null);
            menuAddMark = MenuItem("012AddMark", buttonMarkAdd_Click);
            menuManual = MenuItem("012Manual", null);
            menuStripMain = new MenuStrip();
            menuStripMain.Items.AddRange(new ToolStripItem[] {
                MenuItem("012File", null, menuOpen, menuRecentFiles, toolStripSeparatorImport, menuFileImport,
                    menuFileExport, toolStripSeparatorExit, MenuItem("012Exit", (s, e) => Application.Exit())),
                MenuItem("012Options", null, menuMoreOptions, menuExpImportOptions, menuProductKey),
                MenuItem("012Marks", null, menuAddMark),
                MenuItem("012Help", null, menuManual, MenuItem("012About", (s, e) => ApplDialogAbout.ShowDialog(this))) });

            buttonPlay = Button("013Play", buttonPlay_Click);
            buttonStop = Button("013Stop", buttonStop_Click);
            buttonStartRecording = Button("013StartRecording", buttonStartRecording_Click);
            buttonMarkAdd = Button("012AddMark", buttonMarkAdd_Click);
            labelCurrFltLog = new SzToolStripLabel();
            toolStrip = new ToolStrip();
            toolStrip.Items.AddRange(new ToolStripItem[] { buttonPlay, buttonStop, buttonStartRecording, buttonMarkAdd, labelCurrFltLog });

            menuMarkAsBeg = MenuItem("016MarkAsBeg", menuMarkAsBeg_Click);
            menuMarkAsEnd = MenuItem("016MarkAsEnd", menuMarkAsEnd_Click);
            menuMarkGoto = MenuItem("016GotoMark", menuMarkGoto_Click);
            contextMenuMarkUser = new ContextMenuStrip(components);
            contextMenuMarkUser.Items.AddRange(new ToolStripItem[] { MenuItem("016ShowMark", menuMarkShow_Click),
                new ToolStripSeparator(), menuMarkAsBeg, menuMarkAsEnd, menuMarkGoto });

            flightLogInterval = new SzIntervalBar();
            flightLogInterval.Dock = DockStyle.Fill;
            flightLogInterval.ValueCurrChanged += flightLogInterval_ValueCurrChanged;
            listMarks = new ListBox();
            listMarks.Dock = DockStyle.Right;
            listMarks.Width = 220;
            listMarks.DataSource = flightLogInterval.Marks;
            listMarks.DoubleClick += listMarks_DoubleClick;

            simConnector = new BackgroundWorker();
            simConnector.WorkerSupportsCancellation = true;
            simConnector.DoWork += simConnector_DoWork;

            Controls.Add(flightLogInterval);
            Controls.Add(listMarks);
            Controls.Add(toolStrip);
            Controls.Add(menuStripMain);
            MainMenuStrip = menuStripMain;
        }
        #endregion
    }
}
