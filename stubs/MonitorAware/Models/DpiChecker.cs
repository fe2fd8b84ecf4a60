// Stand-in for the maker's MonitorAware.Models.DpiChecker (library not available): the DPI of the monitor
// under a rectangle or a visual, and the system DPI. Where user32/shcore/gdi32 are missing (not Windows) it is 96.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using TechSmith.Win32;

namespace MonitorAware.Models
{
    /// <summary>Dots per inch along each axis.</summary>
    public struct Dpi
    {
        public Dpi(uint x, uint y)
        {
            X = x;
            Y = y;
        }

        public uint X { get; }

        public uint Y { get; }
    }

    public static class DpiChecker
    {
        private const uint DefaultDpi = 96;
        private const uint MONITOR_DEFAULTTONEAREST = 2;
        private const int MDT_EFFECTIVE_DPI = 0;

        /// <summary>The DPI of the monitor that holds most of a rectangle given in screen pixels.</summary>
        public static Dpi GetDpiFromRect(Rect rectPixels)
        {
            try
            {
                var rect = new RECT
                {
                    Left = (int)rectPixels.Left, Top = (int)rectPixels.Top,
                    Right = (int)rectPixels.Right, Bottom = (int)rectPixels.Bottom
                };
                var monitor = MonitorFromRect(ref rect, MONITOR_DEFAULTTONEAREST);
                if (GetDpiForMonitor(monitor, MDT_EFFECTIVE_DPI, out var x, out var y) == 0)
                    return new Dpi(x, y);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            return GetSystemDpi();
        }

        /// <summary>The DPI that WPF renders a visual at (the DPI of its monitor).</summary>
        public static Dpi GetDpiFromVisual(Visual visual)
        {
            var scale = VisualTreeHelper.GetDpi(visual);
            return new Dpi((uint)Math.Round(scale.PixelsPerInchX), (uint)Math.Round(scale.PixelsPerInchY));
        }

        /// <summary>The DPI of the primary monitor when the session started.</summary>
        public static Dpi GetSystemDpi()
        {
            try
            {
                var hdc = User32.GetDC(IntPtr.Zero);
                try
                {
                    return new Dpi((uint)GDI32.GetDeviceCaps(hdc, GDI32.DeviceCap.LOGPIXELSX), (uint)GDI32.GetDeviceCaps(hdc, GDI32.DeviceCap.LOGPIXELSY));
                }
                finally
                {
                    User32.ReleaseDC(IntPtr.Zero, hdc);
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            return new Dpi(DefaultDpi, DefaultDpi);
        }

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromRect(ref RECT rect, uint flags);

        [DllImport("shcore.dll")]
        private static extern int GetDpiForMonitor(IntPtr monitor, int dpiType, out uint dpiX, out uint dpiY);
    }
}
