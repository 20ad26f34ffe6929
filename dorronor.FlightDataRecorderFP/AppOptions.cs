using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Media;
using sz.FDRLib;
using dorronor.FDRLibFP;
using sz.SimConnectUtils;
using dorronor.FlightDataRecorderFP.Properties;

namespace dorronor.FlightDataRecorderFP
{
    /// <summary>
    /// Application options backed by the generated user settings; each override maps a base-class
    /// option to one settings entry, and the fixed ones below ignore writes.
    /// </summary>
    class AppOptions : AppOptionsBase
    {
        /// <summary>
        /// Only one recording rate is offered, matching the default, minimum and maximum below, so
        /// the choice list always has exactly one entry.
        /// </summary>
        public override FrequencyDescr[] GetAllRecordingFreqDescr()
        {
            List<FrequencyDescr> lRes = new List<FrequencyDescr>();

            FrequencyDescr lEntry = default(FrequencyDescr);
            // One eighth of a second between samples, that is 0.125 s or eight samples per second.
            lEntry.freqInSec = 1f / 8f;
            lEntry.displayText = sz.UI.MsgMgr.getMsg("030Freq_1/8");
            lRes.Add(lEntry);
            return lRes.ToArray();
        }
        /// <summary>
        /// The output directory always follows the log root of the flight log library; assigned
        /// values are discarded.
        /// </summary>
        public override string OutputDirectory
        {
            set { }
            get { return FDRFlightLogBase.LogDirectoryRoot; }
        }
        public override ExpImportOptionsBase ExpImportOptions
        {
            get { return _exportOptions; }
        }
        public override float DefRecordingFrequency
        {
            get { return 1f / 8f; }
        }
        /// <summary>
        /// Minimum, maximum and default are all 0.125 s, so any range check on the recording rate
        /// accepts only that one value.
        /// </summary>
        public override float MinRecordingFrequency
        {
            get { return DefRecordingFrequency; }
        }
        public override float MaxRecordingFrequency
        {
            get { return DefRecordingFrequency; }
        }
        protected override float RecodingFrequencyProperty
        {
            get
            {
                return Settings.Default.RecordingFrequency;
            }
            set
            {
                Settings.Default.RecordingFrequency = value;
            }
        }
        protected override float ShowFrequencyProperty
        {
            get
            {
                return Settings.Default.ShowFrequency;
            }
            set
            {
                Settings.Default.ShowFrequency = value;
            }
        }
        protected override float PlayFrequencyProperty
        {
            get { return Settings.Default.PlayFrequency; }
        }
        protected override bool PlayAutoRepeatProperty
        {
            get { return Settings.Default.PlayAutoRepeat; }
            set
            {
                Settings.Default.PlayAutoRepeat = value;
            }
        }
        protected override Size SizeUserMarksProperty
        {
            get
            {
                return Settings.Default.SizeUserMarks;
            }
            set
            {
                Settings.Default.SizeUserMarks = value;
            }
        }
        protected override Size SizeCurrPositionProperty
        {
            get
            {
                return Settings.Default.SizeCurrPosition;
            }
            set
            {
                Settings.Default.SizeCurrPosition = value;
            }
        }
        protected override string ShowAircraftTitleProperty
        {
            get
            {
                return Settings.Default.FreezeImageAircraft;
            }
            set
            {
                Settings.Default.FreezeImageAircraft = value;
            }
        }
        protected override string DummyAircraftSmallProperty
        {
            get { return Settings.Default.DummyAircraftSmall; }
        }
        protected override string DummyAircraftMediumProperty
        {
            get { return Settings.Default.DummyAircraftMedium; }
        }
        protected override string DummyAircraftLargeProperty
        {
            get { return Settings.Default.DummyAircraftLarge; }
        }
        protected override bool StartupFSProperty
        {
            get { return Settings.Default.StartupFS; }
            set
            {
                Settings.Default.StartupFS = value;
            }
        }
        protected override bool ActivateFSProperty
        {
            get { return Settings.Default.ActivateFS; }
            set
            {
                Settings.Default.ActivateFS = value;
            }
        }
        /// <summary>
        /// The mini form is never shown while recording; the setter drops the value, so the getter
        /// always reports false.
        /// </summary>
        protected override bool ShowMiniFormRecordingProperty
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        protected override bool ShowMiniFormPlayingProperty
        {
            get
            {
                return Settings.Default.ShowMiniFormPlaying;
            }
            set
            {
                Settings.Default.ShowMiniFormPlaying = value;
            }
        }
        protected override bool ShowMiniFormShowingProperty
        {
            get
            {
                return Settings.Default.ShowMiniFormShowing;
            }
            set
            {
                Settings.Default.ShowMiniFormShowing = value;
            }
        }
        protected override ContentAlignment MiniFormPositionProperty
        {
            get
            {
                return Settings.Default.MiniFormPosition;
            }
            set
            {
                Settings.Default.MiniFormPosition = value;
            }
        }
        protected override int MiniFormTransparencyProperty
        {
            get
            {
                return Settings.Default.MiniFormTransparency;
            }
            set
            {
                Settings.Default.MiniFormTransparency = value;
            }
        }
        protected override CheckState LoadFSFlightProperty
        {
            get
            {
                return Settings.Default.LoadFSFlight;
            }
            set
            {
                Settings.Default.LoadFSFlight = value;
            }
        }
        protected override string FSProcessNameProperty
        {
            get
            {
                return Settings.Default.FSProcessName;
            }
        }
        protected override bool ShowMarkListProperty
        {
            get
            {
                return Settings.Default.ShowMarkList;
            }
            set
            {
                Settings.Default.ShowMarkList = value;
            }
        }

