/*
 * Scrolls an ItemsControl's inner ScrollViewer back to the top whenever its items collection
 * raises a Reset. The collection is subscribed on Loaded and unsubscribed on Unloaded, so this
 * only works while the control is loaded.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.Views;

namespace EditorDotNet.Behaviors
{
	internal class ScrollToTopOnResetItemsBehavior : Behavior<ItemsControl>
	{
		protected override void OnAttached()
		{
			AssociatedObject.Loaded += AssociatedObject_Loaded;
			AssociatedObject.Unloaded += AssociatedObject_Unloaded;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
		}
		
		private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
		{
			if (AssociatedObject.Items is INotifyCollectionChanged incc)
			{
				incc.CollectionChanged += Items_CollectionChanged;
			}
		}

		private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				// The ScrollViewer is looked up on each Reset; if none is found, nothing happens.
				VisualTree.Instance.FindChildInVisualTree<ScrollViewer>(AssociatedObject)?.ScrollToTop();
			}
		}
		
		private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
		{
			if (AssociatedObject.Items is INotifyCollectionChanged incc)
			{
				incc.CollectionChanged -= Items_CollectionChanged;
			}
			base.OnDetaching();
		}

	}
}
