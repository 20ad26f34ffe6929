/*
 * A base user control for the application's panels. It routes messages and yes/no questions to the
 * main form, which it finds through the top-level window. It also resets the filter combo boxes
 * that subclasses supply and carries out the shared toolstrip actions on flights: evaluating a
 * flight, deleting logs after confirmation, and playing a flight back. Playback minimizes the main
 * form and disables it, then hands the log to a background worker that launches playback and waits
 * for it to exit. The worker's completion handler enables and restores the main form, then reports
 * any error. The worker and the playback launcher are created on first use and reused after that.
 */
using System;
using System.Linq;
using dorronor.AirshowPilotDataLib;
using dorronor.FDRLibFP;
using sz.UI;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace dorronor.AirshowPilot
{
    class CntlBase : UserControl
    {
        /// <summary>
        /// Container created by InitializeComponent and released in Dispose.
        /// </summary>
        private IContainer components;
        private FdrLauncherPlayback fdrLauncherPlay;
        private BackgroundWorker backgroundPlayer;

        /// <summary>
        /// Releases the component container only on explicit disposal (disposing true), then lets
        /// the base class free the control's own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing  &&  (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }




        /// <summary>
        /// Backing field for ApBaseColor; because it starts as Transparent, the first assignment of
        /// any other color raises OnBaseColorChanged.
        /// </summary>
        private Color baseColor = Color.Transparent;

        public CntlBase()
        {
            InitializeComponent();
            // Turns automatic scaling off so the control's layout is not rescaled for the
            // display's font or DPI.
            AutoScaleMode = AutoScaleMode.None;
        }

        /// <summary>
        /// Called by the ApBaseColor setter only when the color actually changes; the base version
        /// does nothing, so subclasses override it to repaint.
        /// </summary>
        protected virtual void OnBaseColorChanged( EventArgs e )
        {
        }




        /// <summary>
        /// The message is dropped without notice when the control is not hosted under a main form,
        /// for example before it has been parented.
        /// </summary>
        protected void ShowMessage( string pMessageText, MessageBoxIcon pIcon )
        {
            if ( FormMain != null )
			{
                FormMain.ShowMessage(pMessageText, pIcon);
			}
        }

        protected void ShowMessageIfVisible( string pMessageText, MessageBoxIcon pIcon )
        {
            if ( Visible )
			{
                ShowMessage(pMessageText, pIcon);
			}
        }

        /// <summary>
        /// Without a main form the answer stays Cancel, so callers that act only on OK do nothing.
        /// </summary>
        protected DialogResult ShowQuestion( string pMessageText )
        {
            DialogResult lResult = DialogResult.Cancel;

            if ( FormMain != null )
			{
                lResult = FormMain.ShowQuestion( pMessageText );
			}

            return lResult;
        }

        protected void HideMessage()
        {
            if ( FormMain != null )
			{
                FormMain.HideMessage();
			}

        }

        /// <summary>
        /// Selects the first entry of each filter combo that has items and leaves empty combos
        /// untouched; a subclass that exposes no filters returns null, and the method then does
        /// nothing.
        /// </summary>
        protected void ResetFilter()
        {
            if (FilterCombos == null)
            {
                return;
            }

            foreach (ApToolStripComboBox filter in FilterCombos)
			{
                if (filter.Items.Count > 0)
                {
                    filter.SelectedIndex = 0;
                }
            }

        }


        //
        // TOOLSTRIP BUTTON HANDLERS
        //

        protected void BasicEvaluateFlight( FlightEventBase pEvent,  FlightFlownByUser pFlight )
        {
            // A null flight returns before the evaluation form is added, so that form is never
            // opened without a flight.
            if (pFlight == null)
            {
                return;
            }

            FormMain.AddForm( FormEvaluation );
            FormMain.ShowLatestForm();
            FormEvaluation.CurrEvent = pEvent;
            FormEvaluation.CurrFlight = pFlight;
        }

        protected void BasicDeleteLog(FlightFlownBase[] pSelectedFlights)
        {
            // only select flights that are on disk
            var lFlightsDirExist = pSelectedFlights.Where(flt => flt.FlightLogDirExists).ToArray();

            if (lFlightsDirExist.Length == 0)
            {
                return;
            }

            // Picks the singular or plural question; for example, 5 selected flights of which 3
            // have logs on disk give the plural text with count 3.
            string lQuestion = lFlightsDirExist.Length == 1 ? MsgMgr.getMsg("090AskDeleteFlightLogSingle") : MsgMgr.getMsg("090AskDeleteFlightLogs", lFlightsDirExist.Length);
            DialogResult lAnswer = ShowQuestion( lQuestion );

            // Any answer other than OK, including the default Cancel when there is no main form,
            // leaves every log on disk.
            if (lAnswer != DialogResult.OK)
            {
                return;
            }

            foreach (var flight in lFlightsDirExist)
            {
                flight.RemoveFlightLogDir();
            }
        }

        protected void BasicPlaybackFlight(FlightFlownBase pSelectedFlight, bool pIsFlightMarkable)
        {
            if (pSelectedFlight == null)
            {
                return;
            }

            // A flight without a log directory path cannot be played back, so the method returns
            // before any UI state is changed.
            if (string.IsNullOrEmpty(pSelectedFlight.FlightLogDirectory))
            {
                return;
            }

            // The status message, the minimized window and the disabled controls set here are all
            // undone by backgroundPlayer_RunWorkerCompleted.
            ShowMessage(MsgMgr.getMsg("090StatusPlayingBack"), MessageBoxIcon.Information);
            FormMain.Minimize();
            FormMain.DisableControls(FormMain.DisabledControls.MainButtonsAndForm);

            FdrInputDataPlaying lFpd = new FdrInputDataPlaying(pSelectedFlight.FlightLogDirectory, pIsFlightMarkable, FileMgrData.MyFlightsDirectory);

            // The same worker is reused, and BackgroundWorker throws InvalidOperationException if
            // a run is started while it is still busy.
            BackgroundPlayer.RunWorkerAsync(lFpd);
        }


        //
        // BACKGROUND PLAYER EVENT HANDLERS
        //

        private void backgroundPlayer_DoWork( object sender, DoWorkEventArgs e )
        {
            // Runs on a worker thread; an exception thrown here does not crash the application but
            // reaches the completed handler as e.Error.
            FdrInputDataPlaying lFpd = e.Argument as FdrInputDataPlaying;

            if ( lFpd == null)
            {
                throw new ArgumentNullException("FdrInputDataPlaying");
            }

            // Waiting for the exit blocks this worker thread, so the completed handler fires only
            // after playback has ended.
            FdrLauncherPlay.LaunchPlayback( lFpd );
            FdrLauncherPlay.WaitForFdrExit();
        }

        /// <summary>
        /// Restores the main form before reporting the result; after an error the error text
        /// replaces the playback status, otherwise the status message is hidden.
        /// </summary>
        private void backgroundPlayer_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            FormMain.DisableControls( FormMain.DisabledControls.None );
            FormMain.DeMinimize();

            if (e.Error != null)
            {
                ShowMessage(e.Error.Message, MessageBoxIcon.Error);
                return;
            }

            HideMessage();
        }


        //
        // PROPERTIES
        //

        [System.ComponentModel.DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden) ]

        [Browsable(false)]
        [EditorBrowsable( EditorBrowsableState.Advanced )]

        public new AutoScaleMode AutoScaleMode
        {
            // The attributes above keep this property out of the property grid and designer
            // serialization, so designer code cannot override the None set in the constructor; get
            // and set pass straight through to the base property.
            get
            {
                return base.AutoScaleMode;
            }

            set
            {
                base.AutoScaleMode = value;

            }
        }


        [Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Color ApBaseColor
        {
            get
            {
                return baseColor;
            }
            set
            {
                // An equal value returns early, so subclasses are notified only of real changes.
                if ( baseColor == value )
                {
                    return;
                }

                baseColor = value;
                OnBaseColorChanged( new EventArgs() );
            }
        }

        [Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        protected FormMain FormMain
        {
            get
            {
                FormMain lFormMain = null;

                // A control not yet placed in a window has no top-level control, which gives null;
                // the message helpers check for that.
                if ( TopLevelControl != null )
                {
                    FormBackground lFormAirshow = TopLevelControl as FormBackground;
                    lFormMain = lFormAirshow.FormMain;
                }

                return lFormMain;
            }
        }

        private FormFlightEvaluation FormEvaluation
        {
            get
            {
                return FormMain.SubformFlightEvaluation;
            }
        }

        /// <summary>
        /// Subclasses override this to hand their filter combos to ResetFilter; null means there
        /// are none.
        /// </summary>
        protected virtual ApToolStripComboBox[] FilterCombos
        {
            get
            {
                return null;
            }
        }


        private BackgroundWorker BackgroundPlayer
        {
            get
            {
                // The handlers are attached only when the worker is created, so repeated access
                // does not subscribe them again.
                if ( backgroundPlayer == null )
                {
                    backgroundPlayer = new BackgroundWorker();

                    backgroundPlayer.DoWork += new DoWorkEventHandler( backgroundPlayer_DoWork );
                    backgroundPlayer.RunWorkerCompleted += new RunWorkerCompletedEventHandler( backgroundPlayer_RunWorkerCompleted );
                }

                return backgroundPlayer;
            }
        }

        private FdrLauncherPlayback FdrLauncherPlay
        {
            get
            {
                // A single launcher instance is kept and reused for every playback.
                if ( fdrLauncherPlay == null )
                {
                    fdrLauncherPlay = new FdrLauncherPlayback();
                }

                return fdrLauncherPlay;
            }
        }

    }

}
