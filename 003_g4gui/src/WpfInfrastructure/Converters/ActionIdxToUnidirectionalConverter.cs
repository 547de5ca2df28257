/*
 * Maps the configuration's eActions values to a selected index in a unidirectional action picker
 * and back, through the static DirectionalLookup table. Convert returns the mapped Unidirectional
 * number as the index. ConvertBack reads the option at that index from UnidirectionalTypeOptions
 * and looks it up in the reversed table. A round trip therefore holds only while each option sits
 * at the position equal to its Unidirectional number.
 */
using g4Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using static g4Config.OutputActionEnums;

namespace g4gui.WpfInfrastructure.Converters
{
    public class ActionIdxToUnidirectionalConverter : IValueConverter
    {

        /// <summary>
        /// Since there are more actions in the Action enum than appear on this drop down in the UI, we
        /// need to map between them. 
        /// This dictionary maps CLI actions to GT3 actions and vice-versa
        /// </summary>
        public static Dictionary<CLI.Configuration.eActions, Unidirectional> DirectionalLookup = new Dictionary<CLI.Configuration.eActions, Unidirectional>()
        {
            { CLI.Configuration.eActions.NOTHING, Unidirectional.NO_ACTION },
            { CLI.Configuration.eActions.CUSTOM_REMAP, Unidirectional.CUSTOM },
            { CLI.Configuration.eActions.DPI_SWITCH, Unidirectional.DPI_SWITCH },
            { CLI.Configuration.eActions.SCROLL_HIDDEN_LINK, Unidirectional.SCROLL_LEFT },
            { CLI.Configuration.eActions.SCROLL_HIDDEN_RLINK, Unidirectional.SCROLL_RIGHT},
            { CLI.Configuration.eActions.SCROLL_UP, Unidirectional.SCROLL_UP },
            { CLI.Configuration.eActions.SCROLL_RIGHT, Unidirectional.SCROLL_DOWN },
            { CLI.Configuration.eActions.SCROLL_LEFT, Unidirectional.BACK },
            { CLI.Configuration.eActions.SHOW_DESKTOP_REVERSED, Unidirectional.FORWARD },
            { CLI.Configuration.eActions.SHOW_DESKTOP, Unidirectional.SHOW_DESKTOP },
            { CLI.Configuration.eActions.CLICK_JUMP_SCROLL, Unidirectional.CLICK_JUMP },
            { CLI.Configuration.eActions.CLICK_JUMP_SCROLL_REVERSED, Unidirectional.CLICK_JUMP_REVERSE },
        };
        

        /// <summary>
        /// Example: SCROLL_HIDDEN_LINK yields the number of Unidirectional.SCROLL_LEFT, and
        /// SCROLL_LEFT yields the number of Unidirectional.BACK.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return 0;
            }

            // Unboxing throws if the bound value is not an eActions.
            var action = (CLI.Configuration.eActions)value;
            Unidirectional actionValue;
            if (DirectionalLookup.TryGetValue(action, out actionValue))
            {
                return System.Convert.ToInt32(actionValue);
            }
            // Unmapped actions fall back to index 0.
            return 0;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // The table's values are all distinct, so the reversal has no duplicate keys; it is
            // rebuilt on each call.
            var GT3ActionsReversed = DirectionalLookup.ToDictionary(x => x.Value, x => x.Key);
            // An index outside the options list throws here.
            var incrementValue = DisplayStringCollections.UnidirectionalTypeOptions[(int)value].Value;
            // The option's value is narrowed to a byte before it is turned back into a
            // Unidirectional.
            var direction = (Unidirectional)Enum.ToObject(typeof(Unidirectional), (byte)incrementValue);
            CLI.Configuration.eActions action;
            if (GT3ActionsReversed.TryGetValue(direction, out action))
            {
                return System.Convert.ToInt32(action);
            }
            // With no match, action holds its default and is returned without the int conversion
            // above.
            return action;
        }
    }
}
