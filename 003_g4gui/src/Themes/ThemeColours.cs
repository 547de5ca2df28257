/*
 * Keeps a fixed table that maps each device variant to three brushes taken from the application
 * resources: a main colour, a mouse-over colour and a selection colour. Apply then copies the
 * chosen brushes into three shared resource keys that the rest of the UI can reference. The table
 * is filled in the static initializer, so the application and its resources must already be loaded
 * the first time this class is touched. Several variants share the same green set, and the blue
 * set is used twice.
 */
using static g4gui.DevInfo;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace g4gui.Themes
{
    /// <summary>
    /// Class to handle theme color differences for various devices without having
    /// full low-level support for point colors.
    /// </summary>
    public class ThemeColours
    {
        /// <summary>
        /// Built once, on first use of the class; indexing it with a variant that has no entry
        /// throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<DevInfo.eVariant, ThemeColours> devThemesDict = new Dictionary<eVariant, ThemeColours>()
        {
            {   eVariant.PROPOINT, new ThemeColours(          Application.Current.Resources["ThemeGreen"],
                                                              Application.Current.Resources["ThemeGreenMouseOver"],
                                                              Application.Current.Resources["ThemeGreenSelect"]) },
            {   eVariant.TRACPOINT, new ThemeColours(          Application.Current.Resources["ThemeGreen"],
                                                              Application.Current.Resources["ThemeGreenMouseOver"],
                                                              Application.Current.Resources["ThemeGreenSelect"]) },
            {   eVariant.PADPOINT, new ThemeColours(          Application.Current.Resources["ThemeGray"],
                                                              Application.Current.Resources["ThemeGrayHover"],
                                                              Application.Current.Resources["ThemeGraySelect"]) },
            {   eVariant.PENPOINT, new ThemeColours(          Application.Current.Resources["ThemeBlue"],
                                                              Application.Current.Resources["ThemeBlueHover"],
                                                              Application.Current.Resources["ThemeBlueSelect"]) },
            {   eVariant.GOPOINT, new ThemeColours(          Application.Current.Resources["ThemeGreen"],
                                                              Application.Current.Resources["ThemeGreenMouseOver"],
                                                              Application.Current.Resources["ThemeGreenSelect"]) },
            {   eVariant.SURFACE_POINT, new ThemeColours(          Application.Current.Resources["ThemeGreen"],
                                                              Application.Current.Resources["ThemeGreenMouseOver"],
                                                              Application.Current.Resources["ThemeGreenSelect"]) },
            {   eVariant.ERGOPOINT, new ThemeColours(          Application.Current.Resources["ThemeBlue"],
                                                              Application.Current.Resources["ThemeBlueHover"],
                                                              Application.Current.Resources["ThemeBlueSelect"]) },
        };

        public SolidColorBrush MainBrush { get; set; }
        public SolidColorBrush MouseOverBrush { get; set; }
        public SolidColorBrush MouseSelectBrush { get; set; }
        
        /// <summary>
        /// Parameters are typed object because the resource indexer returns object; a resource that
        /// is not a SolidColorBrush makes the cast throw InvalidCastException.
        /// </summary>
        public ThemeColours(object _MainBrush, object _MouseOverBrush, object _MouseSelectBrush)
        {
            MainBrush = (SolidColorBrush)_MainBrush;
            MouseOverBrush = (SolidColorBrush)_MouseOverBrush;
            MouseSelectBrush = (SolidColorBrush)_MouseSelectBrush;
        }

        /// <summary>
        /// Applies this theme colouring globally.
        /// </summary>
        public void Apply()
        {
            // Each resource entry is replaced rather than the existing brush being mutated, so
            // elements bound through DynamicResource switch to the new brush while StaticResource
            // references keep what they resolved at load.
            Application.Current.Resources["ThemeColour"] = MainBrush;
            Application.Current.Resources["ThemeMouseOver"] = MouseOverBrush;
            Application.Current.Resources["ThemeSelect"] = MouseSelectBrush;
        }
    }
}
