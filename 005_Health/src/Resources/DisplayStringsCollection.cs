/*
 * Holds the static tip lists that break balloons pick their messages from. Every entry is read
 * from the BreakStrings resources.
 */
using Health.Properties;
using System.Collections.Generic;

namespace Health.Resources
{
    public static class DisplayStringsCollection
    {
        public static List<string> Microbreak_Tips = new List<string> {
            BreakStrings.MicroBreak0,
            BreakStrings.MicroBreak1
        };

        /// <summary>
        /// The rest-break list repeats both micro-break tips, so a rest break can show those tips
        /// as well.
        /// </summary>
        public static List<string> Restbreak_Tips = new List<string>{
            BreakStrings.MicroBreak0,
            BreakStrings.MicroBreak1,
            BreakStrings.RestBreak0,
            BreakStrings.RestBreak1,
            BreakStrings.RestBreak2,
            BreakStrings.RestBreak3
        };

        public static List<string> Limit_Tips = new List<string>
        {
            BreakStrings.DailyLimit0
        };
    }
}
