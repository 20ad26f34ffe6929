/*
 * Hosts a FormMain as a non-top-level child control inside a window that starts maximized, fitting
 * and centering it on load. Closing asks for confirmation while uploads are in progress, then
 * closes the hosted form. Minimize and DeMinimize save and restore the window state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using sz.UI;


namespace dorronor.AirshowPilot {
    internal partial class FormBackground : SzForm {


        private FormMain formMain;
        /// <summary>
        /// Starts as Maximized, so DeMinimize before any Minimize restores the designer's maximized
        /// state.
        /// </summary>
        private FormWindowState buffFormWindowState = FormWindowState.Maximized;


        public FormBackground() {
            InitializeComponent();

            BackColor = ColorMgr.getColor(ColorMgr.ColorType.MAIN_BACKGROUND);

            formMain = new FormMain();
            // TopLevel must be false before adding to Controls, since a top-level form cannot be a
            // child control.
            formMain.TopLevel = false;
            formMain.Anchor = AnchorStyles.None;
            this.Controls.Add(formMain);
            formMain.Show();
        }


        private void FormBackground_Load(object sender, EventArgs e) {
            // Shrinks FormMain to fit this client area but never enlarges it; 1200x700 inside
            // 1092x766 becomes 1092x700.
            Size size = new Size( Math.Min( FormMain.ClientSize.Width, ClientSize.Width ),
                                  Math.Min( FormMain.ClientSize.Height, ClientSize.Height ));

            if( size != FormMain.ClientSize ) {
                FormMain.ClientSize = size;
            }

            FormMain.Location = SzForm.GetSubformLocation( FormMain, this,
                                                           ContentAlignment.MiddleCenter );

            ClientSize = FormMain.ClientSize;
        }


        private void FormBackground_FormClosing(object sender, FormClosingEventArgs e) {
            if( AppData.WebDbAccess.AreUploadsInProgress ) {
                DialogResult dr = FormMain.ShowQuestion( MsgMgr.getMsg( "101AskExitWhileUploading" ) );

                // Any answer other than OK keeps the window open.
                if( dr != DialogResult.OK ) {
                    e.Cancel = true;
                }
            }
        }


        private void FormBackground_FormClosed(object sender, FormClosedEventArgs e) {
            FormMain.Close();
        }



        public FormMain FormMain {
            get { return formMain; }
        }


        public void Minimize() {
            buffFormWindowState = this.WindowState;
            this.WindowState = FormWindowState.Minimized;
        }


        public void DeMinimize() {
            this.WindowState = buffFormWindowState;
        }

    }
}
