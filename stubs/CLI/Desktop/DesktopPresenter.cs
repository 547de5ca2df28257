// Stands in for the driver bridge's desktop presenter, which draws the spotlight, laser, pen and
// magnifier over the screen: a renderer, which is not rebuilt here. It records what it is given.
using System.Collections.Generic;

namespace CLI.Desktop
{
    public class DesktopPresenter
    {
        /// <summary>
        /// The last value given for each setting, such as "Tool" or "SpotlightArea".
        /// </summary>
        public Dictionary<string, object> Settings { get; } = new Dictionary<string, object>();

        /// <summary>
        /// The one-off commands given, such as "ClearAll", in order.
        /// </summary>
        public List<string> Commands { get; } = new List<string>();

        public void Set(string setting, object value)
        {
            Settings[setting] = value;
        }

        public void Run(string command)
        {
            Commands.Add(command);
        }
    }
}
