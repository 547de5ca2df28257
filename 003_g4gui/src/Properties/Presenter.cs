/*
 * Stores the desktop presenter tools' settings per user, through the single Default instance that
 * the tool models read in LoadSettings. Each property reads and writes the settings indexer under
 * its own name, and ApplicationSettingsBase supplies the value from DefaultSettingValue until the
 * user has a value of their own.
 */
using System.Configuration;

namespace g4gui.Properties
{
    /// <summary>
    /// The desktop presenter's tools, as the user set them. Radii, thickness and sizes are in
    /// pixels, opacities from 0 to 1, colours as hue offsets in degrees.
    /// </summary>
    internal sealed class Presenter : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is serialized; every
        /// caller shares this one object.
        /// </summary>
        private static Presenter defaultInstance = (Presenter)Synchronized(new Presenter());

        public static Presenter Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// UserScopedSetting keeps the value per Windows user; changes stay in memory until the
        /// settings are saved.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("150")]
        public int SpotlightRadius
        {
            // The indexer key must match the property name exactly, and the cast unboxes the
            // stored value, so the value must be held as an int.
            get { return (int)this["SpotlightRadius"]; }
            set { this["SpotlightRadius"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0.7")]
        public double SpotlightOpacity
        {
            get { return (double)this["SpotlightOpacity"]; }
            set { this["SpotlightOpacity"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("12")]
        public int LaserRadius
        {
            get { return (int)this["LaserRadius"]; }
            set { this["LaserRadius"] = value; }
        }

        /// <summary>
        /// Holds the laser's hue offset in degrees; the default 0 gives red through
        /// ColouredToolModel.ARGBColour.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int LaserRGB
        {
            get { return (int)this["LaserRGB"]; }
            set { this["LaserRGB"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("3")]
        public int LaserThickness
        {
            get { return (int)this["LaserThickness"]; }
            set { this["LaserThickness"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("10")]
        public int HighlighterRadius
        {
            get { return (int)this["HighlighterRadius"]; }
            set { this["HighlighterRadius"] = value; }
        }

        /// <summary>
        /// The default 60 gives yellow, 0xFFFFFF00, through ColouredToolModel.ARGBColour: hue 1.0
        /// lands in sector 1 with rising 0.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("60")]
        public int HighlighterRGB
        {
            get { return (int)this["HighlighterRGB"]; }
            set { this["HighlighterRGB"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0.5")]
        public double HighlighterOpacity
        {
            get { return (double)this["HighlighterOpacity"]; }
            set { this["HighlighterOpacity"] = value; }
        }

        /// <summary>
        /// The default text 2 is parsed into the double 2.0 because the property's type is double.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("2")]
        public double Magnification
        {
            get { return (double)this["Magnification"]; }
            set { this["Magnification"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("400")]
        public int MagnifierWidth
        {
            get { return (int)this["MagnifierWidth"]; }
            set { this["MagnifierWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("300")]
        public int MagnifierHeight
        {
            get { return (int)this["MagnifierHeight"]; }
            set { this["MagnifierHeight"] = value; }
        }
    }
}
