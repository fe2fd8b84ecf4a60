/*
 * Scrolls a ScrollViewer so that the row holding SelectedItem is in view. It treats the enclosing
 * ItemsControl's items as a grid of equal rows, ItemHeight high, with NumberItemsPerRow items
 * each. A change of SelectedItem starts the scroll. While the viewer is loaded, a Reset of the
 * ItemsControl's items repeats it, and scrolls to the top if the item is no longer present.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.Views;

namespace EditorDotNet.Behaviors
{
	internal class ScrollToSelectedBehavior : Behavior<ScrollViewer>
	{
		public static readonly DependencyProperty SelectedItemProperty =
			DependencyProperty.Register("SelectedItem", typeof(object), typeof(ScrollToSelectedBehavior), new FrameworkPropertyMetadata(null, OnSelectedItemsChanged));

		public object SelectedItem
		{
			get => GetValue(SelectedItemProperty);
			set => SetValue(SelectedItemProperty, value);
		}
		
		private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Does nothing when the new value is the same reference as the old one.
			if (d is ScrollToSelectedBehavior behavior && behavior.SelectedItem != e.OldValue)
			{
				behavior.OnSelectedItemsChanged(behavior.SelectedItem);
			}
		}

		public static readonly DependencyProperty ItemHeightProperty =
			DependencyProperty.Register("ItemHeight", typeof(double), typeof(ScrollToSelectedBehavior));

		public double ItemHeight
		{
			get => (double) GetValue(ItemHeightProperty);
			set => SetValue(ItemHeightProperty, value);
		}

		public static readonly DependencyProperty NumberItemsPerRowProperty =
			DependencyProperty.Register("NumberItemsPerRow", typeof(int), typeof(ScrollToSelectedBehavior));

		public int NumberItemsPerRow
		{
			get => (int) GetValue(NumberItemsPerRowProperty);
			set => SetValue(NumberItemsPerRowProperty, value);
		}

		public static readonly DependencyProperty ForceSelectionProperty =
			DependencyProperty.Register("ForceSelection", typeof(bool), typeof(ScrollToSelectedBehavior));
		
		public bool ForceSelection
		{
			get => (bool) GetValue(ForceSelectionProperty);
			set => SetValue(ForceSelectionProperty, value);
		}

		protected override void OnAttached()
		{
			if (AssociatedObject != null)
			{
				AssociatedObject.Loaded += AssociatedObject_Loaded;
				AssociatedObject.Unloaded += AssociatedObject_Unloaded;
			}
		}

		private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
		{
			if (ParentItemsControl?.Items is INotifyCollectionChanged incc)
			{
				incc.CollectionChanged += Items_CollectionChanged;
			}
		}

		private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// A Reset can come from the items being cleared or replaced. The current selection is
			// scrolled to again, or the view goes to the top if the item is gone.
			if (e?.Action == NotifyCollectionChangedAction.Reset)
			{
				OnSelectedItemsChanged(SelectedItem, true);
			}
		}

		private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
		{
			if (ParentItemsControl?.Items is INotifyCollectionChanged incc)
			{
				incc.CollectionChanged -= Items_CollectionChanged;
			}
			base.OnDetaching();
		}

		protected override void OnDetaching()
		{
			if (AssociatedObject != null)
			{
				AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
			}
		}

		protected virtual void OnSelectedItemsChanged(object newSelectedItems, bool scrollTopTopIfNotFound = false)
		{
			try
			{
				if (ParentItemsControl?.Visibility == Visibility.Visible && AssociatedObject != null)
				{
					var parentItems = ParentItemsControl.Items;

					// IndexOf returns -1 for a null or absent item, which leads either to the
					// scroll-to-top branch or to nothing.
					var index = newSelectedItems != null ? parentItems.IndexOf(newSelectedItems) : -1;
					// Integer division finds the row: index 7 with 3 items per row and ItemHeight
					// 50 gives row 2 at offset 100. A NumberItemsPerRow of 0, its default, throws
					// DivideByZeroException, which the catch below swallows.
					if (index != -1)
					{
						//calculate item position
						var selectedItemHeight = (index / NumberItemsPerRow) * ItemHeight;

						// Scrolls when forced, or when neither the row's top edge nor its bottom
						// edge lies strictly inside the viewport. With offset 0 and row top 100, a
						// 120-high viewport already shows the top, so nothing moves. A 90-high
						// viewport shows neither edge, so it scrolls to 100.
						if (ForceSelection ||
						    (!(AssociatedObject.VerticalOffset < selectedItemHeight) ||
						     !((AssociatedObject.VerticalOffset + AssociatedObject.ViewportHeight) > selectedItemHeight)) &&
						    (!(AssociatedObject.VerticalOffset < (selectedItemHeight + ItemHeight)) ||
						     !((AssociatedObject.VerticalOffset + AssociatedObject.ViewportHeight) > (selectedItemHeight + ItemHeight))))
						{
							AssociatedObject.ScrollToVerticalOffset(selectedItemHeight);
						}
					}
					else if (scrollTopTopIfNotFound)
					{
						AssociatedObject.ScrollToTop();
					}
				}
			}
			catch
			{
				// ignored
			}
		}
		
		/// <summary>
		/// This is looked up again on every access. It is null when VisualTree.Instance is null or
		/// the lookup finds nothing, and then no scrolling happens.
		/// </summary>
		protected ItemsControl ParentItemsControl => VisualTree.Instance?.FindVisualAncestor<ItemsControl>(AssociatedObject);
	}
}
