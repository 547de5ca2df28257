using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using g4gui.Models;

namespace g4gui.Views
{
    /// <summary>
    /// Interaction logic for HotkeyWindow.xaml
    /// </summary>
    public partial class HotkeyWindow : Window
    {
        /// <summary>
        /// Holds the value last set through OutputKey, so Cancel can put it back on the control.
        /// </summary>
        private Hotkey TempHotkey;
        public Hotkey OutputKey
        {
            get
            {
                // Reads the editor directly, so it returns whatever the control holds at the
                // moment it is read, not only after OK.
                return HotKeyControl.Hotkey;
            }
            set
            {
                TempHotkey = value;
                HotKeyControl.Hotkey = value;
            }
        }

        public HotkeyWindow()
        {
            InitializeComponent();

            TempHotkey = new Hotkey(Key.None, ModifierKeys.None);

            OutputKey = new Hotkey(Key.A, ModifierKeys.Alt);
            TempHotkey = OutputKey;
            HotKeyControl.Hotkey = TempHotkey;
            this.Owner = Application.Current.MainWindow;
        }



        /// <summary>
        /// Shows this window modally and blocks until it closes. The result is the same object as
        /// initial, with key and modifiers overwritten, or null when the chosen key has no HID
        /// code.
        /// </summary>
        public OutputAction GetOutputAction(OutputAction initial)
        {
            //Temp Hotkey to store new actual upon OK button | if closed with X then use initial
            Hotkey temphk = new Hotkey(Key.None, ModifierKeys.None);

            //Look up the HID to Keycode and assing to control.
            Key convertActual;
            // An unknown HID code leaves convertActual at its default, Key.None.
            HidKeyCollection.HidToKey.TryGetValue(initial.CustomKey, out convertActual);
   
            //Assign temp hotkey for the control
            temphk.Key = convertActual;
            
            temphk.Modifiers = Hotkey.GetModifiers(initial.CustomMod);
            OutputKey = temphk;
            if (ShowDialog() != true)
                OutputKey = TempHotkey;
           

            // Dictionary of type.cs <Key, Int> for convering keys to HID Keys
            OutputAction outputAction = null;
            int HidKey;
            // Reverse of HidToKey. ToDictionary throws if two HID codes map to the same Key.
            Dictionary<Key, int> KeyToHid = HidKeyCollection.HidToKey.ToDictionary(x => x.Value, x => x.Key);


            // Key.None or any key missing from the table gives a null result, and initial is left
            // untouched.
            if(KeyToHid.TryGetValue(OutputKey.Key, out HidKey))
            {
                outputAction = initial;
                outputAction.CustomKey = HidKey;
                outputAction.CustomMod = OutputKey.GetModFlags();
            }

            return outputAction;

        }

        private void Button_CancelClick(object sender, RoutedEventArgs e)
        {
            // Restores the value passed in before ShowDialog, so GetOutputAction reads back the
            // original key.
            OutputKey = TempHotkey;
            Close();
        }

        private void Button_OkClick(object sender, RoutedEventArgs e)
        {
            OutputKey = HotKeyControl.Hotkey;
            DialogResult = true;
        }
    }
}
