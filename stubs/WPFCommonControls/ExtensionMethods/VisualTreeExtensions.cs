// Stand-in for the maker's WPFCommonControls.ExtensionMethods tree and geometry helpers (library not available):
// ancestors in the visual and logical trees, a child in the visual tree, bounds relative to another visual.
using System.Windows;
using System.Windows.Media;
using WPFCommonControls.Views;

namespace WPFCommonControls.ExtensionMethods
{
    public static class VisualTreeExtensions
    {
        public static T FindVisualAncestor<T>(this DependencyObject element) where T : DependencyObject =>
            VisualTree.Instance.FindVisualAncestor<T>(element);

        public static T FindChildInVisualTree<T>(this DependencyObject element) where T : DependencyObject =>
            VisualTree.Instance.FindChildInVisualTree<T>(element);

        /// <summary>The nearest ancestor of type T in the logical tree (the element itself excluded).</summary>
        public static T FindLogicalAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            var current = element == null ? null : LogicalTreeHelper.GetParent(element);
            while (current != null && !(current is T))
            {
                current = LogicalTreeHelper.GetParent(current);
            }

            return current as T;
        }

        /// <summary>The element's rectangle in <paramref name="relativeTo"/>'s coordinates.</summary>
        public static Rect GetBounds(this FrameworkElement element, Visual relativeTo)
        {
            if (element == null || relativeTo == null)
            {
                return Rect.Empty;
            }

            var transform = element.TransformToVisual(relativeTo);
            return transform.TransformBounds(new Rect(0, 0, element.ActualWidth, element.ActualHeight));
        }
    }
}
