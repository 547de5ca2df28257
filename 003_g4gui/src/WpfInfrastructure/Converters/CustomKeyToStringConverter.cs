/*
 * Turns an OutputAction's custom key and modifier codes into display text for a hotkey. The key
 * code indexes WindowsKeyLookup to get a WPF Key, and the modifier code goes through
 * Hotkey.GetModifiers. The pair is then rendered by Hotkey's ToString. ConvertBack only casts, so
 * it passes an OutputAction through and throws InvalidCastException for a string or any other
 * type.
 */
using g4gui.Models;
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

namespace g4gui.WpfInfrastructure.Converters
{
    /// <summary>
    /// Declares the source and target types for tooling; the converter itself does not check them.
    /// </summary>
    [ValueConversion(typeof(OutputAction), typeof(string))]
    public class CustomKeyToStringConverter : IValueConverter
    {
        /// <summary>
        /// Position in this array is the key code held in CustomKey, and each entry is a WPF Key
        /// number. The zero entries become Key.None. Some positions repeat a Key, such as OemTilde
        /// and OemPlus, so the mapping cannot be inverted uniquely.
        /// </summary>
        private int[] WindowsKeyLookup = new int[]
       {
            0, //reserved
            0, //reserved
            0, //reserved
            0, //reserved
            (int)Key.A,
            (int)Key.B,
            (int)Key.C,
            (int)Key.D,
            (int)Key.E,
            (int)Key.F,
            (int)Key.G,
            (int)Key.H,
            (int)Key.I,
            (int)Key.J,
            (int)Key.K,
            (int)Key.L,
            (int)Key.M,
            (int)Key.N,
            (int)Key.O,
            (int)Key.P,
            (int)Key.Q,
            (int)Key.R,
            (int)Key.S,
            (int)Key.T,
            (int)Key.U,
            (int)Key.V,
            (int)Key.W,
            (int)Key.X,
            (int)Key.Y,
            (int)Key.Z,
            (int)Key.D1,
            (int)Key.D2,
            (int)Key.D3,
            (int)Key.D4,
            (int)Key.D5,
            (int)Key.D6,
            (int)Key.D7,
            (int)Key.D8,
            (int)Key.D9,
            (int)Key.D0,
            (int)Key.Return,
            (int)Key.Escape,
            (int)Key.Back,
            (int)Key.Tab,
            (int)Key.Space,
            (int)Key.OemMinus,
            (int)Key.OemPlus,
            (int)Key.OemOpenBrackets,
            (int)Key.OemCloseBrackets,
            (int)Key.OemPipe,
            (int)Key.OemTilde, //Key.NonUsHash
            (int)Key.OemSemicolon,
            (int)Key.OemQuotes,
            (int)Key.OemTilde,
            (int)Key.OemComma,
            (int)Key.OemPeriod,
            (int)Key.OemQuestion,
            (int)Key.CapsLock,

            (int)Key.F1,
            (int)Key.F2,
            (int)Key.F3,
            (int)Key.F4,
            (int)Key.F5,
            (int)Key.F6,
            (int)Key.F7,
            (int)Key.F8,
            (int)Key.F9,
            (int)Key.F10,
            (int)Key.F11,
            (int)Key.F12,

            (int)Key.PrintScreen,
            (int)Key.Scroll,
            (int)Key.Pause,
            (int)Key.Insert,
            (int)Key.Home,
            (int)Key.PageUp,
            (int)Key.Delete,
            (int)Key.End,
            (int)Key.PageDown,
            (int)Key.Right,
            (int)Key.Left,
            (int)Key.Down,
            (int)Key.Up,

            (int)Key.NumLock, //Key.Numlock
            (int)Key.Divide, //Key.KpDivide
            (int)Key.Multiply, //Key.kpMultiply
            (int)Key.Subtract, //Key.KpMinus
            (int)Key.Add, //Key.KpPlus
            (int)Key.Separator, //Key.KpEnter
            (int)Key.NumPad1,
            (int)Key.NumPad2,
            (int)Key.NumPad3,
            (int)Key.NumPad4,
            (int)Key.NumPad5,
            (int)Key.NumPad6,
            (int)Key.NumPad7,
            (int)Key.NumPad8,
            (int)Key.NumPad9,
            (int)Key.NumPad0,
            (int)Key.Decimal, //Key.KpPeriod

            (int)Key.OemBackslash,
            (int)Key.Apps, //Key.Applications
            0, //Key.Power
            (int)Key.OemPlus, //Key.KP_EQUALS
            (int)Key.F13,
            (int)Key.F14,
            (int)Key.F15,
            (int)Key.F16,
            (int)Key.F17,
            (int)Key.F18,
            (int)Key.F19,
            (int)Key.F20,
            (int)Key.F21,
            (int)Key.F22,
            (int)Key.F23,
            (int)Key.F24,

            (int)Key.Execute,
            (int)Key.Help,
            (int)Key.LeftAlt,
            (int)Key.Select,
            (int)Key.BrowserStop,
            0,
            0,
            0,
            0,
            0,
            0,
            (int)Key.VolumeMute,
            (int)Key.VolumeUp,
            (int)Key.VolumeDown,
       };

        /// <summary>
        /// A new Hotkey is built on every call; nothing is cached.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // Null gives the integer 0 rather than a string.
            if (value == null)
            {
                return 0;
            }

            // Look up prismKey -> WPFKey and create a new hotkey on the fly for binding in the UI
            ModifierKeys keyMods = ModifierKeys.None;
            // Throws InvalidCastException for anything but an OutputAction.
            OutputAction eventAction = (OutputAction)value;
            keyMods = Hotkey.GetModifiers(eventAction.CustomMod);
            // A CustomKey past the end of the table throws IndexOutOfRangeException. Example:
            // CustomKey 4 selects Key.A, and 0 to 3 select Key.None.
            Hotkey conversionKey = new Hotkey((Key)WindowsKeyLookup[eventAction.CustomKey], keyMods);
            return conversionKey.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // No reverse parsing happens: the value must already be an OutputAction.
            return (OutputAction)value;
        }
    }
}
