/*
 * Sets a duration overlay's visibility from an item type and the thumbnail size: it is visible for
 * non-image items unless thumbnails are Small.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace EditorDotNet.BottomPanel.Tray.Controls
{
    internal sealed class DurationOverlayVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // If any binding has not yet produced a value, the overlay collapses instead of
            // casting DependencyProperty.UnsetValue, which would throw.
            if (values.Any(x => x == DependencyProperty.UnsetValue))
            {
                return Visibility.Collapsed;
            }

            var itemType = (TrayItemType)values[0];
            var thumbSize = (TrayThumbnailSize)values[1];

            return itemType != TrayItemType.Image && thumbSize != TrayThumbnailSize.Small ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
