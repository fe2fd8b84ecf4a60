using System;
using System.Globalization;
using System.Windows.Data;

namespace EditorDotNet.CombineImages.Converters
{
    /// <summary>
    /// For radio buttons bound to an enum: true when the value is the one named by the parameter; checking the button
    /// sets that value.
    /// </summary>
    public sealed class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value != null && parameter != null && string.Equals(value.ToString(), parameter.ToString(), StringComparison.Ordinal);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is bool isChecked && isChecked && parameter != null ? Enum.Parse(targetType, parameter.ToString()) : Binding.DoNothing;
    }
}
