/*
 * Turns an EdgeType value into the matching glyph from the glyph dictionary in WPFCommonControls,
 * for one-way bindings only.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SnagitCommonDotNet.EffectVms
{
    [ValueConversion(typeof(EdgeType), typeof(ControlTemplate))]
    internal class EdgeTypeToGlyphConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(
            object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Null or any non-EdgeType value yields null, so the binding shows no glyph instead of
            // throwing.
            if (!(value is EdgeType))
            {
                return null;
            }

            // Each call loads a fresh ResourceDictionary from the pack URI. The glyph keys below
            // must exist in that XAML file.
            var dict = new ResourceDictionary
            {
                Source =
                    new Uri(
                        "pack://application:,,,/WPFCommonControls;component/Resources/GlyphDictionary.xaml",
                        UriKind.RelativeOrAbsolute)
            };



            // Six edge types map to glyph keys. Any other EdgeType value reaches the default case
            // and returns null.
            switch ((EdgeType) value)
            {
                case EdgeType.Torn:
                    {
                        return dict["EdgeTornGlyph"];
                    }

                case EdgeType.Wave:
                    {
                        return dict["EdgeWaveGlyph"];
                    }

                case EdgeType.Saw:
                    {
                        return dict["EdgeSawGlyph"];
                    }

                case EdgeType.Sharktooth:
                    {
                        return dict["EdgeSharktoothGlyph"];
                    }

                case EdgeType.Fade:
                    {
                        return dict["EdgeFadeGlyph"];
                    }

                case EdgeType.Bevel:
                    {
                        return dict["EdgeBevelGlyph"];
                    }

                default:
                    {
                        return null;
                    }
            }
        }

        public object ConvertBack(
            object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Converting a glyph back to an EdgeType isn't supported, so a two-way binding would
            // throw here.
            throw new NotSupportedException();
        }
        #endregion
    }
}
