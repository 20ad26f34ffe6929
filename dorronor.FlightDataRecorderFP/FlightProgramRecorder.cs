/*
 * Records a pilot flying a loaded aerobatic flight program in the simulator and steps through its
 * figures. Load stores the program and builds its step sequence. Start resets all state, starts
 * position monitoring of the user aircraft and subscribes to the brake client event and to the
 * Sim, SimStop and Paused system events. Each position update re-derives the flight state
 * (horizontal, inverted, slew, sim rate, at start position) and detects when a gate is passed to
 * begin a figure. Brake presses advance the program, finish figures or re-place the current one,
 * with feedback given as in-sim text, sounds and UI events. Stop, or cancellation by a sim event,
 * unsubscribes everything and stops monitoring.
 */
using System;
using System.Linq;
using sz.Utils;
using dorronor.Aerobatics;
using sz.SimConnectUtils;
using sz.FDRLib;
using System.Runtime.CompilerServices;
using System.IO;
using System.Media;
using sz.UI;
using sz.FSPopulateUtils;

namespace dorronor.FlightDataRecorderFP
{
   /// <summary>
   /// Call Load before Start; the state flags below are only meaningful between Start and Stop and
   /// are reset by Start.
   /// </summary>
   internal class FlightProgramRecorder
    {

      private bool _isActive;
      /// <summary>
      /// Used to pick one sound at random from each configured sound array, so repeated actions can
      /// vary their audio.
      /// </summary>
      private Random _randSoundIndex = new Random();

      private SimObjFDR _userAcft;

      private FSPopulationFP _flightProg;
      private FlightProgSteps _flightProgSteps;
      private bool _isCompetition;

      /// <summary>
      /// _isFigureActiveSince is DateTime.MinValue whenever no figure is running;
      /// SetIsFigureMinDurationOk relies on that sentinel.
      /// </summary>
      private bool _isFigureActive;
      private DateTime _isFigureActiveSince = DateTime.MinValue;
      private bool _isFigureMinDurationOk;

      /// <summary>
      /// Previous position sample, the first endpoint of the segment tested for a gate passage;
      /// null right after Start, so no gate can be detected on the first update.
      /// </summary>
      private FSDataFDR _latestPos;
      /// <summary>
      /// DateTime.MinValue means the aircraft is not currently horizontal; otherwise it holds the
      /// time the horizontal stretch began.
      /// </summary>
      private DateTime _isHorizontalSince;
      private bool _isHorizontalInverted;

      private bool _isHorizontalFlight;
      private bool _isAtStartPosition;
      private bool _isSlewOn;
      private bool _isSimRateInvalid;
      private bool _isPauseOn;

      /// <summary>
      /// MinValue makes the first brake after construction always pass BrakeIntervalOk, because
      /// DateTime.Now minus MinValue is huge.
      /// </summary>
      private DateTime _latestBrake = DateTime.MinValue;

      /// <summary>
      /// Same MinValue trick as _latestBrake, so the first gate passage always passes
      /// GatePassedIntervalOk.
      /// </summary>
      private DateTime _latestGatePassed = DateTime.MinValue;

      private bool _finishedRegularly;

      #region events UI

      /// <summary>Recording status was changed</summary>
      public event EventHandler StatusChanged;
      /// <summary>
      /// Raised from the IsActive setter, that is, whenever recording turns on or off.
      /// </summary>
      protected virtual void OnStatusChanged()
      {
         if (StatusChanged != null)
            StatusChanged(this, new EventArgs());
      }


      /// <summary>
      /// Raised when a gate is passed in the attitude the current figure requires.
      /// </summary>
      public event EventHandler FigureStarted;
      protected virtual void OnFigureStarted()
      {
         if (FigureStarted != null)
            FigureStarted(this, new EventArgs());
      }


      /// <summary>
      /// Raised from BrakesApplied_FinishFigure after the end sound.
      /// </summary>
      public event EventHandler FigureFinished;
      protected virtual void OnFigureFinished()
      {
         if (FigureFinished != null)
            FigureFinished(this, new EventArgs());
      }


