using System;
using System.Globalization;
using System.Windows.Data;

namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// (output share types, current document share type) → whether the output can share the current document:
    /// an output takes a document when it supports one of the document's kinds (nothing to share: false).
    /// </summary>
    public sealed class OutputSupportsShareTypeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2 || !(values[0] is DocumentShareType supported) || !(values[1] is DocumentShareType current))
            {
                return false;
            }

            return current != DocumentShareType.NoShareType && (supported & current) != 0;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
