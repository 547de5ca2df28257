/*
 * Holds a key with WPF modifiers and converts the modifiers to and from the device's HID flag
 * byte. It also keeps a table from HID usage numbers to WPF keys. GetModifiers folds right-hand
 * flags onto left-hand ones before mapping, while GetModFlags writes only left-hand flags. A round
 * trip therefore keeps which modifiers are held but loses which side they were on.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Input;

namespace g4gui.Models
{
    /// <summary>
    /// A key with its modifiers, shown as "Ctrl + Alt + A". The device keeps modifiers as HID
    /// modifier flags: 1 Ctrl, 2 Shift, 4 Alt, 8 Windows (the right-hand keys' flags are these
    /// shifted by four).
    /// </summary>
    public class Hotkey
    {
        public Key Key { get; set; }
        public ModifierKeys Modifiers { get; set; }

        public Hotkey(Key key, ModifierKeys modifiers)
        {
            Key = key;
            Modifiers = modifiers;
        }

        /// <summary>
        /// Only bits 0 to 7 of modFlags affect the result: the low nibble directly, and the high
        /// nibble after folding.
        /// </summary>
        public static ModifierKeys GetModifiers(int modFlags)
        {
            // Example: 0x41 (left Ctrl plus right Alt) OR 0x04 gives 0x45, masked to 5, which
            // yields Control and Alt.
            int flags = (modFlags | (modFlags >> 4)) & 0xF;
            ModifierKeys modifiers = ModifierKeys.None;
            if ((flags & 1) != 0) modifiers |= ModifierKeys.Control;
            if ((flags & 2) != 0) modifiers |= ModifierKeys.Shift;
            if ((flags & 4) != 0) modifiers |= ModifierKeys.Alt;
            if ((flags & 8) != 0) modifiers |= ModifierKeys.Windows;
            return modifiers;
        }

        /// <summary>
        /// The result is always in 0 to 15; ModifierKeys.None gives 0.
        /// </summary>
        public int GetModFlags()
        {
            int flags = 0;
            if (Modifiers.HasFlag(ModifierKeys.Control)) flags |= 1;
            if (Modifiers.HasFlag(ModifierKeys.Shift)) flags |= 2;
            if (Modifiers.HasFlag(ModifierKeys.Alt)) flags |= 4;
            if (Modifiers.HasFlag(ModifierKeys.Windows)) flags |= 8;
            return flags;
        }

        /// <summary>
        /// Modifiers always appear in the order Ctrl, Shift, Alt, Win, whatever order they were
        /// pressed in, followed by the key's enum name. Example: Key.A with Shift and Control gives
        /// "Ctrl + Shift + A".
        /// </summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            if (Modifiers.HasFlag(ModifierKeys.Control)) text.Append("Ctrl + ");
            if (Modifiers.HasFlag(ModifierKeys.Shift)) text.Append("Shift + ");
            if (Modifiers.HasFlag(ModifierKeys.Alt)) text.Append("Alt + ");
            if (Modifiers.HasFlag(ModifierKeys.Windows)) text.Append("Win + ");
            text.Append(Key);
            return text.ToString();
        }
    }

    /// <summary>
    /// Usages missing from the table, such as 0 to 3, 50, 102, 103 and 121 to 126, have no key, so
    /// indexing them throws KeyNotFoundException.
    /// </summary>
    public static class HidKeyCollection
    {
        /// <summary>
        /// HID usage to WPF key, numbered as CustomKeyToStringConverter's table. Each key stands
        /// once, so the table can be inverted: the table's second OemTilde (50, the non-US hash)
        /// and second OemPlus (103) are left out.
        /// </summary>
        public static readonly Dictionary<int, Key> HidToKey = new Dictionary<int, Key>()
        {
            { 4, Key.A }, { 5, Key.B }, { 6, Key.C }, { 7, Key.D }, { 8, Key.E },
            { 9, Key.F }, { 10, Key.G }, { 11, Key.H }, { 12, Key.I }, { 13, Key.J },
            { 14, Key.K }, { 15, Key.L }, { 16, Key.M }, { 17, Key.N }, { 18, Key.O },
            { 19, Key.P }, { 20, Key.Q }, { 21, Key.R }, { 22, Key.S }, { 23, Key.T },
            { 24, Key.U }, { 25, Key.V }, { 26, Key.W }, { 27, Key.X }, { 28, Key.Y },
            { 29, Key.Z }, { 30, Key.D1 }, { 31, Key.D2 }, { 32, Key.D3 }, { 33, Key.D4 },
            { 34, Key.D5 }, { 35, Key.D6 }, { 36, Key.D7 }, { 37, Key.D8 }, { 38, Key.D9 },
            { 39, Key.D0 }, { 40, Key.Return }, { 41, Key.Escape }, { 42, Key.Back }, { 43, Key.Tab },
            { 44, Key.Space }, { 45, Key.OemMinus }, { 46, Key.OemPlus }, { 47, Key.OemOpenBrackets }, { 48, Key.OemCloseBrackets },
            { 49, Key.OemPipe }, { 51, Key.OemSemicolon }, { 52, Key.OemQuotes }, { 53, Key.OemTilde }, { 54, Key.OemComma },
            { 55, Key.OemPeriod }, { 56, Key.OemQuestion }, { 57, Key.CapsLock }, { 58, Key.F1 }, { 59, Key.F2 },
            { 60, Key.F3 }, { 61, Key.F4 }, { 62, Key.F5 }, { 63, Key.F6 }, { 64, Key.F7 },
            { 65, Key.F8 }, { 66, Key.F9 }, { 67, Key.F10 }, { 68, Key.F11 }, { 69, Key.F12 },
            { 70, Key.PrintScreen }, { 71, Key.Scroll }, { 72, Key.Pause }, { 73, Key.Insert }, { 74, Key.Home },
            { 75, Key.PageUp }, { 76, Key.Delete }, { 77, Key.End }, { 78, Key.PageDown }, { 79, Key.Right },
            { 80, Key.Left }, { 81, Key.Down }, { 82, Key.Up }, { 83, Key.NumLock }, { 84, Key.Divide },
            { 85, Key.Multiply }, { 86, Key.Subtract }, { 87, Key.Add }, { 88, Key.Separator }, { 89, Key.NumPad1 },
            { 90, Key.NumPad2 }, { 91, Key.NumPad3 }, { 92, Key.NumPad4 }, { 93, Key.NumPad5 }, { 94, Key.NumPad6 },
            { 95, Key.NumPad7 }, { 96, Key.NumPad8 }, { 97, Key.NumPad9 }, { 98, Key.NumPad0 }, { 99, Key.Decimal },
            { 100, Key.OemBackslash }, { 101, Key.Apps }, { 104, Key.F13 }, { 105, Key.F14 }, { 106, Key.F15 },
            { 107, Key.F16 }, { 108, Key.F17 }, { 109, Key.F18 }, { 110, Key.F19 }, { 111, Key.F20 },
            { 112, Key.F21 }, { 113, Key.F22 }, { 114, Key.F23 }, { 115, Key.F24 }, { 116, Key.Execute },
            { 117, Key.Help }, { 118, Key.LeftAlt }, { 119, Key.Select }, { 120, Key.BrowserStop }, { 127, Key.VolumeMute },
            { 128, Key.VolumeUp }, { 129, Key.VolumeDown },
        };
    }
}