        /// <summary>
        /// Returns a constant and discards assignments, so no stored value ever reaches the base
        /// class.
        /// </summary>
        protected override string ProductKeyProperty
        {
            get
            {
                return "ok";
            }
            set
            {
            }
        }

        protected override bool IsFirstStartupProperty
        {
            get { return Settings.Default.IsFirstStartup; }
            set { Settings.Default.IsFirstStartup = value; }
        }

        #region Aero Stuff.
        /// <summary>
        /// A stored Size.Empty means "use the default", so a later change to DefMarkSize reaches
        /// users who never set their own size.
        /// </summary>
        public Size SizeAeroFigureMarks
        {
            get
            {
                Size lSize = SizeAeroFigureMarksProperty;
                if (lSize == Size.Empty)
                {
                    lSize = DefMarkSize;
                }
                return lSize;
            }
            set
            {
                // Storing the default size as Size.Empty keeps it tied to DefMarkSize instead of
                // freezing the current number into the settings.
                if (value != DefMarkSize)
                {
                    SizeAeroFigureMarksProperty = value;
                }
                else
                    SizeAeroFigureMarksProperty = Size.Empty;
            }
        }

        /// <summary>
        /// Aero figure mark sizes are kept under the older settings name SizeGateMarks.
        /// </summary>
        Size SizeAeroFigureMarksProperty
        {
            get
            {
                return Settings.Default.SizeGateMarks;
            }
            set
            {
                Settings.Default.SizeGateMarks = value;
            }
        }

        public string ShowAircraftTitleFlightProg
        {
            get
            {
                return Settings.Default.FreezeImageAircraftFlightProg;
            }
            set
            {
                Settings.Default.FreezeImageAircraftFlightProg = value;
            }
        }
        public string ShowAircraftTitleFigure
        {
            get
            {
                return Settings.Default.FreezeImageAircraftFigure;
            }
            set
            {
                Settings.Default.FreezeImageAircraftFigure = value;
            }
        }
        public virtual string DefShowAircraftTitleFlightProg
        {
            get { return "apDummyAircraft_medium"; }
        }
        public virtual string DefShowAircraftTitleFigure
        {
            get { return "apDummyAircraft_small"; }
        }

        public int HorizontalTolerancePitch
        {
            get { return Settings.Default.HorizontalTolerancePitch; }
        }
        public int HorizontalToleranceBank
        {
            get { return Settings.Default.HorizontalToleranceBank; }
        }
        public int HorizontalToleranceVerticalSpeed
        {
            get { return Settings.Default.HorizontalToleranceVerticalSpeed; }
        }
        public decimal HorizontalFlightSec
        {
            get { return Settings.Default.HorizontalFlightSec; }
        }

        public TimeSpan FigureMinTimeSpan
        {
            // FigureMinSec is whole seconds; for example 5 gives a minimum figure duration of
            // 00:00:05.
            get { return new TimeSpan(0, 0, Settings.Default.FigureMinSec); }
        }

