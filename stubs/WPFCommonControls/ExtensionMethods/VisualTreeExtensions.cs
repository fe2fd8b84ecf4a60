// Stand-in for the maker's WPFCommonControls.ExtensionMethods visual-tree helpers (library not available).
using System.Windows;
using System.Windows.Media;

namespace WPFCommonControls.ExtensionMethods
{
    public static class VisualTreeExtensions
    {
        /// <summary>The nearest ancestor of type T in the visual tree (the logical parent where there is no visual one); null if none.</summary>
        public static T FindVisualAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var current = Parent(element); current != null; current = Parent(current))
            {
                if (current is T found)
                {
                    return found;
                }
            }

            return null;
        }

        private static DependencyObject Parent(DependencyObject element) =>
            element is Visual || element is System.Windows.Media.Media3D.Visual3D
                ? VisualTreeHelper.GetParent(element) ?? LogicalTreeHelper.GetParent(element)
                : LogicalTreeHelper.GetParent(element);
    }
}
