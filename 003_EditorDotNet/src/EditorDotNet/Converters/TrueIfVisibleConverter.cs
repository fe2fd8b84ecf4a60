/*
 * Converts a Visibility to a bool that is true only for Visibility.Visible, so Hidden, Collapsed,
 * null or any non-Visibility input gives false; converting back throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace EditorDotNet.Converters
{
	class TrueIfVisibleConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is Visibility)
			{
				Visibility visibility = (Visibility)value;
				return visibility == Visibility.Visible;
			}

			return false;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
