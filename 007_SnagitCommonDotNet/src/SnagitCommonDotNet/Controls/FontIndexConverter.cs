/*
 * Converts between a font name and its position in an ItemCollection, in both directions, for a
 * two-way index binding.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace SnagitCommonDotNet.Controls
{
    /// <summary>
    /// This converter handles finding a font's index from its name, and vice versa.
    /// </summary>
    public class FontIndexConverter : IValueConverter
    {
        private readonly ItemCollection _collection;

        public FontIndexConverter(ItemCollection collection)
        {
            // Keeps a reference to the collection, so lookups use its contents at conversion time.
            this._collection = collection;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or empty names map to -1, meaning no selection; a name not in the collection
            // also yields -1 from IndexOf.
            if (value == null || (string)value == string.Empty)
            {
                return -1;
            }

            var fontName = (string)value;

            return _collection.IndexOf(fontName);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var idx = (int)value;
            // Index -1 converts back to an empty string; any other index returns the item stored
            // there.
            if (idx == -1)
            {
                return string.Empty;
            }
            return _collection[idx];
        }
    }
}
