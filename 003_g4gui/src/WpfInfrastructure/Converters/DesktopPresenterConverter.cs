/*
 * Holds two converters for the desktop presenter settings. ActionIdxToPresenterTapConverter maps
 * an eActions number to the position of its PresenterTaps option in
 * DisplayStringCollections.PresenterTapOptions and back, going through the ActionToIndexList
 * pairs. IntToEnabledConverter maps the presenter mode to 0 or 1 and back. Unmatched input falls
 * back to 0 in both directions of the first converter, and to DISABLED in the second.
 */
using g4Config;
using g4gui.Models;
using g4gui.ViewModels;
using System.Collections.Generic;
using System.Windows.Data;
using static g4Config.OutputActionEnums;
using System;

namespace g4gui.WpfInfrastructure.Converters
{
    public class ActionIdxToPresenterTapConverter : IValueConverter
    {
        /// <summary>
        /// A list of pairs rather than a dictionary: lookups scan it in order, and the first match
        /// wins in each direction.
        /// </summary>
        public static List<KeyValuePair<CLI.Configuration.eActions, PresenterTaps>> ActionToIndexList = new List<KeyValuePair<CLI.Configuration.eActions, PresenterTaps>>()
        {
            new KeyValuePair<CLI.Configuration.eActions, PresenterTaps>(CLI.Configuration.eActions.PRESENTER_NOTHING, PresenterTaps.NO_ACTION),
            new KeyValuePair<CLI.Configuration.eActions, PresenterTaps>(CLI.Configuration.eActions.TILT_RIGHT, PresenterTaps.STEALTH_MODE),
            new KeyValuePair<CLI.Configuration.eActions, PresenterTaps>(CLI.Configuration.eActions.OPEN_APP, PresenterTaps.OPEN_APP),
            new KeyValuePair<CLI.Configuration.eActions, PresenterTaps>(CLI.Configuration.eActions.PRESENTER_FORWARD, PresenterTaps.PRESENTER_FORWARD),
            new KeyValuePair<CLI.Configuration.eActions, PresenterTaps>(CLI.Configuration.eActions.PRESENTER_BACKWARD, PresenterTaps.PRESENTER_BACKWARD),
            new KeyValuePair<CLI.Configuration.eActions, PresenterTaps>(CLI.Configuration.eActions.RMB, PresenterTaps.PRESENTER_POINTER),
        };

        public bool TiltList { get; set; }

        /// <summary>
        /// Example: for PRESENTER_FORWARD's number, the outer scan stops at the fourth pair, then
        /// the inner scan returns the position of PresenterTaps.PRESENTER_FORWARD in
        /// PresenterTapOptions.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return 0;
            }

            var action = (CLI.Configuration.eActions)value;

            List<KeyValuePair<string, PresenterTaps>> listToUse = DisplayStringCollections.PresenterTapOptions;

            List<KeyValuePair<CLI.Configuration.eActions, PresenterTaps>> innerList = ActionToIndexList;

            if (TiltList)
            {
                listToUse = DisplayStringCollections.PresenterTapOptions;
            }

            // Pairs are matched by the action's number.
            int realIdx = (int)value;

            for (int i = 0; i < innerList.Count; i++)
            {
                if ((int)innerList[i].Key == realIdx)
                {
                    for (int j = 0; j < listToUse.Count; j++)
                    {
                        if (innerList[i].Value == listToUse[j].Value)
                        {
                            return j;
                        }
                    }
                }
            }
            // An action absent from the list, or whose tap is missing from the options, selects
            // position 0.
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            List<KeyValuePair<CLI.Configuration.eActions, PresenterTaps>> innerList = ActionToIndexList;

            List<KeyValuePair<string, PresenterTaps>> listToUse = DisplayStringCollections.PresenterTapOptions;

            // Reads the tap at the selected position; an index outside PresenterTapOptions throws.
            int presenterTapVal = (byte)listToUse[(int)value].Value;

            for (int i = 0; i < innerList.Count; i++)
            {
                // Taps are compared as bytes.
                if ((byte)innerList[i].Value == presenterTapVal)
                {
                    return (int)innerList[i].Key;
                }
            }
            // No pair holds that tap, so the integer 0 is written back.
            return 0;
        }
    }

    /// <summary>
    /// Bridges the DesktopPresenterModel.Modes value to an index, with DISABLED as 0 and ENABLED as
    /// 1.
    /// </summary>
    public class IntToEnabledConverter : IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value other than 1 gives DISABLED; a non-int value throws on unboxing.
            switch ((int)value)
            {
                case 0:
                    return DesktopPresenterModel.Modes.DISABLED;
                case 1:
                    return DesktopPresenterModel.Modes.ENABLED;
                default:
                    return DesktopPresenterModel.Modes.DISABLED;
            }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or a non-Modes value throws on the cast; other Modes values fall to the default
            // and give 0.
            DesktopPresenterModel.Modes state = (DesktopPresenterModel.Modes)value;

            switch (state)
            {
                case DesktopPresenterModel.Modes.DISABLED:
                    return 0;
                case DesktopPresenterModel.Modes.ENABLED:
                    return 1;
                default:
                    return 0;
            }
        }
    }
}
