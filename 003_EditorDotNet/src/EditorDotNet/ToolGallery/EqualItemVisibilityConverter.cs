using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace EditorDotNet.ToolGallery
{
	/// <summary>
	/// Converts two equal values to Visible Visibility, and unequal values to Collapsed Visibility.
	/// </summary>
	internal sealed class EqualItemVisibilityConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (Equals(values[0], values[1]))
			{
				return Visibility.Visible;
			}
			return Visibility.Collapsed;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
