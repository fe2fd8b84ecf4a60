/*
 * Gives every RadioButton in a StackPanel the Width of the widest one once the panel has loaded.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.CombineVideos
{
	internal sealed class SortingControlsSharedButtonWidthBehavior : Behavior<StackPanel>
	{
		protected override void OnAttached()
		{
			AssociatedObject.Loaded += AssociatedObject_Loaded;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.Loaded -= AssociatedObject_Loaded;
		}

		private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
		{
			// ActualWidth is only known after layout, so this runs on Loaded. Children that are
			// not RadioButtons are skipped and keep their own width.
			double maxWidth = 0;
			var buttons = new List<RadioButton>();
			foreach (var child in AssociatedObject.Children)
			{
				if (child is RadioButton button)
				{
					maxWidth = Math.Max(maxWidth, button.ActualWidth);
					buttons.Add(button);
				}
			}

			buttons.ForEach(button => button.Width = maxWidth);
		}
	}
}
