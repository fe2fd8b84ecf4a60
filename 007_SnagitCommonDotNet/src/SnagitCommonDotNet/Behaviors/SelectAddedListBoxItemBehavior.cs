/*
 * Keeps a ListBox's selection following changes to its items. It watches ItemsSource for
 * replacement and moves its collection subscription to each new source. After an add it selects
 * the last item, and after a remove it selects the first.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
	internal class SelectAddedListBoxItemBehavior : Behavior<ListBox>
	{
		private INotifyCollectionChanged _collection;
		private DependencyPropertyDescriptor _itemsSourceDescriptor;

		protected override void OnAttached()
		{
			base.OnAttached();

			_itemsSourceDescriptor = DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(ListBox));
			// ItemsSource has no change event of its own, so a property descriptor reports when it
			// is replaced; a source already set at attach time is not subscribed until ItemsSource
			// changes.
			_itemsSourceDescriptor.AddValueChanged(AssociatedObject, OnSourcePropertyChanged);
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();

			_itemsSourceDescriptor.RemoveValueChanged(AssociatedObject, OnSourcePropertyChanged);
		}

		private void OnSourcePropertyChanged(object sender, EventArgs eventArgs)
		{
			// The previous collection is unsubscribed first, so a replaced source no longer drives
			// the selection.
			if(_collection != null)
			{
				_collection.CollectionChanged -= collection_CollectionChanged;
			}

			_collection = AssociatedObject.ItemsSource as INotifyCollectionChanged;
			if(_collection != null)
			{
				_collection.CollectionChanged += collection_CollectionChanged;
			}
		}

		private void collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			var items = AssociatedObject.ItemsSource as IList;
			if(items != null && e.Action == NotifyCollectionChangedAction.Add)
			{
				// Selects the last item after any add, not the added one; for example, inserting
				// at index 0 of a 5-item list selects index 4.
				AssociatedObject.SelectedIndex = Math.Max(items.Count - 1, 0);
			}
			// Remove is handled even when ItemsSource is not an IList.
			if(e.Action == NotifyCollectionChangedAction.Remove)
			{
				AssociatedObject.SelectedIndex = 0;
			}
		}
	}
}
