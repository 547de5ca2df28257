/*
 * Holds the presenter settings: a mirror mode and the source window's position and size. A new
 * SourceDimensions takes its default values from the primary screen's bounds and divides them by
 * the DPI ratio.
 */
using System.Windows.Forms;
using g4gui.SystemHelper;
using static g4gui.SystemHelper.DpiHelper;

namespace g4gui.Config
{
    public class Presenter
    {
        public class SourceDimensions
        {
            public SourceDimensions()
            {
                var dpi = GetDpiFromPoint(0, 0);
                // Ratio to the 96 DPI baseline; at 144 DPI it is 1.5.
                var dpiRatio = (float)(dpi / 96.0);
                var screenConfig = Screen.PrimaryScreen;
                var left = screenConfig.Bounds.Width / 192;
                var top = screenConfig.Bounds.Height / 17;
                // divide this as X and Y are drawn in XML coords and not pixels
                X = (int)(left / dpiRatio);
                Y = (int)(top / dpiRatio);
                // Example at 1920x1080 and 144 DPI: X is 10/1.5 = 6, Y is 63/1.5 = 42, Width is
                // 1248/1.5 = 832 and Height is 702/1.5 = 468, with each cast to int dropping the
                // fraction.
                Width = (int)((screenConfig.Bounds.Width * 65 / 100) / dpiRatio);
                Height = (int)((screenConfig.Bounds.Height * 65 / 100) / dpiRatio);
            }
            public int X { get; set; }
            public int Y { get; set; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public Presenter()
        {
            PresenterMirrorMode = 2;
            SourceWindow = new SourceDimensions();
        }

        public int PresenterMirrorMode { get; set; }
        public SourceDimensions SourceWindow { get; set; }
    }
}
