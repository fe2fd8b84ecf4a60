/*
 * Keeps a ContentControl showing the command item last picked from an ItemsControl's list. A
 * button click inside the list sets both the container content and CurrentItem. Each change to
 * CurrentItem and each layout pass re-checks the container against the list's ItemsSource, so the
 * container is emptied once its item leaves the list.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace EditorDotNet.TopPanel
{
	internal class CurrentMoreToolBehavior : Behavior<ItemsControl>
	{
		public static readonly DependencyProperty ToolBarItemContainerProperty =
			DependencyProperty.Register("ToolBarItemContainer", typeof(ContentControl),
				typeof(CurrentMoreToolBehavior), new PropertyMetadata());

		public static readonly DependencyProperty CurrentItemProperty =
			DependencyProperty.Register("CurrentItem", typeof(object), typeof(CurrentMoreToolBehavior),
				new PropertyMetadata(null, OnCurrentItemChanged));

		private RoutedEventHandler _buttonClickEventHandler;

		public ContentControl ToolBarItemContainer
		{
			get => (ContentControl) GetValue(ToolBarItemContainerProperty);
			set => SetValue(ToolBarItemContainerProperty, value);
		}

		public object CurrentItem
		{
			get => GetValue(CurrentItemProperty);
			set => SetValue(CurrentItemProperty, value);
		}

		private static void OnCurrentItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			((CurrentMoreToolBehavior) sender).OnCurrentItemChanged();
		}

		private void OnCurrentItemChanged()
		{
			UpdateMoreTool();
		}

		protected override void OnAttached()
		{
			_buttonClickEventHandler = AssociatedObjectButtonClick;
			// AddHandler on the routed Click event catches clicks that bubble up from buttons
			// inside the generated item containers, not only from the ItemsControl itself.
			AssociatedObject.AddHandler(ButtonBase.ClickEvent, _buttonClickEventHandler);
			// Re-checking on every layout pass catches items removed from ItemsSource even when
			// CurrentItem has not changed.
			AssociatedObject.LayoutUpdated += AssociatedObject_LayoutUpdated;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.RemoveHandler(ButtonBase.ClickEvent, _buttonClickEventHandler);
			AssociatedObject.LayoutUpdated -= AssociatedObject_LayoutUpdated;
		}

		private void AssociatedObject_LayoutUpdated(object sender, System.EventArgs e)
		{
			UpdateMoreTool();
		}

		private void UpdateMoreTool()
		{
			if (ToolBarItemContainer == null)
				return;

			// Example: CurrentItem is A and the list holds A and B, so A is shown; if CurrentItem
			// is C, which is not in the list, the previous content stays.
			ToolBarItemContainer.Content = AssociatedObject.ItemsSource.Cast<object>().Contains(CurrentItem)
				? CurrentItem
				: ToolBarItemContainer.Content;

			// Clears content that is no longer in the list, such as a kept item after the list was
			// replaced.
			if (!AssociatedObject.ItemsSource.Cast<object>().Contains(ToolBarItemContainer.Content))
				ToolBarItemContainer.Content = null;
		}

		private void AssociatedObjectButtonClick(object sender, RoutedEventArgs e)
		{
			// OriginalSource is the element that raised Click, and its DataContext carries the
			// item's view model.
			var item = e.OriginalSource as FrameworkElement;
			if (item == null || ToolBarItemContainer == null)
				return;

			if (!(item.DataContext is ToolBarItemVm vm))
				return;

			// Only command items become current; clicks on other item types leave the container
			// unchanged.
			if (vm.ItemType == ToolBarItemType.CommandItem)
			{
				ToolBarItemContainer.Content = vm;
				CurrentItem = vm;
			}
		}
	}
}
