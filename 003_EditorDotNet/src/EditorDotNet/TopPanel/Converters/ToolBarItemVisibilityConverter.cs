/*
 * Chooses each toolbar item's visibility from four values: the item, the left-most item, a group
 * hover flag and an optional flag for the stack outside the hover state.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Library.ViewModels.Gallery;

namespace EditorDotNet.TopPanel.Converters
{
	internal sealed class ToolBarItemVisibilityConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var itemVm = values[0] as ToolBarItemVm;
			var leftMostVm = values[1] as ToolBarItemVm;
			var isGroupHovered = (bool) values[2];

			// Centered item is shown over the stack
			// Output item in hover state when hovering the stack is shown over the stack
			if(isGroupHovered && (itemVm?.ItemType == ToolBarItemType.EditMore || itemVm?.ItemType == ToolBarItemType.Share || itemVm?.ItemType == ToolBarItemType.Output))
			{
				return Visibility.Collapsed;
			}

			// The left-most item is always shown unless the hover rule above has already collapsed
			// it.
			if(leftMostVm == itemVm)
			{
				return Visibility.Visible;
			}

			var isStackVisibilityOutsideOfHoverState = values[3] as bool?;
			// ?? binds tighter than ?:, so a null or non-bool fourth value counts as true. A false
			// value gives Hidden, which keeps the item's layout space.
			return isStackVisibilityOutsideOfHoverState ?? true ? Visibility.Visible : Visibility.Hidden;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
