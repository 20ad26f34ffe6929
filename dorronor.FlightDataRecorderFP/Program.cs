/*
 * Starts the application. It sets up Windows Forms and runs initApplication on the splash screen,
 * then creates the main form for the start mode and calls Setup on it. Any exception in that phase
 * is shown in a message box and ends the program before a message loop starts. In Recording mode
 * the message loop runs without a main form, so closing a window does not end it. In Playing and
 * EditOptions modes the loop ends when the main form closes. ShuttingDown is called after the loop
 * returns.
 */
using System;
using System.Windows.Forms;

using sz.UI;
using sz.FSSimObjects;
using sz.Utils;
using sz.SimConnectUtils;

namespace dorronor.FlightDataRecorderFP
{    
	static class Program
	{
        static FormMainFPBase _formMain;

		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Registered before any form exists, so unhandled exceptions on the UI thread are
			// shown in a message box instead of ending the process.
			Application.ThreadException += Application_ThreadException;
			Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Must be set before initApplication, which reads the arguments to decide
            // ProgStartMode; the switches below depend on that mode.
            AppData.ProgramArgs = args;

            FormSplash dlgSplash = new FormSplash();
            // Processes pending window messages, such as painting, before the long initialization
            // blocks the thread.
            Application.DoEvents();

            try
            {
                dlgSplash.initApplication();

                switch (AppData.ProgStartMode)
                {
                    case FDRLibFP.Startup.FDRStartMode.Recording:
                        _formMain = new FormMainFPRecording();
                        break;
                    case FDRLibFP.Startup.FDRStartMode.EditOptions:                        
                        _formMain = new FormMainFPOptions();
                        break;
                    case FDRLibFP.Startup.FDRStartMode.Playing:
                    // Any mode not listed above also gets the playing form.
                    default:
                        _formMain = new FormMainFPPlaying();
                        break;
                }                    
                    
                _formMain.Setup();                    

			}
            catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error at startup", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

            // The splash screen may already be hidden; it is closed only if still visible.
            if (dlgSplash.Visible)
                dlgSplash.Close();

            // A mode not listed here starts no message loop, so ShuttingDown is called
            // immediately.
            switch (AppData.ProgStartMode)
            {
                case FDRLibFP.Startup.FDRStartMode.Recording:
                    Application.Run();
                    break;
                case FDRLibFP.Startup.FDRStartMode.Playing:
                case FDRLibFP.Startup.FDRStartMode.EditOptions:
                    Application.Run(_formMain);
                    break;
            }            

            _formMain.ShuttingDown();
		}

		static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			MessageBox.Show(e.Exception.Message, "Global Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}        
	}
}
