/*
 * Gives each spacer item in a toolbar ItemsControl an equal share of the width left over by the
 * other items. On every layout pass of the parent ItemsControl, which is found once at attach
 * time, it adds up the bounds widths of the non-spacer containers. It subtracts that total from
 * the parent's width and divides the rest by the number of spacers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;

namespace EditorDotNet.TopPanel
{
	// Required because Spacers are width 0 otherwise and the greedy item (menu) will take up the free space
	internal class SpacerBehavior : Behavior<FrameworkElement>
	{
		private ItemsControl _parentContainer;

		protected override void OnAttached()
		{
			_parentContainer = AssociatedObject.FindVisualAncestor<ItemsControl>();
			if (_parentContainer != null)
				_parentContainer.LayoutUpdated += _parentContainer_LayoutUpdated;
		}

		protected override void OnDetaching()
		{
			if (_parentContainer != null)
				_parentContainer.LayoutUpdated -= _parentContainer_LayoutUpdated;
		}

		private int GetSpacerCount()
		{
			var foundSpacers = 0;
			foreach (var item in _parentContainer.ItemsSource)
			{
				if (item is ToolBarItemVm vm && vm.ItemType == ToolBarItemType.Spacer)
					foundSpacers++;
			}

			return foundSpacers;
		}

		private void _parentContainer_LayoutUpdated(object sender, EventArgs e)
		{
			Update();
		}

		private void Update()
		{
			var spacerCount = GetSpacerCount();
			if (_parentContainer == null || spacerCount == 0)
			{
				AssociatedObject.Width = 0;

				return;
			}

			var parentBounds = _parentContainer.GetBounds(_parentContainer);

			var width = 0d;
			foreach (var item in _parentContainer.ItemsSource)
			{
				if (item is ToolBarItemVm vm && vm.ItemType == ToolBarItemType.Spacer)
					continue;

				var element = _parentContainer.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
				if (element != null)
					width += element.GetBounds(element).Width;
			}

			// Example: a parent width of 500, other items taking 380 and two spacers give 60 per
			// spacer and a width of 59.
			var widthPerSpacer = (parentBounds.Width - width) / spacerCount;

			// When the share is negative, Max(1, ...) - 1 keeps the width at 0 instead of letting
			// it go below zero.
			AssociatedObject.Width = Math.Max(1, Math.Round(widthPerSpacer)) - 1;
		}
	}
}
