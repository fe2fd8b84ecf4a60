/*
 * A one-way WPF converter that turns an int into true only when it exceeds one.
 */
#region Using Directives

using System;
using System.Globalization;
using System.Windows.Data;

#endregion

namespace EditorDotNet.Converters
{
   /// <summary>
   ///    Value Converter for converting integer to boolean.
   /// </summary>
   [ValueConversion( typeof( int ), typeof( bool ) )]
   class GreaterThanOneBoolConveter : IValueConverter
   {
      public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
      {
         // Unboxing throws for a non-int value; 0 and 1 give false, 2 gives true.
         if ( (int)value > 1 )
         {
            return true;
         }
         return false;
      }

      public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
      {
         // One-way only; a two-way binding that writes back throws.
         throw new NotImplementedException();
      }
   }
}
