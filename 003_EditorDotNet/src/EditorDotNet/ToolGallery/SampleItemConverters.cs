/*
 * Two one-way WPF multi-value converters compare the first two bound values with object.Equals:
 * one shows the element only on a match, the other dims it to half opacity on a match.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using EditorDotNet.ToolProperties;

namespace EditorDotNet.ToolGallery
{

    class SampleItemVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Needs at least two values or indexing throws; static Equals counts two nulls as a
            // match, so unset bindings show the element.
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

    class SampleItemOpacityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (Equals(values[0], values[1]))
            {
                return 0.5;
            }
            return 1.0;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
