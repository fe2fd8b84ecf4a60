using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace EditorDotNet.Converters
{
    internal class PropertiesPanelHeaderColumnSpanConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values?.Length != 4 || !values.All(v => v is double))
            {
                // Return item span of 2 to overlap the number control (Text or Combobox).
                return 2;
            }

            double widthA = (double)values[0];
            double widthB = (double)values[1];
            double rightSide = (double)values[2] + (double)values[3];

            if (widthA > 0 && widthB > 0 && rightSide > 0
                && ((widthB / 2.0) + (widthA / 2.0)) > (widthB - rightSide))
            {
                // Return item span of 1 to not overlap the number control (Text or Combobox).
                return 1;
            }

            // Return item span of 2 to overlap the number control (Text or Combobox).
            return 2;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