      public event EventHandler DisplayedFigureChanged;
      protected virtual void OnDisplayedFigureChanged()
      {
         // If a UI handler throws, recording is stopped first so monitoring and subscriptions end,
         // then the exception goes on to whoever raised the event (the brake or position
         // handlers).
         try
         {
            if (DisplayedFigureChanged != null)
               DisplayedFigureChanged(this, new EventArgs());
         }
         catch (Exception e)
         {
            this.Stop();  //the UI might have finished
            throw e;
         }
      }


      #endregion events UI


      #region Properties

      /// <summary>
      /// Reading UserAcft here creates the SimObjFDR lazily, so the handler is attached to the same
      /// instance that _userAcft_PropertyChanged compares the sender against.
      /// </summary>
      public FlightProgramRecorder()
      {
         this.UserAcft.PropertyChanged += _userAcft_PropertyChanged;
      }

      private AppOptions ApplOptions
      {
         get { return AppData.Options; }
      }

      private SimConnectHandler ApplSimConnectHandler
      {
         get
         {
            return AppData.simConnectHandler;
         }
      }

      private Boolean IsCompetition
      {
         get { return this._isCompetition; }
      }

      #region Sound

      private System.Media.SoundPlayer[] SoundPlayerFigureBeg
      {
         // The competition or training sound set is chosen by the mode passed to Load.
         get { return (this.IsCompetition) ? ApplOptions.SoundPlayersCompetitionFigureBeg : ApplOptions.SoundPlayersTrainingFigureBeg; }
      }
      private System.Media.SoundPlayer[] SoundPlayerFigureEnd
      {
         get { return (this.IsCompetition) ? ApplOptions.SoundPlayersCompetitionFigureEnd : ApplOptions.SoundPlayersTrainingFigureEnd; }
      }
      private System.Media.SoundPlayer[] SoundPlayerInvalidAction
      {
         get { return (this.IsCompetition) ? ApplOptions.SoundPlayersCompetitionInvalidAction : ApplOptions.SoundPlayersTrainingInvalidAction; }
      }

      #endregion Sound


      private SimConnectHandler.DisplayTextColor FSDisplayTextColor
      {
         get
         {
            // Text colour for DisplayStatusInFS, again chosen by the competition or training mode.
            return (this.IsCompetition) ? ApplOptions.ColorRecordingStatusInFSCompetition : ApplOptions.ColorRecordingStatusInFSTraining;
         }
      }

      #region states of recorder

      public Boolean IsActive
      {
         get { return this._isActive; }
         // A change of value refreshes the in-sim text first and then notifies the UI; setting the
         // same value again does nothing.
         private set
         {
            if (this._isActive == value)
               return;

            this._isActive = value;
            DisplayStatusInFS();
            OnStatusChanged();
         }
      }

      public Boolean IsLoadAllowed
      {
         get
         {
            return !IsActive;
         }
      }

      public Boolean IsStartAllowed
      {
         get
         {
            // Start needs a program loaded by Load and no recording already running.
            return (!IsActive && this._flightProg != null);
         }
      }

      public Boolean IsStopAllowed
      {
         get
         {
            return IsActive;
         }
      }

      #endregion states of recorder

      public SimObjFDR UserAcft
      {
         get
         {
            // Created on first access, which happens in the constructor, and the stopwatch
            // override hook is attached once.
            if (this._userAcft == null)
            {
               this._userAcft = new SimObjFDR();
               this._userAcft.OverrideStopWatch = OverrideFdrStopWatch;
            }
            return this._userAcft;
         }
      }



      /// <summary>
      /// Returns true only for a touchdown transition: the new sample is on the ground while the
      /// previous LatestPos was airborne. A null input, a non-FSDataPosAll object or no previous
      /// sample gives false.
      /// </summary>
      private Boolean OverrideFdrStopWatch(Object o)
      {
         FSDataPosAll x = o as FSDataPosAll;
         if (x == null || LatestPos == null)
            return false;

         return (x.onGround == true && LatestPos.onGround == false);
      }


      /// <summary>Short name of the loaded FlightProgram (without extension), e.g. "aaa_Art5_10_F"</summary>
      public String FlightProgShortName
      {
         // Needs Load to have been called, since _flightProg is dereferenced without a check.
         get { return this._flightProg.ShortName; }
      }

