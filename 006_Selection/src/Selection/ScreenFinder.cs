/*
 * Reads the virtual screen size and each monitor's bounds from Windows Forms and turns its integer
 * rectangles into WPF Rects; callers pass and get screen pixels, not window units.
 */
using System.Windows;
using System.Windows.Forms;

using Point = System.Windows.Point;

namespace Selection
{
    /// <summary>The size of the virtual screen and the bounds of each monitor, in screen pixels.</summary>
    public interface IScreenFinder
    {
        double VirtualScreenWidth { get; }

        double VirtualScreenHeight { get; }

        Rect GetScreenRectFromPoint(Point point);
    }

    public class ScreenFinder : IScreenFinder
    {
        public double VirtualScreenWidth => SystemInformation.VirtualScreen.Width;

        public double VirtualScreenHeight => SystemInformation.VirtualScreen.Height;

        public Rect GetScreenRectFromPoint(Point point)
        {
            // The WPF point is truncated toward zero, e.g. (1919.7, 5.2) becomes (1919, 5).
            var bounds = Screen.FromPoint(new System.Drawing.Point((int)point.X, (int)point.Y)).Bounds;
            return new Rect(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        }
    }
}
