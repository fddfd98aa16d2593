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
    }
}
