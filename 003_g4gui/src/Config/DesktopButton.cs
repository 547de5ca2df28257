/*
 * Pairs a button index with two actions, one stored as Default and one as Tilt.
 */
namespace g4gui.Config
{
    public class DesktopButton
    {
        public int Index { get; set; }
        public OutputActionElement Default { get; set; }
        public OutputActionElement Tilt { get; set; }

        public DesktopButton()
        {

        }
    }
}
