/*
 * Starts the Windows Forms application. It shows a splash form while initApplication runs, then
 * runs FormBackground as the main form. Unhandled UI-thread exceptions appear in a message box
 * instead of ending the program. If initialization throws, Main shows the error and returns
 * without starting the message loop.
 */
using System;
using System.Windows.Forms;
using sz.UI;
using sz.SimObjects;


namespace dorronor.AirshowPilot
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            FormSplash frmSplashScreen = new FormSplash();
            frmSplashScreen.Show();
            // DoEvents lets the splash paint before the blocking initialization.
            Application.DoEvents();
            // Application initialization
            try
            {
                frmSplashScreen.initApplication();
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, "Error at startup", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            frmSplashScreen.Close();

            Application.Run(new FormBackground());
        }
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // Only the exception message is shown, and the application keeps running after the
            // dialog.
            MessageBox.Show(e.Exception.Message, "Global Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
