using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using dorronor.AirshowPilot.Properties;
using dorronor.AirshowPilotDataLib;
using sz.FSSimObjects;
using sz.SimObjects;
using sz.UI;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// Start screen. initApplication sets up messages, fonts and colours, the user's folders and
    /// data and the simulator's installed objects, then runs the updates of events, trainings and
    /// rankings. A failing update is reported here (and on stderr) and the start goes on.
    /// </summary>
    class FormSplash : Form
    {
        /// <summary>How long the splash stays up to show update problems.</summary>
        private const int ReportShowMilliseconds = 3000;

        private Label labelTitle;
        private Label labelStatus;
        private readonly List<string> reports = new List<string>();

        public FormSplash()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Throws when the program cannot start (e.g. unreadable user data); update problems are
        /// only reported.
        /// </summary>
        public void initApplication()
        {
            // First, because RunUpdate and Report take all their texts from MsgMgr.
            MsgMgr.MsgDirectory = FileMgr.MsgDirectory;
            AppData.ApplMsgMgr = new AppMsgMgr();
            AppData.ApplFontMgr = new AppFontMgr();
            AppData.ApplColorMgr = new AppColorMgr();

            // The folders must exist before the user data is loaded and the updates write into
            // them.
            CreateUserDirectories();
            // Outside RunUpdate: a failure here ends initApplication with the exception instead of
            // being reported.
            AppData.LoadUserData();

            // A relative content folder is taken from the program folder, e.g. ../Simulator/Content.
            string contentDir = Path.Combine(FileMgrData.InstalledExeDirectory, Settings.Default.SimulatorContentDirectory);
            AppData.FSAircraftList = new FSSimObjList(contentDir, "Airplanes");
            AppData.FSAeroFigureList = new FSSimObjList(contentDir, "Gates");
            SimObjBase.fsSimObjList = AppData.FSAeroFigureList;
            sz.UIBgl.SzDiaRefPoint.SceneryDirectory = Path.Combine(contentDir, "Scenery");

            AppOptions options = AppData.AppOptions;
            // One moment for all steps, so imports, generated events and closing agree on the same
            // time.
            DateTime now = DateTime.Now;
            // Each step is caught on its own, so a failing one does not stop the next.
            RunUpdate("050StartTrainings", () => new ProgUpdaterTrainings().UpdateTrainings());
            if (options.IsModeOfflineSet)
            {
                RunUpdate("050StartPrivateEvents", () =>
                {
                    ProgUpdaterPrivateEvents updater = new ProgUpdaterPrivateEvents();
                    // e.value holds the file path and then the message; only the file name is
                    // reported.
                    updater.ErrorOccurred += (s, e) => Report(Path.GetFileName(e.value[0]), e.value[1]);
                    updater.ImportEvents(now, options.TimeOfDayForOfflineEvents);
                });
                RunUpdate("050StartOfflineEvents", () => new ProgUpdaterOfflineEvents().GenerateEventsFromMaster(
                    now, options.DayOfWeekForOfflineEvents, options.TimeOfDayForOfflineEvents, options.NrFutureWeeksOfflineEvents));
            }
            // Runs in every mode, after the offline events of this start have been made.
            RunUpdate("050StartOfflineRankings", () =>
            {
                EventUpdaterOffline updater = new EventUpdaterOffline();
                updater.CloseEvents(now);
                updater.UpdateRankings();
            });
            if (options.IsModeOnlineSet)
            {
                // One question before going online covers all start-up calls.
                AppData.WebDbAccess.BeginInternetUsageGroup();
                RunUpdate("050StartOnlineEvents", () =>
                {
                    ProgUpdaterOnline updater = new ProgUpdaterOnline();
                    updater.DownloadEvents();
                    updater.DownloadFlightPrograms();
                    updater.DownloadPopulations();
                });
                RunUpdate("050StartOnlineRankings", () =>
                {
                    EventUpdaterOnline updater = new EventUpdaterOnline();
                    updater.CloseEvents();
                    updater.UpdateRankings();
                });
                // Reached even after a failed step, because RunUpdate catches every exception.
                AppData.WebDbAccess.FinishInternetUsageGroup();
            }

            // Problems stay readable for 3 s; messages are pumped every 50 ms so the form still
            // repaints meanwhile.
            if (reports.Count > 0)
            {
                labelStatus.Text = string.Join(Environment.NewLine, reports);
                DateTime end = DateTime.Now.AddMilliseconds(ReportShowMilliseconds);
                while (DateTime.Now < end)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
            }
        }

        /// <summary>The folders of FileMgrData below the user data folder; the recorder needs MyFlights.</summary>
        private static void CreateUserDirectories()
        {
            string[] dirs = {
                FileMgrData.UserDataDirectory, FileMgrData.MyFlightsDirectory,
                FileMgrData.DownloadDirectory, FileMgrData.DownloadPopulationDirectory, FileMgrData.BestFlightsDirectory,
                FileMgrData.MyEventsDirectory, FileMgrData.MyEventsFlightProgramDirectory, FileMgrData.MyEventsPopulationDirectory,
                FileMgr.BglCacheDirectory,
            };
            foreach (string dir in dirs)
            {
                Directory.CreateDirectory(dir);
            }
        }

        private void RunUpdate(string pStepKey, Action pUpdate)
        {
            labelStatus.Text = MsgMgr.getMsg(pStepKey);
            // Paints the new status before the step blocks the UI thread.
            Application.DoEvents();
            try
            {
                pUpdate();
            }
            catch (Exception ex)
            {
                // Only the exception message is kept, together with the step's name.
                Report(MsgMgr.getMsg(pStepKey), ex.Message);
            }
        }

        private void Report(string pWhat, string pMessage)
        {
            string text = MsgMgr.getMsg("050StartProblem", pWhat, pMessage);
            Console.Error.WriteLine(text);
            reports.Add(text);
            labelStatus.Text = string.Join(Environment.NewLine, reports);
            Application.DoEvents();
        }

        private void InitializeComponent()
        {
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTitle.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.labelTitle.ForeColor = System.Drawing.Color.White;
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(460, 110);
            this.labelTitle.Text = "Airshow Pilot";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelStatus
            // 
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStatus.ForeColor = System.Drawing.Color.White;
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Padding = new System.Windows.Forms.Padding(10);
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FormSplash
            // 
            this.BackColor = System.Drawing.Color.FromArgb(135, 155, 196);
            this.ClientSize = new System.Drawing.Size(460, 240);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormSplash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
