/*
 * WPF converter that turns an OutputType into a display string from resources. Only one-way
 * conversion is supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SnagitCommonDotNetRes;
using SnagitCommonDotNet.ProgramOutput;

namespace SnagitCommonDotNet.ProgramOutput
{
    public class OutputTypeToStringConverter : IValueConverter
    {
        #region Public Functions

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value, or a value that is not an OutputType, is treated as Image.
            OutputType outputType = (value as OutputType?) ?? OutputType.Image;

            switch (outputType)
            {
                case OutputType.Video:
                    return Resources.CaptureWindowVideo;
                case OutputType.ImageAndVideo:
                    return Resources.ImageAndVideo;
                case OutputType.AnimatedGIF:
                    return Resources.AnimatedGif;
                // Image and any unlisted enum value share the image caption.
                default:
                    return Resources.CaptureWindowImage;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A two-way binding that uses this converter throws when it writes back.
            throw new NotSupportedException();
        }

        #endregion
    }
}
