using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SnagitCommonDotNet.Controls
{
    /// <summary>Shows the "recent fonts" header only when the recent list has items (binds to its Count).</summary>
    public class RecentFontVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value, a value that is not an int, or a count of zero all collapse the
            // header.
            return value is int count && count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only.
            throw new NotSupportedException();
        }
    }
}
