using System;
using System.Text;
using System.Windows.Data;

namespace g4gui.WpfInfrastructure.Converters
{
    /// <summary>
    /// Shows a battery level, e.g. 85 becomes "85%". -1 marks an unknown level and shows "N/A".
    /// </summary>
    public class IntToBatteryLevelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            StringBuilder batteryString = new StringBuilder();
            try
            {
                // Unboxing null throws NullReferenceException and a non-int throws
                // InvalidCastException; both are caught below and give null.
                if ((int)value != -1)
                {
                    //pass in the string you want to format, and give the argument number - this app only is set up
                    //to handle a single argument being passed back, so we're just using {0}
                    batteryString.AppendFormat("{0}%", value);
                }
                else
                {
                    batteryString.Append("N/A");
                }
            }
            catch (InvalidCastException)
            {
                return null;
            }
            catch (NullReferenceException)
            {
                return null;
            }
            // Returns the StringBuilder object, not a string.
            return batteryString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way in practice: always returns 0.
            return 0;
        }
    }
}
