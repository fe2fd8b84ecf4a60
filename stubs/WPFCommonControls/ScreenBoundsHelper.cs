// Stand-in for the maker's WPFCommonControls.ScreenBoundsHelper (library not available): keeps a rectangle,
// in screen pixels, inside the virtual screen and above the minimum region size at the system DPI.
using System;
using System.Windows;
using TechSmith.Win32;

namespace WPFCommonControls
{
    public class ScreenBoundsHelper
    {
        /// <summary>The smallest region, in points, that a selection may be scaled down to.</summary>
        public const double MinimumSizePoints = 10;

        /// <summary>The virtual screen (all monitors) in pixels.</summary>
        protected virtual Rect VirtualScreenPixels =>
            new Rect(User32.GetSystemMetrics(SystemMetric.SM_XVIRTUALSCREEN), User32.GetSystemMetrics(SystemMetric.SM_YVIRTUALSCREEN),
                User32.GetSystemMetrics(SystemMetric.SM_CXVIRTUALSCREEN), User32.GetSystemMetrics(SystemMetric.SM_CYVIRTUALSCREEN));

        public Rect FitInsideVirtualScreenPixels(Rect rect)
        {
            var screen = VirtualScreenPixels;
            var width = Math.Min(rect.Width, screen.Width);
            var height = Math.Min(rect.Height, screen.Height);
            var left = Math.Min(Math.Max(rect.Left, screen.Left), screen.Right - width);
            var top = Math.Min(Math.Max(rect.Top, screen.Top), screen.Bottom - height);
            return new Rect(left, top, width, height);
        }

        public Size EnforceScaledSizeMinimumPixels(Size size)
        {
            return new Size(Math.Max(size.Width, ScaleUI.ConvertPointToPixelX(MinimumSizePoints)),
                Math.Max(size.Height, ScaleUI.ConvertPointToPixelY(MinimumSizePoints)));
        }
    }
}
