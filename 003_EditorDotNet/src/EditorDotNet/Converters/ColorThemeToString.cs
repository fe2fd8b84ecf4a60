/*
 * Turns a UIColorTheme value into its display text from the shared resources, for one-way WPF
 * bindings; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;

namespace EditorDotNet.Converters
{
    /// <summary>
    /// Convert from UIColorTheme to a string.
    /// </summary>
    internal sealed class ColorThemeToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-UIColorTheme value falls back to System, so the System text is shown
            // instead of nothing.
            UIColorTheme theme = (value as UIColorTheme? ?? UIColorTheme.System);

            switch (theme)
            {
                case UIColorTheme.Dark:
                    return Resources.ThemeDark;

                case UIColorTheme.Light:
                    return Resources.ThemeLight;

                case UIColorTheme.System:
                    return Resources.ThemeSystem;
            }

            // Reached only for an enum value outside the three cases above.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
