using g4gui.Models;
using System.Windows.Controls;
using System.Windows.Input;

namespace g4gui.Controls
{
    /// <summary>
    /// A box that takes the key and modifiers pressed while it has focus as its Hotkey, and shows
    /// it as text.
    /// </summary>
    public class HotkeyEditor : TextBox
    {
        private Hotkey _Hotkey;
        public Hotkey Hotkey
        {
            get { return _Hotkey; }
            set
            {
                _Hotkey = value;
                Text = value?.ToString() ?? string.Empty;
            }
        }

        public HotkeyEditor()
        {
            IsReadOnly = true;
            IsReadOnlyCaretVisible = false;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            e.Handled = true;
            // With Alt held, the key comes as Key.System.
            Key key = e.Key == Key.System ? e.SystemKey : e.Key;
            switch (key)
            {
                case Key.LeftCtrl:
                case Key.RightCtrl:
                case Key.LeftAlt:
                case Key.RightAlt:
                case Key.LeftShift:
                case Key.RightShift:
                case Key.LWin:
                case Key.RWin:
                    // A modifier alone is no hotkey yet.
                    return;
            }
            Hotkey = new Hotkey(key, Keyboard.Modifiers);
        }
    }
}