      /// <summary>Starting point and other parameters, e.g. Icao, Runway, Diameter. Can be null.</summary>
      public SzRefPointRunway RefPoint
      {
         // The 'as' cast yields null when the program's reference point is not a runway point.
         get { return this._flightProg.RefPoint as SzRefPointRunway; }
      }

      /// <summary>The current figure</summary>
      public SimObjAeroFigure CurrentFigure
      {
         get
         {
            // Reads from the step sequence built in Load; null before the first figure and after
            // the program has ended.
            return this._flightProgSteps.CurrentFigure;
         }
      }

      /// <summary>-1 before first figure, 0 at first figure, etc</summary>
      public Int32 CurrentFigureIdx
      {
         get
         {
            return this._flightProgSteps.CurrentFigureIdx;
         }
      }

      private Boolean IsFigureActive
      {
         get { return this._isFigureActive; }
         // Entering the active state stamps the start time; leaving it restores the MinValue
         // sentinel and clears the minimum-duration flag, so the next figure starts its timing
         // afresh.
         set
         {
            if (this._isFigureActive == value)
               return;

            this._isFigureActive = value;
            this.IsFigureActiveSince = (this._isFigureActive) ? DateTime.Now : DateTime.MinValue;
            if (this._isFigureActive == false)
               this.IsFigureMinDurationOk = false;
         }
      }

      private DateTime IsFigureActiveSince
      {
         get { return this._isFigureActiveSince; }
         set { this._isFigureActiveSince = value; }
      }

      private Boolean IsFigureMinDurationOk
      {
         get { return this._isFigureMinDurationOk; }
         // Only the change to true refreshes the in-sim text, so the finish-allowed message
         // appears as soon as the minimum figure time has elapsed.
         set
         {
            if (this._isFigureMinDurationOk == value)
               return;

            this._isFigureMinDurationOk = value;

            if (this._isFigureMinDurationOk)
               DisplayStatusInFS();
         }
      }

      private FSDataFDR LatestPos
      {
         get { return this._latestPos; }
         set { this._latestPos = value; }
      }


      private Boolean IsAtStartPosition
      {
         get { return this._isAtStartPosition; }
         // The display is refreshed only while waiting for the first figure and once a position is
         // known, since the start-position hint only matters then.
         set
         {
            if (this._isAtStartPosition == value)
               return;

            this._isAtStartPosition = value;

            if (IsActive && this._flightProgSteps.CurrentFigure == null)
            {
               if (this.UserAcft.Pos != null)
                  DisplayStatusInFS();
            }
         }
      }

      /// <summary>
      /// IsSlewOn, IsSimRateInvalid, IsPauseOn and IsHorizontalFlight each refresh the in-sim text
      /// only when their value actually changes.
      /// </summary>
      private Boolean IsSlewOn
      {
         get { return this._isSlewOn; }
         set
         {
            if (this._isSlewOn == value)
               return;

            this._isSlewOn = value;
            DisplayStatusInFS();
         }
      }

      private Boolean IsSimRateInvalid
      {
         get { return this._isSimRateInvalid; }
         set
         {
            if (this._isSimRateInvalid == value)
               return;

            this._isSimRateInvalid = value;
            DisplayStatusInFS();
         }
      }

      private Boolean IsPauseOn
      {
         get { return this._isPauseOn; }
         set
         {
            if (this._isPauseOn == value)
               return;

            this._isPauseOn = value;
            DisplayStatusInFS();
         }
      }

      private Boolean IsHorizontalFlight
      {
         get { return this._isHorizontalFlight; }
         set
         {
            if (this._isHorizontalFlight == value)
               return;

            this._isHorizontalFlight = value;
            DisplayStatusInFS();
         }
      }

      private DateTime IsHorizontalSince
      {
         get { return this._isHorizontalSince; }
         set { this._isHorizontalSince = value; }
      }

      private Boolean IsHorizontalInverted
      {
         get { return this._isHorizontalInverted; }
         set { this._isHorizontalInverted = value; }
      }

      private DateTime LatestBrake
      {
         get { return this._latestBrake; }
         set { this._latestBrake = value; }
      }

