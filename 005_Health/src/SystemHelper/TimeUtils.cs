/*
 * Provides the local clock and parsing of timestamps in one fixed layout.
 */
using System;
using System.Globalization;

namespace Health.SystemHelper
{
    public class TimeUtils
    {
        /// <summary>
        /// Parse accepts only strings in exactly this layout, read with the invariant culture.
        /// </summary>
        public const string TimeFormat = "yyyy-MM-dd HH:mm:ss";
        public static DateTime Now()
        {
            return DateTime.Now;
        }

        public static DateTime Parse(string s)
        {
            return DateTime.ParseExact(s, TimeFormat, CultureInfo.InvariantCulture);
        }
    }
}
