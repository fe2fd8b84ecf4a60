/*
 * Turns a nullable int into true only when it exceeds ReferenceValue, which is set from markup.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EditorDotNet.Converters
{
    [ValueConversion(typeof(int?), typeof(bool))]
    class GreaterThanToBoolConverter : IValueConverter
    {
        public int ReferenceValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed int or null unboxes; any other type throws InvalidCastException.
            int? val = (int?)value;
            int reference = ReferenceValue;

            // A lifted comparison with null is already false. For example, 5 with ReferenceValue 3
            // gives true.
            return val > reference && val != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
