// Stand-in for the maker's TechSmith.Win32 DPI (not available): the DPI of a window, and conversions between
// WPF points (1/96 inch) and that window's pixels. The window's DPI is read through user32 (GetDpiForWindow);
// where that does not exist (not Windows, older Windows) the system DPI of ScaleUI is used.
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace TechSmith.Win32
{
    public sealed class DPI
    {
        private const double PointsPerInch = 96.0;

        public double ScaleX { get; private set; } = ScaleUI.ConvertPointToPixelX(1.0);

        public double ScaleY { get; private set; } = ScaleUI.ConvertPointToPixelY(1.0);

        /// <summary>Takes the DPI of the monitor the window <paramref name="hwnd"/> is on.</summary>
        public void UpdateWithWindowDpi(IntPtr hwnd)
        {
            try
            {
                var dpi = hwnd == IntPtr.Zero ? 0u : GetDpiForWindow(hwnd);
                if (dpi > 0)
                {
                    ScaleX = ScaleY = dpi / PointsPerInch;
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
        }

        public Size ToPixels(Size points) => new Size(points.Width * ScaleX, points.Height * ScaleY);

        public double FromPixelX(double pixels) => pixels / ScaleX;

        public double FromPixelY(double pixels) => pixels / ScaleY;

        [DllImport("user32.dll")]
        private static extern uint GetDpiForWindow(IntPtr hwnd);
    }
}
