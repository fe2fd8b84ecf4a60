/*
 * Maps a LineDash value to a WPF dash-pattern string through one shared instance, where an empty
 * string means a solid line.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EditorDotNet.Converters
{
    internal sealed class LineEnumToDashArrayConverter : IValueConverter
    {
        public static LineEnumToDashArrayConverter Instance { get; } = new LineEnumToDashArrayConverter();
        private LineEnumToDashArrayConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            LineDash dashType;

            if (value is LineDash)
            {
                dashType = (LineDash)value;
            }
            else
            {
                // Any non-LineDash value, including null, is drawn as solid.
                return string.Empty;
            }

            switch (dashType)
            {
                case LineDash.Solid:
                    return string.Empty;
                case LineDash.Dash:
                    // Read as a WPF dash array, the numbers alternate dash and gap lengths in
                    // multiples of stroke thickness. For example, 2,1 draws a dash two thicknesses
                    // long followed by a one-thickness gap.
                    return "2,1";
                case LineDash.Dot:
                    return "1,1";
                case LineDash.DashDot:
                    return "1,1,2,1";
                case LineDash.DashDotDot:
                    return "2,1,1,1,1,1";
            }

            // Reached only for a LineDash value not listed above.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
