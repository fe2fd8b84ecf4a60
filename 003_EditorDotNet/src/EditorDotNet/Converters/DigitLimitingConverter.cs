using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using SnagitCommonDotNetRes;

namespace EditorDotNet.Converters
{
    /// <summary>
    /// A value converter that limits the number of digits a value has.
    /// Any value bigger than the limit will be converted to 999...
    /// 
    /// Example ConverterParameter=3, Value=1234 => 999.
    /// Example ConverterParameter=2, Value=99876 => 99.
    /// </summary>
    public class DigitLimitingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int)
            {
                int valueToConvert = (int)value;

                if (parameter is int)
                {
                    int maxDigits = (int)parameter;

                    if (maxDigits > 0)
                    {
                        // 0 Has only 1 digit.
                        if (valueToConvert == 0)
                        {
                            return valueToConvert;
                        }

                        // Number of digits.
                        double digitCount = Math.Floor(Math.Log10(Math.Abs(valueToConvert)) + 1);

                        if (digitCount <= maxDigits)
                        {
                            return valueToConvert;
                        }

                        int digitsAllowed = (int)Math.Floor(Math.Pow(10.0, Math.Abs(maxDigits)) - 1);
                        return string.Format(valueToConvert > 0 ? Resources.DigitLimitedValuePositive : Resources.DigitLimitedValueNegative, digitsAllowed);
                    }
                }
            }

            return DependencyProperty.UnsetValue; // No converting.
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
