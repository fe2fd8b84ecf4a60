/*
 * A one-way WPF converter that builds a FontFamily from a font family name string.
 */
#region Using Directives

using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

#endregion

namespace EditorDotNet.Converters
{
   [ValueConversion( typeof( string ), typeof( FontFamily ) )]
   class StringToFontFamilyConverter : IValueConverter
   {
      #region Methods

      public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
      {
         // A bound value that is not a string throws here.
         var fontFamilyName = ( string )value;
         return new FontFamily( fontFamilyName );
      }

      public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
      {
         // One-way only; a two-way binding that writes back throws.
         throw new NotImplementedException();
      }

      #endregion
   }
}
