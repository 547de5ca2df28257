/*
 * Settings for one tilt gesture: an operating mode and a gain, with actions stored as Pos, Neg and
 * Bidir.
 */
namespace g4gui.Config
{
    public class TiltGesture
    {
        public int OpMode { get; set; }
        public int Gain { get; set; }
        public OutputActionElement Pos { get; set; }
        public OutputActionElement Neg { get; set; }
        public OutputActionElement Bidir { get; set; }

        public TiltGesture()
        {

        }
    }
}
