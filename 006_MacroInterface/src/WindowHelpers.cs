/*
 * Hides the application's currently active window, if there is one.
 */
using System.Windows;
using System.Linq;
namespace MacroInterface
{
    public class WindowHelpers
    {
        public Window m_window { get; set; }

        public WindowHelpers(Window window)
        {
            m_window = window;
        }

        public static void Minimize()
        {
            // SingleOrDefault throws if several windows report active, and ?. skips the call when
            // none does.
            Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive)?.Hide();
        }
    }
}
