/*
 * Finds the monitor nearest a screen point through Win32 and returns that monitor's effective DPI,
 * falling back to 96.
 */
using System;
using System.Runtime.InteropServices;

namespace g4gui.SystemHelper
{
    public static class DpiHelper
    {
        private const uint MONITOR_DEFAULTTONEAREST = 2;
        private const int MDT_EFFECTIVE_DPI = 0;
        private const uint DefaultDpi = 96;

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromPoint(POINT pt, uint dwFlags);

        [DllImport("shcore.dll")]
        private static extern int GetDpiForMonitor(IntPtr hmonitor, int dpiType, out uint dpiX, out uint dpiY);

        /// <summary>
        /// The effective DPI of the monitor at (or nearest to) the point; 96 when it can't be read.
        /// </summary>
        public static uint GetDpiFromPoint(int x, int y)
        {
            uint dpiX, dpiY;
            // MONITOR_DEFAULTTONEAREST maps a point that lies off every screen to the closest
            // monitor instead of to none.
            IntPtr monitor = MonitorFromPoint(new POINT { X = x, Y = y }, MONITOR_DEFAULTTONEAREST);
            // GetDpiForMonitor returns an HRESULT, so any nonzero value counts as failure and the
            // result falls back to 96.
            if (GetDpiForMonitor(monitor, MDT_EFFECTIVE_DPI, out dpiX, out dpiY) != 0)
                return DefaultDpi;

            return dpiX;
        }
    }
}
