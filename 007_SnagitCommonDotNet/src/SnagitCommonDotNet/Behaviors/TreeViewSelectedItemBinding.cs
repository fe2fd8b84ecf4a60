/*
 * Makes a TreeView's selected item bindable in both directions. A user selection is copied into
 * the SelectedItem dependency property, and setting that property searches the tree for a matching
 * container and selects it. The property-change callback and the tree's SelectedItemChanged event
 * trigger each other, and the equality check in OnSelectedItemChanged ends that loop.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
    public class TreeViewSelectedItemBinding : Behavior<TreeView>
    {
        #region dependency properties
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(TreeViewSelectedItemBinding),
            new PropertyMetadata(null, SelectedItemPropertyChanged));

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        private static void SelectedItemPropertyChanged(DependencyObject dependencyObject,
                                                        DependencyPropertyChangedEventArgs
                                                            dependencyPropertyChangedEventArgs)
        {
            (dependencyObject as TreeViewSelectedItemBinding)?.OnSelectedItemChanged();
        }

        #endregion

        #region helper methods
        private void OnSelectedItemChanged()
        {
            // Skips the search when the tree already shows this item, as happens when the change
            // came from SelectedItemChangedHandler; without this check that echo would search the
            // tree again.
            if (AssociatedObject != null && AssociatedObject.SelectedItem != SelectedItem)
            {
                TrySelectItem(AssociatedObject.ItemContainerGenerator);
            }
        }

        /// <summary>
        /// Searches depth first, matching on reference equality of DataContext. Only items that
        /// already have containers can match, because ContainerFromItem yields null for the others
        /// and OfType drops them. Returns false when nothing matched, which leaves the tree
        /// selection unchanged.
        /// </summary>
        private bool TrySelectItem(ItemContainerGenerator generator)
        {
            var children = generator.Items.Select(generator.ContainerFromItem).OfType<TreeViewItem>();

            foreach (var child in children)
            {
                if (child.DataContext == SelectedItem)
                {
                    child.IsSelected = true;

                    return true;
                }

                if (TrySelectItem(child.ItemContainerGenerator))
                {
                    return true;
                }
            }

            return false;
        }

        private void SelectedItemChangedHandler(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            SelectedItem = AssociatedObject.SelectedItem;
        }

        #endregion

        #region base class overrides
        protected override void OnAttached()
        {
            AssociatedObject.SelectedItemChanged += SelectedItemChangedHandler;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SelectedItemChanged -= SelectedItemChangedHandler;
        }

        #endregion
    }
}