      /// <summary>Checks whether the minimum interval between 2 brake actions has passed</summary>
      private Boolean BrakeIntervalOk
      {
         // Example: with BrakeIntervalSec = 2, a brake at 10:00:00 and another at 10:00:01 gives 1
         // s < 2 s, so false; BrakesApplied still moves LatestBrake to the later press, so
         // repeated presses keep extending the lockout.
         get
         {
            TimeSpan diff = DateTime.Now - LatestBrake;
            return diff >= TimeSpan.FromSeconds((double)ApplOptions.BrakeIntervalSec);
         }
      }

      private DateTime LatestGatePassed
      {
         get { return this._latestGatePassed; }
         set { this._latestGatePassed = value; }
      }

      /// <summary>Checks whether the minimum interval between 2 gate passings has passed</summary>
      private Boolean GatePassedIntervalOk
      {
         // Works like BrakeIntervalOk using GatePassedIntervalSec, and is just as extended by
         // repeated passages within the interval.
         get
         {
            TimeSpan diff = DateTime.Now - LatestGatePassed;
            return diff >= TimeSpan.FromSeconds((double)ApplOptions.GatePassedIntervalSec);
         }
      }


      //for external access which is required when program display is changed
      public Boolean FinishedRegularly
      {
         get { return this._finishedRegularly; }
         private set { this._finishedRegularly = value; }
      }


      #endregion Properties

      /// <summary>Load the FlightProgram.</summary>
      /// <param name="pFlightProg">The FlightProgram</param>
      /// <param name="pIsCompetition">Determines the sounds and the colour of the FS-ingame display</param>
      public void Load(FSPopulationFP pFlightProg, Boolean pIsCompetition)
      {
         if (this.IsLoadAllowed == false)
            return;

         if (pFlightProg == null)
            throw new ArgumentNullException("pFlightProg");

         this._flightProg = pFlightProg;
         this._flightProgSteps = new FlightProgSteps(pFlightProg);
         this._isCompetition = pIsCompetition;

         //init sound for performance
         Int32 dummy = 0;
         // The result is discarded; only reading the three competition-or-training sound arrays
         // matters here.
         dummy += SoundPlayerFigureBeg.Length;
         dummy += SoundPlayerFigureEnd.Length;
         dummy += SoundPlayerInvalidAction.Length;
      }

      /// <summary>Start FlightProgram recording</summary>
      public void Start()
      {
         if (this.IsStartAllowed == false)
            return;

         // LatestPos is cleared so a gate test never uses a sample from an earlier run.
         this.LatestPos = null;

         // Several of these setters refresh the in-sim text on change while IsActive is still
         // false.
         this.IsAtStartPosition = false;
         this.IsSlewOn = false;
         this.IsSimRateInvalid = false;
         this.IsPauseOn = false;
         this.IsHorizontalSince = DateTime.MinValue;
         this.IsHorizontalInverted = false;
         this.IsHorizontalFlight = false;
         this.IsFigureActive = false;
         this.IsFigureActiveSince = DateTime.MinValue;
         this.FinishedRegularly = false;

         // Position updates arrive through UserAcft.PropertyChanged, which drives
         // _userAcft_PropertyChanged.
         this.UserAcft.monitorPos(ApplOptions.RecordingFrequency, false);


         ApplSimConnectHandler.subscribeToClientEvent("BRAKES", this.BrakesApplied, typeof(Object));
         ApplSimConnectHandler.subscribeToSystemEvent(SimConnectHandler.FSEventIdNone.Sim, this.FSPositionChanged);
         ApplSimConnectHandler.subscribeToSystemEvent(SimConnectHandler.FSEventIdNone.SimStop, this.FSSimStopped);
         ApplSimConnectHandler.subscribeToSystemEvent(SimConnectHandler.FSEventIdBool.Paused, this.FSPaused);

         // IsActive is set last, so monitoring and subscriptions are already in place when
         // StatusChanged reaches the UI.
         this.IsActive = true;
      }

