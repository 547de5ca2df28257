/*
 * Defines the action flags that choose which command type the factory builds.
 */
using System;

namespace MacroInterface
{
    [Flags]
    public enum ActionFlags
    {
        None = 0,
        Minimize = 1,
    }

    public class MacroFlags
    {
        public MacroFlags()
        {
            
        }
    }
}
