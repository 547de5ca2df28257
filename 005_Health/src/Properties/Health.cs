using System.Configuration;

namespace Health.Properties
{
    /// <summary>
    /// The break timers' user settings. Times are in seconds; the defaults are DefaultTimes'
    /// values.
    /// </summary>
    internal sealed class Health : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one shared instance so that several threads can read and write
        /// it.
        /// </summary>
        private static Health defaultInstance = (Health)Synchronized(new Health());

        public static Health Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Each key must match its property name, since ApplicationSettingsBase looks the setting
        /// up by that name.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool MicroState
        {
            get { return (bool)this["MicroState"]; }
            set { this["MicroState"] = value; }
        }

        /// <summary>
        /// The default of 900 s is 15 minutes between micro breaks, each lasting 90 s.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("900")]
        public double MicroInterval
        {
            get { return (double)this["MicroInterval"]; }
            set { this["MicroInterval"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("90")]
        public double MicroDuration
        {
            get { return (double)this["MicroDuration"]; }
            set { this["MicroDuration"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool RestState
        {
            get { return (bool)this["RestState"]; }
            set { this["RestState"] = value; }
        }

        /// <summary>
        /// The defaults are 5400 s (90 minutes) between rests and 900 s (15 minutes) per rest.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("5400")]
        public double RestInterval
        {
            get { return (double)this["RestInterval"]; }
            set { this["RestInterval"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("900")]
        public double RestDuration
        {
            get { return (double)this["RestDuration"]; }
            set { this["RestDuration"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool DailyState
        {
            get { return (bool)this["DailyState"]; }
            set { this["DailyState"] = value; }
        }

        /// <summary>
        /// The defaults are 19800 s (5.5 hours) and 7200 s (2 hours). The getter unboxes, so the
        /// stored value must be a double.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("19800")]
        public double DailyInterval
        {
            get { return (double)this["DailyInterval"]; }
            set { this["DailyInterval"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("7200")]
        public double DailyDuration
        {
            get { return (double)this["DailyDuration"]; }
            set { this["DailyDuration"] = value; }
        }
    }
}
