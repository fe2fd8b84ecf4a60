/*
 * Parses a color string with the WPF ColorConverter.
 */
using System;
using System.Windows.Media;

namespace EditorDotNet.CombineImages
{
    public static class CombineImagesUtils
    {
        public static Color UnwrapStringColor(string color)
        {
            Color unwrappedColor = new Color();

            if (!string.IsNullOrWhiteSpace(color))
            {
                try
                {
                    // Null, whitespace or unparseable input yields default(Color), with all four
                    // channels zero; a parse failure is also written to standard error.
                    unwrappedColor = (Color)ColorConverter
                        .ConvertFromString(color);
                }
                catch (Exception exception)
                {
                    Console.Error.WriteLine("Exception - {0}", exception.Message);
                    unwrappedColor = new Color();
                }
            }


            return unwrappedColor;
        }
    }
}
