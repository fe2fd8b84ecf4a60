// Stand-in for the maker's TechSmith.Win32 ScaleUI and MouseUtils (not available): conversions between
// WPF points (1/96 inch) and screen pixels at the system DPI, and the cursor position in pixels.
// The system DPI is read through user32/gdi32; where those do not exist (not Windows) it is 96.
using System;
using System.Windows;
using System.Windows.Media;

namespace TechSmith.Win32
{
    public static class ScaleUI
    {
        private const double PointsPerInch = 96.0;
        private static Size? _dpi;

        private static Size Dpi => _dpi ?? (_dpi = ReadSystemDpi()).Value;

        private static double ScaleX => Dpi.Width / PointsPerInch;

        private static double ScaleY => Dpi.Height / PointsPerInch;

        public static Transform PointToPixelTransform => new ScaleTransform(ScaleX, ScaleY);

        public static Transform PixelToPointTransform => new ScaleTransform(1 / ScaleX, 1 / ScaleY);

        public static double ConvertPointToPixelX(double points) => points * ScaleX;

        public static double ConvertPointToPixelY(double points) => points * ScaleY;

        public static double ConvertPixelToPointX(double pixels) => pixels / ScaleX;

        public static double ConvertPixelToPointY(double pixels) => pixels / ScaleY;

        public static void ConvertPointsToPixels(ref Rect rect)
        {
            rect = new Rect(ConvertPointToPixelX(rect.X), ConvertPointToPixelY(rect.Y),
                ConvertPointToPixelX(rect.Width), ConvertPointToPixelY(rect.Height));
        }

        public static void ConvertPixelsToPoints(ref Rect rect)
        {
            rect = new Rect(ConvertPixelToPointX(rect.X), ConvertPixelToPointY(rect.Y),
                ConvertPixelToPointX(rect.Width), ConvertPixelToPointY(rect.Height));
        }

        public static void ConvertPointsToPixels(ref Point point)
        {
            point = new Point(ConvertPointToPixelX(point.X), ConvertPointToPixelY(point.Y));
        }

        public static void ConvertPixelsToPoints(ref Point point)
        {
            point = new Point(ConvertPixelToPointX(point.X), ConvertPixelToPointY(point.Y));
        }

        private static Size ReadSystemDpi()
        {
            try
            {
                var desktop = User32.GetDesktopWindow();
                var hdc = User32.GetDC(desktop);
                try
                {
                    return new Size(GDI32.GetDeviceCaps(hdc, GDI32.DeviceCap.LOGPIXELSX), GDI32.GetDeviceCaps(hdc, GDI32.DeviceCap.LOGPIXELSY));
                }
                finally
                {
                    User32.ReleaseDC(desktop, hdc);
                }
            }
            catch (DllNotFoundException)
            {
                return new Size(PointsPerInch, PointsPerInch);
            }
            catch (EntryPointNotFoundException)
            {
                return new Size(PointsPerInch, PointsPerInch);
            }
        }
    }

    public static class MouseUtils
    {
        /// <summary>The cursor position in screen pixels.</summary>
        public static Point GetMousePosition()
        {
            User32.GetCursorPos(out var point);
            return new Point(point.X, point.Y);
        }
    }
}
