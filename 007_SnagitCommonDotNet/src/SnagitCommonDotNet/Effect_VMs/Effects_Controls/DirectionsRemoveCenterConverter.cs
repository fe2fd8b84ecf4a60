using System;
using System.Windows.Data;
using WPFCommonControls;

namespace SnagitCommonDotNet.EffectVms
{
    [ValueConversion(typeof(int), typeof(Direction))]
    internal class DirectionsRemoveCenterConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(
            object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            var directionValue = (Direction) (int) value;

            // NOTE: Put index of center out of bounds, because a combo box selected item wouldn't change if the new selected item happens to be the center
            return (int) directionValue >= (int) Direction.Center
                       ? (int) directionValue - 1
                       : (int) directionValue;
        }

        public object ConvertBack(
            object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            var integerValue = (Direction) (int) value;
            return (int) integerValue >= (int) Direction.Center
                       ? (Direction) ((int) integerValue + 1)
                       : integerValue;
        }
        #endregion
    }
}