      /// <summary>
      /// Handles a brake press as the pilot's command key. The minimum duration is re-evaluated
      /// first, so time elapsed since the last position update is counted. The interval check then
      /// drops presses that come too soon. The remaining cases are tested in order: not yet
      /// horizontal, before the first figure, figure active, and figure inactive.
      /// </summary>
      private void BrakesApplied(Object o)
      {
         SetIsFigureMinDurationOk();

         if (this.BrakeIntervalOk == false)
         {
            this.LatestBrake = DateTime.Now;
            return;
         }

         this.LatestBrake = DateTime.Now;   //only 1 save per min interval

         if (this.IsHorizontalFlight == false) //before start
         {
            // onGround is nullable here, so an unknown ground state compares unequal to false and
            // makes no sound; on the ground the press is silently ignored.
            if (this.UserAcft.onGround == false)
               MakeSound(SoundPlayerInvalidAction);

            return;
         }


         if (this._flightProgSteps.CurrentFigure == null) //proceed to 1st figure
         {
            // Proceeding to the first figure is allowed only inside the start tolerances computed
            // by CheckIsAtStartPosition.
            if (this.IsAtStartPosition)
               BrakesApplied_ProceedProgram();
            else
               MakeSound(SoundPlayerInvalidAction);

            return;
         }


         if (this.IsFigureActive)  //finish active figure
         {
            // Finishing requires the figure to have run longer than FigureMinTimeSpan; finishing
            // also moves straight on to the next figure.
            if (this.IsFigureMinDurationOk)
            {
               BrakesApplied_FinishFigure();
               BrakesApplied_ProceedProgram();
            }
            else
               MakeSound(SoundPlayerInvalidAction);

            return;
         }


         //at this point only inactive figures remain

         if (this.IsHorizontalInverted == this._flightProgSteps.CurrentFigure.StartsInverted) //move to active figure
         {
            this._flightProgSteps.RepositionCurrFigure(this.UserAcft.Pos.Value);
            OnDisplayedFigureChanged();
         }
         else
            MakeSound(SoundPlayerInvalidAction);
      }

      private void BrakesApplied_FinishFigure()
      {
         this.IsFigureActive = false;
         MakeSound(SoundPlayerFigureEnd);
         OnFigureFinished();
      }

      /// <summary>
      /// Advances the step sequence from the current aircraft position.
      /// </summary>
      private void BrakesApplied_ProceedProgram()
      {
         this._flightProgSteps.Proceed(this.UserAcft.Pos.Value);

         // A null current figure after Proceed means the last figure is done.
         if (this._flightProgSteps.CurrentFigure != null)
         {
            DisplayStatusInFS();
            OnDisplayedFigureChanged();
         }
         else //went past the last figure
         {
            // FinishedRegularly is set before Stop, so the text shown when IsActive drops picks
            // the finished message rather than the cancelled one.
            this.FinishedRegularly = true;
            this.Stop();
         }
      }

      private void FSPositionChanged(Object sender, EventArgs e)
      {
         CancelRunningFlightProg();
      }

      private void FSSimStopped(Object sender, EventArgs e)
      {
         CancelRunningFlightProg();
      }

      /// <summary>
      /// The pause state is recorded for both pause and unpause, and cancellation is attempted
      /// either way.
      /// </summary>
      private void FSPaused(Object sender, EventArgsBool e)
      {
         IsPauseOn = e.value;
         CancelRunningFlightProg();
      }



      /// <summary>
      /// Cancels only once the program has reached its first figure; before that these sim events
      /// are ignored, apart from the pause flag.
      /// </summary>
      private void CancelRunningFlightProg()
      {
         if (this._flightProgSteps.CurrentFigure != null)
         {
            MakeSound(SoundPlayerInvalidAction);
            this.FinishedRegularly = false;
            this.Stop();
         }
      }

