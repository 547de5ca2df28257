using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using static g4Config.OutputActionEnums;

namespace g4gui.WpfInfrastructure.Converters
{
    /// <summary>
    /// Maps a presenter hold's device action to its position in the hold menu
    /// (OutputActionEnums.PresenterHolds) and back.
    /// </summary>
    public class PresenterHoldConverter : IValueConverter
    {
        public static Dictionary<CLI.Configuration.eActions, PresenterHolds> HoldLookup = new Dictionary<CLI.Configuration.eActions, PresenterHolds>()
        {
            { CLI.Configuration.eActions.PRESENTER_NOTHING, PresenterHolds.NO_ACTION },
            { CLI.Configuration.eActions.PRESENTER_SPOTLIGHT, PresenterHolds.SPOTLIGHT },
            { CLI.Configuration.eActions.PRESENTER_LASER, PresenterHolds.LASER },
            { CLI.Configuration.eActions.PRESENTER_HIGHLIGHTER, PresenterHolds.HIGHLIGHTER },
            { CLI.Configuration.eActions.PRESENTER_MAGNIFIER, PresenterHolds.MAGNIFIER },
        };

        /// <summary>
        /// The hold index of an action; an action that is no hold gives 0, no action.
        /// </summary>
        public static int LookupHoldAction(CLI.Configuration.eActions action)
        {
            PresenterHolds hold;
            return HoldLookup.TryGetValue(action, out hold) ? (int)hold : 0;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return 0;
            }
            return LookupHoldAction((CLI.Configuration.eActions)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (int)HoldLookup.First(x => (int)x.Value == (int)value).Key;
        }
    }
}
