/*
 * Negates a bound boolean in both directions; the shared Instance can be used wherever one is
 * needed.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SnagitCommonDotNet.Outputs.Options
{
    /// <summary>true ↔ false (an output pending uninstall cannot be uninstalled again).</summary>
    public sealed class InverseBooleanConverter : IValueConverter
    {
        public static readonly InverseBooleanConverter Instance = new InverseBooleanConverter();

        /// <summary>
        /// Null or any non-bool value counts as false, so it converts to true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        /// <summary>
        /// Same rule back, so true and false round-trip unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }
}