      /// <summary>
      /// Runs on each position update from UserAcft and re-derives the whole flight state. Only the
      /// notification with an empty property name is handled. Updates from any other object, or
      /// with no FSPos yet, are ignored.
      /// </summary>
      private void _userAcft_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
      {
         if (e.PropertyName != string.Empty) //dummy event for all props
            return;

         SimObjFDR x = sender as SimObjFDR;
         if (x == null || this._userAcft == null || x != this._userAcft || this._userAcft.FSPos.HasValue == false)
            return;

         Boolean inverted;
         Boolean horizontal = CheckHorizontalCurr(out inverted);

         // Example with HorizontalFlightSec = 3: horizontal from 10:00:00 gives 2 s at 10:00:02
         // (false) and 3.5 s at 10:00:03.5 (true); any non-horizontal sample resets the timer to
         // zero.
         if (horizontal)
         {
            if (this.IsHorizontalSince == DateTime.MinValue)
               this.IsHorizontalSince = DateTime.Now;

            this.IsHorizontalInverted = inverted;
         }
         else
            this.IsHorizontalSince = DateTime.MinValue;

         TimeSpan tsHor = GetIsHorizontalInterval();
         this.IsHorizontalFlight = (tsHor.TotalSeconds >= (double)ApplOptions.HorizontalFlightSec);
         this.IsSlewOn = x.Data.IsSlewActive;
         // Rounding tolerates small drift: 1.2 rounds to 1 and is valid, while 1.6 rounds to 2 and
         // 0.25 rounds to 0, both invalid.
         Double simRateDouble = Math.Round(x.Data.SimRate, 0);
         this.IsSimRateInvalid = (simRateDouble != 1d);
         // Slew, sim rate and pause are updated before this call because CheckIsAtStartPosition
         // reads them.
         this.IsAtStartPosition = CheckIsAtStartPosition();

         SetIsFigureMinDurationOk();

         //check for figure beginning
         if (this._flightProgSteps.CurrentFigure != null && this.IsFigureActive == false && this.LatestPos != null &&
             AeroFigures.GatePassed(this._flightProgSteps.CurrentFigure, this.LatestPos.Pos, this.UserAcft.Pos.Value))
         {
            // A passage within GatePassedIntervalSec of the previous one only refreshes the
            // timestamp, so a single crossing seen in several samples counts once.
            if (this.GatePassedIntervalOk == false)
               this.LatestGatePassed = DateTime.Now;   //only 1 save per min interval
            else
            {
               this.LatestGatePassed = DateTime.Now;   //only 1 save per min interval

               // Entry counts only in sustained horizontal flight with the inversion the figure
               // requires; otherwise the invalid sound plays and the figure stays inactive.
               if (this.IsHorizontalFlight && this.IsHorizontalInverted == this._flightProgSteps.CurrentFigure.StartsInverted)
               {
                  MakeSound(SoundPlayerFigureBeg);
                  this.IsFigureActive = true;
                  DisplayStatusInFS();
                  OnFigureStarted();
               }
               else
                  MakeSound(SoundPlayerInvalidAction);
            }
         }

         // Saved last so it serves as the previous sample for the next gate test and for
         // OverrideFdrStopWatch.
         this.LatestPos = this.UserAcft.Data;
      }

      ///<summary>Stop FlightProgram recording</summary>
      public void Stop()
      {
         // Ignored when not recording, which also keeps nested calls, such as one from
         // OnDisplayedFigureChanged's catch, harmless.
         if (this.IsStopAllowed == false)
            return;

         // Teardown runs before IsActive drops, so the status text and StatusChanged reflect the
         // stopped program.
         this._Stop();
         this.IsActive = false;
      }


      private void _Stop()
      {
         this._flightProgSteps.Stop();
         this.UserAcft.stopMonitorPos();

         // The unsubscriptions mirror the subscriptions made in Start, handler by handler.
         ApplSimConnectHandler.unsubscribeFromClientEvent("BRAKES", this.BrakesApplied);
         ApplSimConnectHandler.unsubscribeFromSystemEvent(SimConnectHandler.FSEventIdNone.Sim, this.FSPositionChanged);
         ApplSimConnectHandler.unsubscribeFromSystemEvent(SimConnectHandler.FSEventIdNone.SimStop, this.FSSimStopped);
         ApplSimConnectHandler.unsubscribeFromSystemEvent(SimConnectHandler.FSEventIdBool.Paused, this.FSPaused);
      }

      /// <summary>
      /// Null or empty sound arrays play nothing. Any playback exception is swallowed, so an audio
      /// problem never interrupts recording.
      /// </summary>
      private void MakeSound(SoundPlayer[] pSounds)
      {
         try
         {
            if (pSounds != null && pSounds.Length > 0)
            {
               Int32 idx = this._randSoundIndex.Next(pSounds.Length);
               pSounds[idx].Play();
            }
         }
         catch { } //do nothing
      }

