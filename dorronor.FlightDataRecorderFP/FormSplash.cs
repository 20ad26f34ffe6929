using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using sz.UI;
using sz.FDRLib;
using sz.FSSimObjects;
using sz.SimObjects;
using sz.SimConnectUtils;
using dorronor.FlightDataRecorderFP.Properties;
using static dorronor.FDRLibFP.Startup;

namespace dorronor.FlightDataRecorderFP
{
    /// <summary>
    /// Start window: reads the start mode from the arguments and sets up messages, managers,
    /// the simulator connection and the application data before the main window is built.
    /// </summary>
    class FormSplash : SzForm
    {
        public FormSplash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 60);
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = "FlightDataRecorderFP";
            Controls.Add(label);
        }

        /// <summary>
        /// args[0] is the start mode (1 recording, 2 playing, 3 options). Folders given relative in
        /// the settings are taken from the program folder.
        /// </summary>
        public void initApplication()
        {
            int mode;
            if (AppData.ProgramArgs.Length >= 1 && int.TryParse(AppData.ProgramArgs[0], out mode))
                AppData.ProgStartMode = (FDRStartMode)mode;

            string programDir = Path.GetDirectoryName(typeof(FormSplash).Assembly.Location);
            MsgMgr.MsgDirectory = Path.Combine(Path.Combine(Path.GetDirectoryName(programDir), "Messages"), "FlightDataRecorder");
            AppData.AppMsgMgr = new AppMsgMgr();
            AppData.AppFontMgr = new AppFontMgr();
            AppData.AppColorMgr = new AppColorMgr();

            // The stand-in's own variable FLIGHTSIM_PORT, when set, wins over the setting.
            SimConnectHandler.ServerHost = Settings.Default.SimulatorHost;
            if (!int.TryParse(Environment.GetEnvironmentVariable("FLIGHTSIM_PORT"), out SimConnectHandler.ServerPort))
                SimConnectHandler.ServerPort = Settings.Default.SimulatorPort;
            FormMainBase.FSExecutable = Path.GetFullPath(Path.Combine(programDir, Settings.Default.SimulatorExecutable));
            FormMainBase.FSContentDirectory = Path.GetFullPath(Path.Combine(programDir, Settings.Default.SimulatorContentDirectory));
            AppData.FSSimObjList = SimObjBase.fsSimObjList = new FSSimObjList(FormMainBase.FSContentDirectory);

            AppData.Initialize();
            RecItem.ExpOptions = AppData.Options.ExpImportOptions;
        }
    }
}
