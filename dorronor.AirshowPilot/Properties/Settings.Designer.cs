namespace dorronor.AirshowPilot.Properties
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
        [global::System.Configuration.DefaultSettingValue("http://127.0.0.1:50600/")]
        public string WebServiceUrl
        {
            get { return (string)this["WebServiceUrl"]; }
            set { this["WebServiceUrl"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool FDRUseStdIn
        {
            get { return (bool)this["FDRUseStdIn"]; }
            set { this["FDRUseStdIn"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("en")]
        public string Language
        {
            get { return (string)this["Language"]; }
            set { this["Language"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("2026")]
        public int FirstSeason
        {
            get { return (int)this["FirstSeason"]; }
            set { this["FirstSeason"] = value; }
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
        [global::System.Configuration.DefaultSettingValue("Microsoft Sans Serif, 9.75pt")]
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
        public global::System.Drawing.Font FontButton
        {
            get { return (global::System.Drawing.Font)this["FontButton"]; }
            set { this["FontButton"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Arial, 12pt, style=Bold")]
        public global::System.Drawing.Font FontHeaders
        {
            get { return (global::System.Drawing.Font)this["FontHeaders"]; }
            set { this["FontHeaders"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Arial, 9pt, style=Bold")]
        public global::System.Drawing.Font FontSubHeaders
        {
            get { return (global::System.Drawing.Font)this["FontSubHeaders"]; }
            set { this["FontSubHeaders"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Microsoft Sans Serif, 8.25pt")]
        public global::System.Drawing.Font FontAwardList
        {
            get { return (global::System.Drawing.Font)this["FontAwardList"]; }
            set { this["FontAwardList"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Microsoft Sans Serif, 11.25pt")]
        public global::System.Drawing.Font FontPrint
        {
            get { return (global::System.Drawing.Font)this["FontPrint"]; }
            set { this["FontPrint"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("200, 101, 58")]
        public global::System.Drawing.Color ColorEventList
        {
            get { return (global::System.Drawing.Color)this["ColorEventList"]; }
            set { this["ColorEventList"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("175, 58, 41")]
        public global::System.Drawing.Color ColorCurrentEvent
        {
            get { return (global::System.Drawing.Color)this["ColorCurrentEvent"]; }
            set { this["ColorCurrentEvent"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("108, 154, 146")]
        public global::System.Drawing.Color ColorTrainings
        {
            get { return (global::System.Drawing.Color)this["ColorTrainings"]; }
            set { this["ColorTrainings"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("204, 163, 74")]
        public global::System.Drawing.Color ColorAwards
        {
            get { return (global::System.Drawing.Color)this["ColorAwards"]; }
            set { this["ColorAwards"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("110, 85, 147")]
        public global::System.Drawing.Color ColorOptions
        {
            get { return (global::System.Drawing.Color)this["ColorOptions"]; }
            set { this["ColorOptions"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("135, 155, 196")]
        public global::System.Drawing.Color ColorMainBackground
        {
            get { return (global::System.Drawing.Color)this["ColorMainBackground"]; }
            set { this["ColorMainBackground"] = value; }
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("WhiteSmoke")]
        public global::System.Drawing.Color ColorPaper
        {
            get { return (global::System.Drawing.Color)this["ColorPaper"]; }
            set { this["ColorPaper"] = value; }
        }

        /// <summary>The simulator's content folder (installed objects); relative = to the program folder.</summary>
        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("../Simulator/Content")]
        public string SimulatorContentDirectory
        {
            get { return (string)this["SimulatorContentDirectory"]; }
            set { this["SimulatorContentDirectory"] = value; }
        }
    }
}
