// Stand-in for the maker's WPFCommonControls.ExtensionMethods (not available): visual-tree searches, mouse position
// relative to an element, hit tests and clamping, as the editor's tray and combine-videos dialog call them.
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace WPFCommonControls.ExtensionMethods
{
    public static class VisualExtensions
    {
        /// <summary>The mouse position relative to <paramref name="element"/>.</summary>
        public static Point GetRelativeMousePosition(this UIElement element) => Mouse.GetPosition(element);

        /// <summary>True when <paramref name="point"/> (relative to <paramref name="relativeTo"/>) lies within <paramref name="target"/>.</summary>
        public static bool IsMouseClickWithin(this Visual relativeTo, Point point, Visual target)
        {
            if (relativeTo == null || target == null)
            {
                return false;
            }

            var hit = VisualTreeHelper.HitTest(relativeTo, point)?.VisualHit;
            while (hit != null)
            {
                if (ReferenceEquals(hit, target))
                {
                    return true;
                }

                hit = VisualTreeHelper.GetParent(hit);
            }

            return false;
        }
    }

    public static class NumericExtensions
    {
        public static int Clamp(this int value, int min, int max) => Math.Max(min, Math.Min(max, value));

        public static double Clamp(this double value, double min, double max) => Math.Max(min, Math.Min(max, value));
    }
}
