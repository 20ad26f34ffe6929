namespace dorronor.FlightDataRecorderFP.Properties
{
    /// <summary>
    /// The user settings (written by hand in the form of the designer's output). The defaults live
    /// only here: the exe.config holds none, because under Mono defaults there stop Save() writing
    /// the user's user.config.
    /// </summary>
    internal sealed partial class Settings : global::sz.Utils.SzSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.SettingsSerializeAs(global::System.Configuration.SettingsSerializeAs.Xml)]
        [global::System.Configuration.DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection RecentFiles
        {
            get { return (global::System.Collections.Specialized.StringCollection)this["RecentFiles"]; }
            set { this["RecentFiles"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("en")]
        public string Language
        {
            get { return (string)this["Language"]; }
            set { this["Language"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0.125")]
        public float RecordingFrequency
        {
            get { return (float)this["RecordingFrequency"]; }
            set { this["RecordingFrequency"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0.125")]
        public float ShowFrequency
        {
            get { return (float)this["ShowFrequency"]; }
            set { this["ShowFrequency"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0.125")]
        public float PlayFrequency
        {
            get { return (float)this["PlayFrequency"]; }
            set { this["PlayFrequency"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("1")]
        public float ExportFrequency
        {
            get { return (float)this["ExportFrequency"]; }
            set { this["ExportFrequency"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool PlayAutoRepeat
        {
            get { return (bool)this["PlayAutoRepeat"]; }
            set { this["PlayAutoRepeat"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool StartupFS
        {
            get { return (bool)this["StartupFS"]; }
            set { this["StartupFS"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ActivateFS
        {
            get { return (bool)this["ActivateFS"]; }
            set { this["ActivateFS"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool ShowMiniFormPlaying
        {
            get { return (bool)this["ShowMiniFormPlaying"]; }
            set { this["ShowMiniFormPlaying"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool ShowMiniFormShowing
        {
            get { return (bool)this["ShowMiniFormShowing"]; }
            set { this["ShowMiniFormShowing"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ShowMarkList
        {
            get { return (bool)this["ShowMarkList"]; }
            set { this["ShowMarkList"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool IsFirstStartup
        {
            get { return (bool)this["IsFirstStartup"]; }
            set { this["IsFirstStartup"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool DisplayRecordingStatusInFS
        {
            get { return (bool)this["DisplayRecordingStatusInFS"]; }
            set { this["DisplayRecordingStatusInFS"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0, 0")]
        public global::System.Drawing.Size SizeUserMarks
        {
            get { return (global::System.Drawing.Size)this["SizeUserMarks"]; }
            set { this["SizeUserMarks"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0, 0")]
        public global::System.Drawing.Size SizeCurrPosition
        {
            get { return (global::System.Drawing.Size)this["SizeCurrPosition"]; }
            set { this["SizeCurrPosition"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0, 0")]
        public global::System.Drawing.Size SizeGateMarks
        {
            get { return (global::System.Drawing.Size)this["SizeGateMarks"]; }
            set { this["SizeGateMarks"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("apDummyAircraft_medium")]
        public string FreezeImageAircraft
        {
            get { return (string)this["FreezeImageAircraft"]; }
            set { this["FreezeImageAircraft"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("apDummyAircraft_medium")]
        public string FreezeImageAircraftFlightProg
        {
            get { return (string)this["FreezeImageAircraftFlightProg"]; }
            set { this["FreezeImageAircraftFlightProg"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("apDummyAircraft_small")]
        public string FreezeImageAircraftFigure
        {
            get { return (string)this["FreezeImageAircraftFigure"]; }
            set { this["FreezeImageAircraftFigure"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("apDummyAircraft_small")]
        public string DummyAircraftSmall
        {
            get { return (string)this["DummyAircraftSmall"]; }
            set { this["DummyAircraftSmall"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("apDummyAircraft_medium")]
        public string DummyAircraftMedium
        {
            get { return (string)this["DummyAircraftMedium"]; }
            set { this["DummyAircraftMedium"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("apDummyAircraft_large")]
        public string DummyAircraftLarge
        {
            get { return (string)this["DummyAircraftLarge"]; }
            set { this["DummyAircraftLarge"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("FlightSimulator")]
        public string FSProcessName
        {
            get { return (string)this["FSProcessName"]; }
            set { this["FSProcessName"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("apStartAreaMarker")]
        public string StartAreaMarkerTitle
        {
            get { return (string)this["StartAreaMarkerTitle"]; }
            set { this["StartAreaMarkerTitle"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("../Simulator/FlightSimulator")]
        public string SimulatorExecutable
        {
            get { return (string)this["SimulatorExecutable"]; }
            set { this["SimulatorExecutable"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("../Simulator/Content")]
        public string SimulatorContentDirectory
        {
            get { return (string)this["SimulatorContentDirectory"]; }
            set { this["SimulatorContentDirectory"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("127.0.0.1")]
        public string SimulatorHost
        {
            get { return (string)this["SimulatorHost"]; }
            set { this["SimulatorHost"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("50500")]
        public int SimulatorPort
        {
            get { return (int)this["SimulatorPort"]; }
            set { this["SimulatorPort"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("TopRight")]
        public global::System.Drawing.ContentAlignment MiniFormPosition
        {
            get { return (global::System.Drawing.ContentAlignment)this["MiniFormPosition"]; }
            set { this["MiniFormPosition"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("20")]
        public int MiniFormTransparency
        {
            get { return (int)this["MiniFormTransparency"]; }
            set { this["MiniFormTransparency"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Checked")]
        public global::System.Windows.Forms.CheckState LoadFSFlight
        {
            get { return (global::System.Windows.Forms.CheckState)this["LoadFSFlight"]; }
            set { this["LoadFSFlight"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("5")]
        public int HorizontalTolerancePitch
        {
            get { return (int)this["HorizontalTolerancePitch"]; }
            set { this["HorizontalTolerancePitch"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("10")]
        public int HorizontalToleranceBank
        {
            get { return (int)this["HorizontalToleranceBank"]; }
            set { this["HorizontalToleranceBank"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("300")]
        public int HorizontalToleranceVerticalSpeed
        {
            get { return (int)this["HorizontalToleranceVerticalSpeed"]; }
            set { this["HorizontalToleranceVerticalSpeed"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("2")]
        public decimal HorizontalFlightSec
        {
            get { return (decimal)this["HorizontalFlightSec"]; }
            set { this["HorizontalFlightSec"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("8")]
        public int FigureMinSec
        {
            get { return (int)this["FigureMinSec"]; }
            set { this["FigureMinSec"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("750")]
        public int DistanceBetweenFiguresFt
        {
            get { return (int)this["DistanceBetweenFiguresFt"]; }
            set { this["DistanceBetweenFiguresFt"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("300")]
        public int StartPointToleranceAltitudeFt
        {
            get { return (int)this["StartPointToleranceAltitudeFt"]; }
            set { this["StartPointToleranceAltitudeFt"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("1.0")]
        public decimal StartPointToleranceDistMiles
        {
            get { return (decimal)this["StartPointToleranceDistMiles"]; }
            set { this["StartPointToleranceDistMiles"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("1")]
        public decimal BrakeIntervalSec
        {
            get { return (decimal)this["BrakeIntervalSec"]; }
            set { this["BrakeIntervalSec"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("2")]
        public decimal GatePassedIntervalSec
        {
            get { return (decimal)this["GatePassedIntervalSec"]; }
            set { this["GatePassedIntervalSec"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Green")]
        public global::System.Drawing.Color ColorRecordingStatusInFSTraining
        {
            get { return (global::System.Drawing.Color)this["ColorRecordingStatusInFSTraining"]; }
            set { this["ColorRecordingStatusInFSTraining"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Yellow")]
        public global::System.Drawing.Color ColorRecordingStatusInFSCompetition
        {
            get { return (global::System.Drawing.Color)this["ColorRecordingStatusInFSCompetition"]; }
            set { this["ColorRecordingStatusInFSCompetition"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ExportUseTabSeparator
        {
            get { return (bool)this["ExportUseTabSeparator"]; }
            set { this["ExportUseTabSeparator"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool ExportUseMetricUnits
        {
            get { return (bool)this["ExportUseMetricUnits"]; }
            set { this["ExportUseMetricUnits"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ExportUseInvariantCulture
        {
            get { return (bool)this["ExportUseInvariantCulture"]; }
            set { this["ExportUseInvariantCulture"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ImportUseInvariantCulture
        {
            get { return (bool)this["ImportUseInvariantCulture"]; }
            set { this["ImportUseInvariantCulture"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ShowOptionsBeforeExport
        {
            get { return (bool)this["ShowOptionsBeforeExport"]; }
            set { this["ShowOptionsBeforeExport"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ShowOptionsBeforeImport
        {
            get { return (bool)this["ShowOptionsBeforeImport"]; }
            set { this["ShowOptionsBeforeImport"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("LightSteelBlue")]
        public global::System.Drawing.Color ColorInterval
        {
            get { return (global::System.Drawing.Color)this["ColorInterval"]; }
            set { this["ColorInterval"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("SteelBlue")]
        public global::System.Drawing.Color ColorCurrPosition
        {
            get { return (global::System.Drawing.Color)this["ColorCurrPosition"]; }
            set { this["ColorCurrPosition"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Orange")]
        public global::System.Drawing.Color ColorUserMarks
        {
            get { return (global::System.Drawing.Color)this["ColorUserMarks"]; }
            set { this["ColorUserMarks"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Gray")]
        public global::System.Drawing.Color ColorBackground
        {
            get { return (global::System.Drawing.Color)this["ColorBackground"]; }
            set { this["ColorBackground"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("White")]
        public global::System.Drawing.Color ColorLine1
        {
            get { return (global::System.Drawing.Color)this["ColorLine1"]; }
            set { this["ColorLine1"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("WhiteSmoke")]
        public global::System.Drawing.Color ColorLine2
        {
            get { return (global::System.Drawing.Color)this["ColorLine2"]; }
            set { this["ColorLine2"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Gainsboro")]
        public global::System.Drawing.Color ColorGrid
        {
            get { return (global::System.Drawing.Color)this["ColorGrid"]; }
            set { this["ColorGrid"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Crimson")]
        public global::System.Drawing.Color ColorMarkAeroFigureBeg
        {
            get { return (global::System.Drawing.Color)this["ColorMarkAeroFigureBeg"]; }
            set { this["ColorMarkAeroFigureBeg"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("LightCoral")]
        public global::System.Drawing.Color ColorMarkAeroFigureEnd
        {
            get { return (global::System.Drawing.Color)this["ColorMarkAeroFigureEnd"]; }
            set { this["ColorMarkAeroFigureEnd"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Microsoft Sans Serif, 8.25pt")]
        public global::System.Drawing.Font FontData
        {
            get { return (global::System.Drawing.Font)this["FontData"]; }
            set { this["FontData"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Tahoma, 8.25pt")]
        public global::System.Drawing.Font FontMenu
        {
            get { return (global::System.Drawing.Font)this["FontMenu"]; }
            set { this["FontMenu"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Microsoft Sans Serif, 8.25pt")]
        public global::System.Drawing.Font FontOnForm
        {
            get { return (global::System.Drawing.Font)this["FontOnForm"]; }
            set { this["FontOnForm"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Microsoft Sans Serif, 8.25pt")]
        public global::System.Drawing.Font FontGrid
        {
            get { return (global::System.Drawing.Font)this["FontGrid"]; }
            set { this["FontGrid"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Microsoft Sans Serif, 8.25pt")]
        public global::System.Drawing.Font FontButtons
        {
            get { return (global::System.Drawing.Font)this["FontButtons"]; }
            set { this["FontButtons"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Courier New, 8.25pt")]
        public global::System.Drawing.Font FontFixed
        {
            get { return (global::System.Drawing.Font)this["FontFixed"]; }
            set { this["FontFixed"] = value; }
        }
    }
}
