/*
 * Keeps a bound IList in step with the selection of the ListBox this behavior is attached to.
 * Assigning the list clears it and refills it from the ListBox's current selection. After that,
 * each SelectionChanged event removes deselected items and adds newly selected ones. The handler
 * is subscribed in OnAttached and removed in OnDetaching.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace EditorDotNet.Behaviors
{
    /// <summary>
    /// Behavior for binding selected items in a listbox to a provided IList of items
    /// </summary>
    public class MutliSelectBindingListBoxBehavior : Behavior<ListBox>
    {
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(IList), typeof(MutliSelectBindingListBoxBehavior),
            new PropertyMetadata(null, OnSelectedItemsChanged));

        public IList SelectedItems
        {
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        /// <summary>
        /// Handles the changing of the SelectedItem
        /// </summary>
        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MutliSelectBindingListBoxBehavior behavior = ((MutliSelectBindingListBoxBehavior)d);
            behavior.OnSelectedItemsChanged();
        }

        private void OnSelectedItemsChanged()
        {
            // If the list is assigned before attachment, AssociatedObject is null, so the list
            // keeps its contents and only later selection changes reach it.
            if(SelectedItems == null || AssociatedObject == null) { return; }

            // Clearing first replaces whatever the new list held, so it ends up matching the
            // ListBox exactly.
            SelectedItems.Clear();
            foreach(var item in AssociatedObject.SelectedItems)
            {
                SelectedItems.Add(item);
            }
        }

        // After the behavior is attached to the associated ListBox,
        // the SelectedItems is updated when the listbox selecteditems change
        protected override void OnAttached()
        {
            AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SelectionChanged -= AssociatedObject_SelectionChanged;
            base.OnDetaching();
        }

        private void AssociatedObject_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(SelectedItems == null) { return; }

            // Removals run before additions, so an item in both collections stays in the list.
            foreach(var item in e.RemovedItems)
            {
                SelectedItems.Remove(item);
            }

            foreach(var item in e.AddedItems)
            {
                SelectedItems.Add(item);
            }
        }
    }
}
