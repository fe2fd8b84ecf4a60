/*
 * Converts between InteropColor and WPF Color for two-way bindings. A null value, or one that is
 * not an InteropColor, shows as black instead of failing the binding.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace SnagitCommonDotNet.EffectVms
{
    [ValueConversion(typeof(InteropColor), typeof(Color))]
    internal class InteropColorToColorConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(
            object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return (value as InteropColor)?.ToColor() ?? Colors.Black;
        }

        public object ConvertBack(
            object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Expects the binding to hand back a WPF Color; the cast accepts no other value.
            return new InteropColor((Color) value);
        }
        #endregion
    }
}
