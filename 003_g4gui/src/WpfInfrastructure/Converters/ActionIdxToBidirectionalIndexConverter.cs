/*
 * Translates between the configuration's eActions values and a selected-item index for a
 * bidirectional action picker, using one static table in both directions. Convert looks up the
 * OutputActionEnums action and returns its number as the index. ConvertBack treats the incoming
 * index as that same number, reverses the table and returns the matching eActions as an int.
 */
using g4Config;
using g4gui.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using static g4Config.OutputActionEnums;

namespace g4gui.WpfInfrastructure.Converters
{
    public class ActionIdxToBidirectionalIndexConverter : IValueConverter
    {
        /// <summary>
        /// Keys and values are each distinct, so the reversal in ConvertBack cannot hit a duplicate
        /// key.
        /// </summary>
        public static Dictionary<CLI.Configuration.eActions, eActions> BiDirectionalLookup = new Dictionary<CLI.Configuration.eActions, eActions>()
        {
            { CLI.Configuration.eActions.NOTHING, eActions.NOTHING },
            { CLI.Configuration.eActions.CUSTOM_REMAP, eActions.CUSTOM },
            { CLI.Configuration.eActions.SCROLL_LEFT, eActions.SCROLL_LEFT_RIGHT },
            { CLI.Configuration.eActions.BACK_FORWARD, eActions.BACK_FORWARD },
            { CLI.Configuration.eActions.COPY_CLIPBOARD, eActions.COPY_CLIPBOARD },
            { CLI.Configuration.eActions.SHOW_DESKTOP, eActions.SHOW_DESKTOP },
            { CLI.Configuration.eActions.SCROLL_HORIZONTAL, eActions.SCREEN_SCROLL_X },
            { CLI.Configuration.eActions.WIN_TAB, eActions.WINDOWS_SWITCH },
            {CLI.Configuration.eActions.SCROLL_ACCEL, eActions.SCREEN_SCROLL_Y_ACCEL }
        };

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return 0;
            }
            // Unboxing throws if the bound value is not an eActions.
            var action = (CLI.Configuration.eActions)value;
            eActions actionValue;
            if (BiDirectionalLookup.TryGetValue(action, out actionValue))
            {
                return System.Convert.ToInt32(actionValue);
            }
            // Actions outside the table show as index 0.
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // Rebuilt from the static table on every call.
            var GT3ActionsReversed = BiDirectionalLookup.ToDictionary(x => x.Value, x => x.Key);
            // Throws if value is outside the options list.
            var incrementValue = DisplayStringCollections.BidirectionalTypeOptions[(int)value].Value;
            var enumVal = (eActions)Enum.ToObject(typeof(eActions), value);
            CLI.Configuration.eActions action;
            if (GT3ActionsReversed.TryGetValue(enumVal, out action))
            {
                return System.Convert.ToInt32(action);
            }
            // With no match, action keeps its default and is returned as is, without the int
            // conversion above.
            return action;
        }
    }
}
