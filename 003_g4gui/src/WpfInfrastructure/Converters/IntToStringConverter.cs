/*
 * Shows the display string whose paired int matches the bound value, using the lookup list set on
 * the converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace g4gui.WpfInfrastructure.Converters
{
    public class IntToStringConverter : IValueConverter
    {
        /// <summary>
        /// This lookup list must map [displayStrng] -> lookup int
        /// </summary>
        public List<KeyValuePair<string, int>> lookup {get; set;}
        
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return 0;
            }

            int intValue = (int)value;

            // Reversed on each call. Duplicate ints in lookup make ToDictionary throw, and an
            // unset lookup throws too.
            Dictionary<int, string> lookupDict = lookup.ToDictionary(x => x.Value, x => x.Key);

            string display;

            if(lookupDict.TryGetValue(intValue, out display))
            {
                return display;
            }

            // Null or unmatched values yield the integer 0, not a string.
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
