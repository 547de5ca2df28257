/*
 * Holds one key code together with the modifier names pressed with it.
 */
using System;

namespace g4gui.Config
{
    public class CustomKey
    {
        public String[] Modifiers { get; set; }
        public Int32 Key { get; set; }

        public CustomKey()
        {
        }
    }
}
