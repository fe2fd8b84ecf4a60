/*
 * Splits the items of a primary ItemsControl into those whose containers fit inside its bounds and
 * those that do not, and shows the latter in the attached ItemsControl. Setting
 * PrimaryItemsControl hooks its size changes, its ItemsSource property and its collection changes,
 * and each of these leads to UpdateContents. UpdateContents refills one shared overflow collection
 * in place and sets IsEmpty from its count.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using System.Windows.Threading;
using WPFCommonControls.ExtensionMethods;

namespace EditorDotNet.Behaviors
{
	public class OverflowItemsControlBehavior : Behavior<ItemsControl>
	{
		public static readonly DependencyProperty IsEmptyProperty =
			DependencyProperty.Register(nameof(IsEmpty), typeof(bool), typeof(OverflowItemsControlBehavior), new PropertyMetadata(true));

		public bool IsEmpty
		{
			get => GetValue(IsEmptyProperty) is not null && (bool) GetValue(IsEmptyProperty);
			set => SetValue(IsEmptyProperty, value);
		}

		public static readonly DependencyProperty PrimaryItemsControlProperty =
			DependencyProperty.Register(nameof(PrimaryItemsControl), typeof(ItemsControl), typeof(OverflowItemsControlBehavior), new PropertyMetadata(null, OnPrimaryItemsControlChanged));

		public ItemsControl PrimaryItemsControl
		{
			get => (ItemsControl) GetValue(PrimaryItemsControlProperty);
			set => SetValue(PrimaryItemsControlProperty, value);
		}

		private static void OnPrimaryItemsControlChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((OverflowItemsControlBehavior) sender).OnPrimaryItemsControlChanged(e);
		}

		private void OnPrimaryItemsControlChanged(DependencyPropertyChangedEventArgs e)
		{
			if (e.OldValue is ItemsControl oldItemsControl)
			{
				oldItemsControl.SizeChanged -= PrimaryItemsControlSizeChanged;
				// The descriptor is only set once a primary control has been assigned, so it may
				// still be null here.
				if (_currentDescriptor is not null)
				{
					_currentDescriptor.RemoveValueChanged(oldItemsControl, ItemsSourcePropertyUpdated);
				}
			}
				
				
			if (PrimaryItemsControl != null)
			{
				PrimaryItemsControl.SizeChanged += PrimaryItemsControlSizeChanged;

				_currentDescriptor = DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(ItemsControl));
				
				//Register for ItemsSource changes
				_currentDescriptor.AddValueChanged(PrimaryItemsControl, ItemsSourcePropertyUpdated);

				if (PrimaryItemsControl.ItemsSource is INotifyCollectionChanged collection)
					collection.CollectionChanged += (s, args) => UpdateContents();

				UpdateContents();
			}
		}

		private void ItemsSourcePropertyUpdated(object sender, System.EventArgs args)
		{
			if (PrimaryItemsControl.ItemsSource is INotifyCollectionChanged collection)
			{
				collection.CollectionChanged += (s, e) => UpdateContents();
			}
			// ApplicationIdle priority defers the recount until pending layout work has run, so
			// the new items have containers and bounds when they are measured.
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (System.Action)UpdateContents);
		}

		private void PrimaryItemsControlSizeChanged(object sender, System.EventArgs e)
		{
			Dispatcher.CurrentDispatcher.BeginInvoke((System.Action)UpdateContents);
		}

		private void UpdateContents()
		{
			// A null ItemsSource returns early and leaves the previous overflow list and IsEmpty
			// unchanged.
			if (PrimaryItemsControl.ItemsSource is null)
				return;

			var areaTools = PrimaryItemsControl.GetBounds(PrimaryItemsControl);
			_visibleInMain = new List<object>();
			_overflowItems.Clear();
			foreach (var item in PrimaryItemsControl.ItemsSource)
			{
				// Items with no generated container are counted as overflow.
				if (PrimaryItemsControl.ItemContainerGenerator.ContainerFromItem(item) is not FrameworkElement element)
				{
					_overflowItems.Add(item);
					continue;
				}

				var bounds = element.GetBounds(PrimaryItemsControl);
				// Both rectangles are taken relative to PrimaryItemsControl, and an item stays in
				// the main control only if it fits entirely inside it. For example, with a primary
				// width of 0 to 200, an item spanning 180 to 220 goes to overflow.
				if (areaTools.Contains(bounds))
					_visibleInMain.Add(item);
				else
					_overflowItems.Add(item);
			}

			IsEmpty = _overflowItems.Count == 0;
		}

		protected override void OnAttached()
		{
			// The collection is readonly and only cleared and refilled, so this single assignment
			// keeps the overflow control current through change notifications.
			AssociatedObject.ItemsSource = _overflowItems;
		}

		protected override void OnDetaching()
		{
		}
		
		private DependencyPropertyDescriptor _currentDescriptor;
		private List<object> _visibleInMain = new List<object>();
		private readonly ObservableCollection<object> _overflowItems = new ObservableCollection<object>();
	}
}
