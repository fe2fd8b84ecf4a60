/*
 * Builds the tag editor header from two bound values, a file count and a file name.
 */
using SnagitCommonDotNetRes;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Windows.Data;
using System.Globalization;

namespace EditorDotNet.Tagging
{
    class TaggingHeaderTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values?[0] is int fileCount)
            {
                if (values[1] is string fileName)
                {
                    // Above one, the count goes into the multiple files text; exactly one, the
                    // name goes into the single file text. A count of zero or below, or a value of
                    // the wrong type, gives an empty string, and the name must be a string even
                    // when only the count is shown.
                    if (fileCount > 1)
                    {
                        return string.Format(Resources.TagControlHeaderMultipleFiles, fileCount);
                    }
                    else if (fileCount == 1)
                    {
                        return string.Format(Resources.TagControlHeader, fileName);
                    }
                }
            }
            return string.Empty;
        }

        [ExcludeFromCodeCoverage]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The conversion works one way only.
            throw new NotSupportedException();
        }
    }
}
