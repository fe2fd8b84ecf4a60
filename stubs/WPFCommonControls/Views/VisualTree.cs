// Stand-in for the maker's WPFCommonControls.Views.VisualTree (library not available): walks the visual tree.
using System;
using System.Windows;
using System.Windows.Media;

namespace WPFCommonControls.Views
{
    public sealed class VisualTree
    {
        public static VisualTree Instance { get; } = new VisualTree();

        /// <summary>The nearest ancestor of <paramref name="start"/> of type <typeparamref name="T"/> (that matches, when a test is given).</summary>
        public T FindVisualAncestor<T>(DependencyObject start, Func<object, bool> matches = null) where T : DependencyObject
        {
            for (var current = Parent(start); current != null; current = Parent(current))
            {
                if (current is T found && (matches == null || matches(found)))
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>The first descendant of <paramref name="parent"/> of type <typeparamref name="T"/>, breadth first.</summary>
        public T FindChildInVisualTree<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }

            var count = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < count; i++)
            {
                if (VisualTreeHelper.GetChild(parent, i) is T found)
                {
                    return found;
                }
            }

            for (var i = 0; i < count; i++)
            {
                var found = FindChildInVisualTree<T>(VisualTreeHelper.GetChild(parent, i));
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        private static DependencyObject Parent(DependencyObject child)
        {
            if (child == null)
            {
                return null;
            }

            return child is Visual || child is System.Windows.Media.Media3D.Visual3D
                ? VisualTreeHelper.GetParent(child)
                : LogicalTreeHelper.GetParent(child);
        }
    }
}
