using System.Collections;
using Microsoft.Xaml.Behaviors;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.Behaviors
{
	/// <summary>
	/// This behavior class allows you to bind the SelectedItems of a ListBox to a custom object.
	/// Between the ListBox and the custom object a little bit synchronization must be done.
	/// While the ListBox is only populated in the GUI, the custom object provides the methods, and vice versa.
	/// </summary>
	internal sealed class MultiSelectBindingListBoxBehavior : Behavior<ListBox>
	{
		public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register(nameof(SelectedItems), typeof(IList), typeof(MultiSelectBindingListBoxBehavior), new PropertyMetadata(null, OnSelectedItemsChanged));

		public IList SelectedItems
		{
            get => (IList) GetValue(SelectedItemsProperty);
	        set => SetValue(SelectedItemsProperty, value);
        }

        private static void OnSelectedItemsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((MultiSelectBindingListBoxBehavior) sender).OnSelectedItemsChanged(e.OldValue as IList, e.NewValue as IList);
        }

        private void OnSelectedItemsChanged(IList oldList, IList newList)
		{
			if (oldList is INotifyCollectionChanged notifyCollectionChanged)
			{
				notifyCollectionChanged.CollectionChanged -= OnModelSelectedItemsChanged;
			}

			if (newList is not null)
			{
				_modelIsHandled = true;
				AssociatedObject.SelectedItems.Clear();
				foreach (var param in newList)
					AssociatedObject.SelectedItems.Add(param);
				_modelIsHandled = false;
			}

			if (newList is INotifyCollectionChanged notifyCollectionChanged2)
			{
				notifyCollectionChanged2.CollectionChanged += OnModelSelectedItemsChanged;
			}
		}

		protected override void OnAttached()
		{
			AssociatedObject.SelectionChanged += OnViewSelectedItemsChanged;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.SelectionChanged -= OnViewSelectedItemsChanged;
		}
		
		private void OnModelSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (_viewIsHandled || AssociatedObject is null) return;

			_modelIsHandled = true;
			//we have to work around a bug in .Net that does not
			//generate events, if we are looping in single selection mode
			if (SelectedItems.Count == 1)
			{
				var selectionMode = AssociatedObject.SelectionMode;
				AssociatedObject.SelectionMode = SelectionMode.Single;
				AssociatedObject.SelectedItem = SelectedItems[0];
				AssociatedObject.SelectionMode = selectionMode;
			}
			else
			{
				AssociatedObject.SelectedItems.Clear();
				foreach (var item in SelectedItems)
					AssociatedObject.SelectedItems.Add(item);
			}
			_modelIsHandled = false;
		}

		private void OnViewSelectedItemsChanged(object sender, SelectionChangedEventArgs e)
		{
			if (_modelIsHandled || SelectedItems is null)
				return;

            _viewIsHandled = true;
			foreach (var item in e.RemovedItems)
				SelectedItems.Remove(item);

			foreach (var item in e.AddedItems)
				SelectedItems.Add(item);
			_viewIsHandled = false;
		}

		private bool _modelIsHandled;
		private bool _viewIsHandled;
	}
}