      /// <summary>
      /// Builds one in-sim status line from the current state. Before the first figure the checks
      /// run in priority order: pause, slew, sim rate, not at start, then horizontal or not. After
      /// Stop it shows finished or cancelled. While running it depends on whether the figure is
      /// active and on the attitude.
      /// </summary>
      private void DisplayStatusInFS()
      {
         if (ApplOptions.DisplayRecordingStatusInFS == false)
            return;

         String stat = String.Empty;

         String name = Path.GetFileNameWithoutExtension(this.FlightProgShortName);

         if (this._flightProgSteps.CurrentFigure == null)
         {
            if (this.IsActive)
            {
               if (this.IsPauseOn)
                  stat = MsgMgr.getMsg("110BeforeStart_Paused", name);
               else if (this.IsSlewOn)
                  stat = MsgMgr.getMsg("110BeforeStart_SlewMode", name);
               else if (this.IsSimRateInvalid)
                  stat = MsgMgr.getMsg("110BeforeStart_SimRate", name);
               else if (this.IsAtStartPosition == false)
               {
                  SzRefPointRunway rp = (SzRefPointRunway)this._flightProg.RefPoint;
                  PosAbsRelative toFirstFigure = this._flightProg.DistRefPointToFirstFigure;
                  // A zero distance means the first figure lies directly above the reference
                  // point, so only the altitude and the runway are given.
                  if (toFirstFigure.DistanceInFt == 0)
                     stat = MsgMgr.getMsg("110BeforeStart_GoToPositionAboveRunway", name,
                                          this._flightProg.DistRefPointToFirstFigure.DiffAltutideInFt,
                                          rp.Icao, rp.RunwayId);
                  else
                  {
                     // The int cast truncates, so only headings that normalize to between 90 and
                     // just under 91 hit the downwind-right case; 269.9 becomes 269 and gets the
                     // general message with the full heading.
                     Int32 hdgNorm = (Int32)SzDegreeHeading.Normalize(toFirstFigure.DistanceHeading);
                     Double DistInMiles = SzUtils.FeetToMiles(toFirstFigure.DistanceInFt);

                     if (hdgNorm == 90)
                        stat = MsgMgr.getMsg("110BeforeStart_GoToDownwindRight", name,
                                             this._flightProg.DistRefPointToFirstFigure.DiffAltutideInFt,
                                             rp.Icao, rp.RunwayId, DistInMiles);
                     else if (hdgNorm == 270)
                        stat = MsgMgr.getMsg("110BeforeStart_GoToDownwindLeft", name,
                                             this._flightProg.DistRefPointToFirstFigure.DiffAltutideInFt,
                                             rp.Icao, rp.RunwayId, DistInMiles);
                     else
                        stat = MsgMgr.getMsg("110BeforeStart_GoToPosition", name,
                                             this._flightProg.DistRefPointToFirstFigure.DiffAltutideInFt,
                                             rp.Icao, rp.RunwayId, DistInMiles, this._flightProg.DistRefPointToFirstFigure.DistanceHeading);
                  }
               }
               else if (this.IsHorizontalFlight)
                  stat = MsgMgr.getMsg("110BeforeStart_Brake", name);
               else
                  stat = MsgMgr.getMsg("110BeforeStart_FlyHorizontally", name);
            }
            else  //recording stopped
            {
               if (this.FinishedRegularly)
                  stat = MsgMgr.getMsg("110Finished", name);
               else
                  stat = MsgMgr.getMsg("110Cancelled", name);
            }
         }
         else //the flight prog has been started
         {
            // The index is converted to 1-based for display: index 0 shows as figure 1 of Count.
            Int32 n = this._flightProgSteps.CurrentFigureIdx + 1;

            if (this.IsFigureActive)
            {
               if (this.IsHorizontalFlight && this.IsFigureMinDurationOk)
                  stat = MsgMgr.getMsg("110Running_ActiveFigureFinishAllowed", name,
                                       this._flightProgSteps.CurrentFigure.DisplayName, n,
                                       this._flightProg.Count);
               else
                  stat = MsgMgr.getMsg("110Running_ActiveFigureFinishNotAllowed", name,
                                       this._flightProgSteps.CurrentFigure.DisplayName, n,
                                       this._flightProg.Count);
            }
            else if (this.IsHorizontalFlight && this.IsHorizontalInverted == this._flightProgSteps.CurrentFigure.StartsInverted)
               stat = MsgMgr.getMsg("110Running_InactiveFigureHorizontal", name,
                                    this._flightProgSteps.CurrentFigure.DisplayName, n,
                                    this._flightProg.Count);
            else if (this._flightProgSteps.CurrentFigure.StartsInverted)
               stat = MsgMgr.getMsg("110Running_InactiveFigureNotHorizontalNextInverted", name,
                                    this._flightProgSteps.CurrentFigure.DisplayName, n,
                                    this._flightProg.Count);
            else
               stat = MsgMgr.getMsg("110Running_InactiveFigureNotHorizontalNextNotInverted", name,
                                    this._flightProgSteps.CurrentFigure.DisplayName, n,
                                    this._flightProg.Count);
         }

         // Only non-empty text is sent to the simulator.
         if (stat.Length > 0)
            ApplSimConnectHandler.DisplayText(stat, this.FSDisplayTextColor, true, 0.0f);
      }

