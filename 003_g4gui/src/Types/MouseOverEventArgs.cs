/*
 * Event data holding one settable boolean, IsMouseOver.
 */
using System;

namespace g4gui.Types
{
    class MouseOverEventArgs : EventArgs
    {
        public bool IsMouseOver { get; set; }
    }
}
