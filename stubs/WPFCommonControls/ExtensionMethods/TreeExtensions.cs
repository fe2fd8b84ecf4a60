// Stand-in for the maker's WPFCommonControls.ExtensionMethods tree helpers (library not available).
using System.Windows;
using System.Windows.Media;

namespace WPFCommonControls.ExtensionMethods
{
    public static class TreeExtensions
    {
        /// <summary>The nearest logical ancestor of type T (or null).</summary>
        public static T FindLogicalAncestor<T>(this DependencyObject start) where T : DependencyObject
        {
            for (var current = start == null ? null : LogicalTreeHelper.GetParent(start); current != null; current = LogicalTreeHelper.GetParent(current))
            {
                if (current is T found)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>The nearest visual ancestor of type T (or null).</summary>
        public static T FindVisualAncestor<T>(this DependencyObject start) where T : DependencyObject
        {
            for (var current = start is Visual ? VisualTreeHelper.GetParent(start) : null; current != null; current = VisualTreeHelper.GetParent(current))
            {
                if (current is T found)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
