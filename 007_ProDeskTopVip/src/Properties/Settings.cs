namespace Pro.DeskTopVip.Properties
{
    /// <summary>
    /// The user's settings of the program, kept by .NET's application settings in the user's
    /// profile.
    /// </summary>
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Whether the program's web requests take the system proxy.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool IsSysProxy
        {
            get { return (bool)this["IsSysProxy"]; }
            set { this["IsSysProxy"] = value; }
        }

        /// <summary>
        /// The host of the online help (a host name, no scheme).
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string OnlineHelp
        {
            get { return (string)this["OnlineHelp"]; }
            set { this["OnlineHelp"] = value; }
        }

        /// <summary>
        /// Closing the main window minimizes it to the tray.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool SettingMinimizeValue
        {
            get { return (bool)this["SettingMinimizeValue"]; }
            set { this["SettingMinimizeValue"] = value; }
        }

        /// <summary>
        /// Closing the main window ends the program.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool SettingExitValue
        {
            get { return (bool)this["SettingExitValue"]; }
            set { this["SettingExitValue"] = value; }
        }

        /// <summary>
        /// Closing the main window asks what to do.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool SettingTipsValue
        {
            get { return (bool)this["SettingTipsValue"]; }
            set { this["SettingTipsValue"] = value; }
        }

        /// <summary>
        /// The program starts with Windows (a shortcut in the Startup folder).
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool SettingStartValue
        {
            get { return (bool)this["SettingStartValue"]; }
            set { this["SettingStartValue"] = value; }
        }

        /// <summary>
        /// How keywords are sorted (by length or by pinyin).
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("Length")]
        public Pro.Model.Enum.SortType SettingSortType
        {
            get { return (Pro.Model.Enum.SortType)this["SettingSortType"]; }
            set { this["SettingSortType"] = value; }
        }
    }
}
