using System.Configuration;

namespace g4gui.Properties
{
    /// <summary>
    /// The control panel's user settings.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool hasRegistered
        {
            get { return (bool)this["hasRegistered"]; }
            set { this["hasRegistered"] = value; }
        }

        /// <summary>
        /// The address of the update metadata that AutoUpdater reads; g4gui.dll.config may point
        /// it elsewhere, such as a file: address on this machine.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("https://www.vendor.example/driver/update.ini")]
        public string UpdateMetaFileAddress
        {
            get { return (string)this["UpdateMetaFileAddress"]; }
        }
    }
}
