/*
 * Collects small, single-purpose WPF converters for visibility, sign, version, speed-slider,
 * radio-button and string-joining bindings. Each converter keeps its own settings in properties
 * set from markup and shares no state with the others. The exception is MouseSpeedConverter, whose
 * two static tables are common to all instances.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using g4gui.ViewModels;
using g4gui.Models;

namespace g4gui.WpfInfrastructure.Converters
{
    /// <summary>
    /// Maps a bool to one of two configurable Visibility values, optionally inverting the bool
    /// first.
    /// </summary>
    public sealed class BoolToVisibilityConverter : IValueConverter
    {
        public Visibility TrueValue { get; set; }
        public Visibility FalseValue { get; set; }
        public bool ShouldInvert { get; set; }

        public BoolToVisibilityConverter() 
        {
            this.TrueValue = Visibility.Visible;
            this.FalseValue = Visibility.Collapsed;
            this.ShouldInvert = false;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and non-bool values give null.
            if (!(value is bool)) return null;
            bool state = (bool)value;
            // Example: with ShouldInvert true, false becomes true and shows TrueValue, which is
            // Visible by default.
            state = ShouldInvert ? !state : state;
            return (state) ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // If TrueValue and FalseValue are set equal, this first check always wins; a value
            // matching neither gives null.
            if (object.Equals(value, TrueValue))
                return !this.ShouldInvert;
            if (object.Equals(value, FalseValue))
                return this.ShouldInvert;

            return null;
        }
    }

    /// <summary>
    /// Reads an int's sign as a bool: zero and positive numbers count as true and negatives as
    /// false, swapped when ShouldInvert is set.
    /// </summary>
    public sealed class SignedToBoolConverter : IValueConverter
    {
        public bool ShouldInvert { get; set; }

        public SignedToBoolConverter()
        {
            this.ShouldInvert = false;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int signedVal = 0;
            try
            {
                // Unboxing null throws NullReferenceException and a non-int box throws
                // InvalidCastException; both give null.
                signedVal = (int)value;
            }
            catch(InvalidCastException)
            {
                return null;
            }
            catch(NullReferenceException)
            {
                return null;
            }

            bool positive = !this.ShouldInvert;
            // Example: with ShouldInvert true, -5 gives true and 0 gives false.
            return (signedVal >= 0) ? positive : !positive;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool trueVal = !this.ShouldInvert;
            // true (or false when inverted) maps back to 1. Everything else maps to -1.
            return (object.Equals(value, trueVal)) ? 1 : -1;
        }
    }

    //will represent version number as 103 for 1.03 FWV
   public sealed class IntToVersionConverter : IValueConverter
    {
        public IntToVersionConverter()
        {  }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            StringBuilder versionString = new StringBuilder();
            try
            {
                // Zero and negative values show N/A.
                if ((int)value > 0)
                {
                    //pass in the string you want to format, and give the argument number - this app only is set up
                    //to handle a single argument being passed back, so we're just using {0}
                    int majorVersion = (int)value / 100;
                    // Example: 103 gives major 1 and minor 3, formatted as 1.03; 1205 gives 12.05.
                    int minorVersion = (int)value % 100;

                    versionString.AppendFormat("{0}.{1:00}", majorVersion, minorVersion);
                }
                else
                {
                    versionString.Append("N/A");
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
            // Returns the StringBuilder, not a string.
            return versionString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return 0;
        }
    }

    /// <summary>
    /// Shows TrueValue only when the int equals VisibleOnValue (0 by default), and FalseValue
    /// otherwise.
    /// </summary>
    public sealed class IntToVisibilityConverter : IValueConverter
    {
        public Visibility TrueValue { get; set; }
        public Visibility FalseValue { get; set; }
        public int VisibleOnValue { get; set; }     //value to return true  

        public IntToVisibilityConverter()
        {
            this.TrueValue = Visibility.Visible;
            this.FalseValue = Visibility.Collapsed;
            this.VisibleOnValue = 0;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int intVal = 0;
            try
            {
                intVal = (int)value;
            }
            catch (InvalidCastException)
            {
                return null;
            }
            catch (NullReferenceException)
            {
                return null;
            }
            
            return ((intVal == VisibleOnValue) ? TrueValue : FalseValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only TrueValue maps back, to VisibleOnValue; any other visibility gives null.
            return (object.Equals(value, TrueValue)) ? VisibleOnValue : null;
        }
    }





    /// <summary>
    /// Maps a stored device speed to a slider position from 0 to 10 and back, through one of two
    /// static tables keyed by slider position.
    /// </summary>
    public class MouseSpeedConverter : IValueConverter
    {
        /// <summary>
        /// Used only when SpeedType is SCROLL. Values rise with the key, which Convert's
        /// first-match scan needs.
        /// </summary>
        public static Dictionary<int, int> ScrollLookup = new Dictionary<int, int>()
        {
            {0,1},
            {1,2},
            {2,5},
            {3,10},
            {4,15},
            {5,20},
            {6,40},
            {7,60},
            {8,80},
            {9,100},
            {10,127}
        };

        public static Dictionary<int, int> SliderLookup = new Dictionary<int, int>()
        {
            {0,1},
            {1,2},
            {2,3},
            {3,4},
            {4,5},
            {5,6},
            {6,7},
            {7,10},
            {8,20},
            {9,50},
            {10,127}
        };

        public enum SpeedIds
        {
            TRACKING,
            HORIZONTAL,
            VERTICAL,
            SCROLL,
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)            
        {
            if (value == null)
            {
                return null;
            }

            // Convert.ToInt32 accepts any IConvertible, so boxed bytes or doubles work; a double
            // is rounded to the nearest int.
            int valueToFind = System.Convert.ToInt32(value);

            // TRACKING, HORIZONTAL and VERTICAL all share SliderLookup; only SCROLL uses the
            // scroll table.
            var lookup = (SpeedType == SpeedIds.SCROLL) ? ScrollLookup : SliderLookup;

            // The scan assumes entries come in ascending key order as written, and returns the
            // first position whose speed is at least the value. Example: speed 8 in SliderLookup
            // gives 7.0, and 30 in ScrollLookup gives 6.0.
            foreach (var pair in lookup)
            {
                if (valueToFind <= pair.Value)
                {
                    return (double)pair.Key;
                }
            }

            return 10.0; //if this didnt work, then this real world value really isnt on this mouse - for some reason, they just play it safe and default the slider to max speed
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // The slider sends a double, which is rounded here to the nearest int, with halves
            // going to the even number, so 7.5 becomes 8.
            int valueToFind = System.Convert.ToInt32(value);
            int innerDefaultValue = 6;
            var lookup = (SpeedType == SpeedIds.SCROLL) ? ScrollLookup : SliderLookup;

            foreach (var pair in lookup)
            {
                // Only an exact position from 0 to 10 matches; for instance, position 7 writes 10
                // with SliderLookup or 60 with ScrollLookup.
                if (valueToFind == pair.Key)
                {
                    return pair.Value;
                }
            }
            // Positions outside 0 to 10 write 6 for either table.
            return innerDefaultValue;
        }

        /// <summary>
        /// Defaults to TRACKING, the first SpeedIds member, so SliderLookup is used unless markup
        /// sets SCROLL.
        /// </summary>
        public SpeedIds SpeedType { get; set; }
    }


    /// <summary>
    /// Binds an int to a group of radio buttons, each carrying its own number as the
    /// ConverterParameter.
    /// </summary>
    public class RadioBoolToIntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int input = (int)value;
            // The parameter is parsed on every call, so a null or non-numeric parameter throws.
            // Example: value 2 with parameter "2" checks the button.
            if (input == Int32.Parse(parameter.ToString()))
            {
                return true;
            }
            return false;
        }

        public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A checked button returns the parameter object unchanged, without parsing it to int; an
            // unchecked one leaves the source alone.
            return (bool)value ? parameter : Binding.DoNothing;
        }
    }


    public sealed class StringConcatenatorConverter : IValueConverter
    {
        public StringConcatenatorConverter() { }

        /// <summary>
        /// Joins value and parameter with one space. A null parameter still leaves the space, so
        /// value 5 with no parameter gives "5 ".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return string.Format("{0} {1}", value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }


    /// <summary>
    /// Concatenates all bound values in order; null entries add nothing.
    /// </summary>
    public sealed class StringConcatMultiConverter : IMultiValueConverter
    {
        public bool WithSpaces { get; set; }

        public StringConcatMultiConverter() { }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < values.Length; ++i)
            {
                sb.Append(values[i]);

                // The space follows every value, the last one too, so A and B give "A B " when
                // WithSpaces is set.
                if (WithSpaces)
                {
                    sb.Append(" ");
                }
            }
            return sb.ToString();

        }
    
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