      /// <summary>At the start stage of the flightProg</summary>
      private Boolean CheckIsAtStartPosition()
      {
         if (this.IsActive == false || this._flightProgSteps.CurrentFigure != null || this.UserAcft.Pos == null)
            return false;

         if (this.IsSlewOn || this.IsPauseOn || this.IsSimRateInvalid)
            return false;

         Double distFt = Math.Abs(this.UserAcft.altitude.Value - this._flightProg.StartPos.Altitude);

         if (distFt > ApplOptions.StartPointToleranceAltitudeFt)
            return false;

         // Horizontal distance is the great-circle distance, compared against the tolerance in
         // miles.
         Double latLonGC = SzUtils.GCDistance(this.UserAcft.LatLongitude.Value, new LatLon(this._flightProg.StartPos.Latitude, this._flightProg.StartPos.Longitude));

         if (latLonGC > (double)ApplOptions.StartPointToleranceDistMiles)
            return false;

         return true;
      }

      private void SetIsFigureMinDurationOk()
      {
         // Does nothing when no figure is running; the comparison is strict, so exactly
         // FigureMinTimeSpan is not yet enough.
         if (this.IsFigureActiveSince != DateTime.MinValue)//figure is running
            this.IsFigureMinDurationOk = (DateTime.Now - this.IsFigureActiveSince) > ApplOptions.FigureMinTimeSpan;
      }

      /// <summary>
      /// Level flight means airborne, pitch within tolerance of 0 and vertical speed within its
      /// limit. Bank near 0 counts as upright and bank near 180 as inverted; anything else is not
      /// horizontal. Example with a 10° bank tolerance: 5° is upright, 175° is inverted, 90° is
      /// neither.
      /// </summary>
      private Boolean CheckHorizontalCurr(out Boolean pInverted)
      {
         Boolean ret = false;
         pInverted = false;

         if (this.UserAcft.onGround.Value == false)
         {
            if (SzDegreePitch.GetAbsDiff(this.UserAcft.pitch.Value, 0) <= ApplOptions.HorizontalTolerancePitch &&
                Math.Abs(this.UserAcft.Data.VerticalSpeedFtPerMin) <= ApplOptions.HorizontalToleranceVerticalSpeed)
            {
               if (SzDegreeBank.GetAbsDiff(this.UserAcft.bank.Value, 0) <= ApplOptions.HorizontalToleranceBank)
               {
                  pInverted = false;
                  ret = true;
               }
               else if (SzDegreeBank.GetAbsDiff(this.UserAcft.bank.Value, 180d) <= ApplOptions.HorizontalToleranceBank)
               {
                  pInverted = true;
                  ret = true;
               }
            }
         }

         return ret;
      }

      /// <summary>
      /// Zero when not horizontal, otherwise the time elapsed since horizontal flight began.
      /// </summary>
      private TimeSpan GetIsHorizontalInterval()
      {
         if (this.IsHorizontalSince == DateTime.MinValue)
            return TimeSpan.Zero;

         return DateTime.Now - this.IsHorizontalSince;
      }

   }
}