        public int DistanceBetweenFiguresFt
        {
            get { return Settings.Default.DistanceBetweenFiguresFt; }
        }
        public int StartPointToleranceAltitudeFt
        {
            get { return Settings.Default.StartPointToleranceAltitudeFt; }
        }

        public decimal StartPointToleranceDistMiles
        {
            get { return Settings.Default.StartPointToleranceDistMiles; }
        }

        public decimal BrakeIntervalSec
        {
            get { return Settings.Default.BrakeIntervalSec; }
        }

        public decimal GatePassedIntervalSec
        {
            get { return Settings.Default.GatePassedIntervalSec; }
        }


        public bool DisplayRecordingStatusInFS
        {
            get { return Settings.Default.DisplayRecordingStatusInFS; }
        }
        public SimConnectHandler.DisplayTextColor ColorRecordingStatusInFSTraining
        {
            get
            {
                return MapSystemColorToFSTextColor(Settings.Default.ColorRecordingStatusInFSTraining);
            }
        }
        public SimConnectHandler.DisplayTextColor ColorRecordingStatusInFSCompetition
        {
            get
            {
                return MapSystemColorToFSTextColor(Settings.Default.ColorRecordingStatusInFSCompetition);
            }
        }
        /// <summary>
        /// Only the eight pure named colours map directly; every other colour, including a visually
        /// identical one not created from the named constant, falls back to white.
        /// </summary>
        static SimConnectHandler.DisplayTextColor MapSystemColorToFSTextColor(Color pSystemColor)
        {
            SimConnectHandler.DisplayTextColor lColor = SimConnectHandler.DisplayTextColor.white;
            // Color equality compares the name and known-colour state as well as ARGB, so a colour
            // read as plain ARGB 255,0,0 does not match Color.Red.
            if (pSystemColor == Color.Black)
            {
                lColor = SimConnectHandler.DisplayTextColor.black;
            }
            else if (pSystemColor == Color.White)
            {
                lColor = SimConnectHandler.DisplayTextColor.white;
            }
            else if (pSystemColor == Color.Red)
            {
                lColor = SimConnectHandler.DisplayTextColor.red;
            }
            else if (pSystemColor == Color.Green)
            {
                lColor = SimConnectHandler.DisplayTextColor.green;
            }
            else if (pSystemColor == Color.Blue)
            {
                lColor = SimConnectHandler.DisplayTextColor.blue;
            }
            else if (pSystemColor == Color.Yellow)
            {
                lColor = SimConnectHandler.DisplayTextColor.yellow;
            }
            else if (pSystemColor == Color.Magenta)
            {
                lColor = SimConnectHandler.DisplayTextColor.magenta;
            }
            else if (pSystemColor == Color.Cyan)
            {
                lColor = SimConnectHandler.DisplayTextColor.cyan;
            }
            return lColor;
        }
        public string StartAreaMarkerTitle
        {
            get { return Settings.Default.StartAreaMarkerTitle; }
        }

        #endregion // Aero Stuff.

        #region sound management
        /// <summary>
        /// Players are loaded on first use and then cached for the life of this object; files added
        /// to the folder later are not picked up.
        /// </summary>
        public SoundPlayer[] SoundPlayersTrainingFigureBeg
        {
            get
            {
                // A failed load returns null, so the folder is scanned again on the next access
                // until it succeeds.
                if (_soundPlayersTrainingFigureBeg == null)
                    _soundPlayersTrainingFigureBeg = _getSoundPlayers(SoundTrainingFigureBegDirectory);
                return _soundPlayersTrainingFigureBeg;
            }
        }

        public SoundPlayer[] SoundPlayersCompetitionFigureBeg
        {
            get
            {
                if (_soundPlayersCompetitionFigureBeg == null)
                    _soundPlayersCompetitionFigureBeg = _getSoundPlayers(SoundCompetitionFigureBegDirectory);
                return _soundPlayersCompetitionFigureBeg;
            }
        }
        public SoundPlayer[] SoundPlayersTrainingFigureEnd
        {
            get
            {
                if (_soundPlayersTrainingFigureEnd == null)
                    _soundPlayersTrainingFigureEnd = _getSoundPlayers(SoundTrainingFigureEndDirectory);
                return _soundPlayersTrainingFigureEnd;
            }
        }

        public SoundPlayer[] SoundPlayersCompetitionFigureEnd
        {
            get
            {
                if (_soundPlayersCompetitionFigureEnd == null)
                    _soundPlayersCompetitionFigureEnd = _getSoundPlayers(SoundCompetitionFigureEndDirectory);
                return _soundPlayersCompetitionFigureEnd;
            }
        }
        public SoundPlayer[] SoundPlayersTrainingInvalidAction
        {
            get
            {
                if (_soundPlayersTrainingInvalidAction == null)
                    _soundPlayersTrainingInvalidAction = _getSoundPlayers(SoundTrainingInvalidActionDirectory);
                return _soundPlayersTrainingInvalidAction;
            }
        }
        public SoundPlayer[] SoundPlayersCompetitionInvalidAction
        {
            get
            {
                if (_soundPlayersCompetitionInvalidAction == null)
                    _soundPlayersCompetitionInvalidAction = _getSoundPlayers(SoundCompetitionInvalidActionDirectory);
                return _soundPlayersCompetitionInvalidAction;
            }
        }

        /// <summary>
        /// Builds one player per file in the folder, in the order the directory listing returns,
        /// with no filter on extension.
        /// </summary>
        static SoundPlayer[] _getSoundPlayers(string pDirectory)
        {
            SoundPlayer[] lRes = null;
            // Any failure, such as a missing folder, yields null rather than an exception, so
            // callers must handle null as well as an empty array for an empty folder.
            try
            {
                string[] lFiles = Directory.GetFiles(pDirectory);
                lRes = new SoundPlayer[lFiles.Length];
                for (int lI = 0; lI < lFiles.Length; lI++)
                {
                    // The constructor only stores the path; the file is neither loaded nor checked
                    // here, so a bad file shows up only when played.
                    lRes[lI] = new SoundPlayer(lFiles[lI]);
                }
            }
            catch
            {
            }
            return lRes;
        }

        string SoundDirectory
        {
            get
            {
                // The sound folder sits beside the program folder, not inside it: for a program in
                // C:\App\Bin this gives C:\App\Sound\FlightDataRecorder.
                return Path.Combine(Path.Combine(Path.GetDirectoryName(Application.StartupPath), "Sound"), "FlightDataRecorder");
            }
        }
        string SoundDirectoryTraining
        {
            get
            {
                return Path.Combine(SoundDirectory, "Training");
            }
        }
        string SoundDirectoryCompetition
        {
            get
            {
                return Path.Combine(SoundDirectory, "Competition");
            }
        }

        string SoundTrainingFigureBegDirectory
        {
            get
            {
                return Path.Combine(SoundDirectoryTraining, "AeroFigureBeg");
            }
        }
        string SoundCompetitionFigureBegDirectory
        {
            get
            {
                return Path.Combine(SoundDirectoryCompetition, "AeroFigureBeg");
            }
        }
        string SoundTrainingFigureEndDirectory
        {
            get
            {
                return Path.Combine(SoundDirectoryTraining, "AeroFigureEnd");
            }
        }
        string SoundCompetitionFigureEndDirectory
        {
            get
            {
                return Path.Combine(SoundDirectoryCompetition, "AeroFigureEnd");
            }
        }
        string SoundTrainingInvalidActionDirectory
        {
            get
            {
                return Path.Combine(SoundDirectoryTraining, "InvalidAction");
            }
        }
        string SoundCompetitionInvalidActionDirectory
        {
            get
            {
                return Path.Combine(SoundDirectoryCompetition, "InvalidAction");
            }
        }
        #endregion // sound management

        #region internals
        /// <summary>
        /// Created once with the options object and returned by ExpImportOptions on every call.
        /// </summary>
        ExpImportOptionsBase _exportOptions = new ExpImportOptions();
        SoundPlayer[] _soundPlayersTrainingFigureBeg;
        SoundPlayer[] _soundPlayersCompetitionFigureBeg;
        SoundPlayer[] _soundPlayersTrainingFigureEnd;
        SoundPlayer[] _soundPlayersCompetitionFigureEnd;
        SoundPlayer[] _soundPlayersTrainingInvalidAction;
        SoundPlayer[] _soundPlayersCompetitionInvalidAction;
        #endregion // internals
    }
}
