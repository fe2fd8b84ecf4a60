/*
 * Adds an element lookup that falls back to the last element instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SnagitCommonDotNet.ExtensionMethods
{
    public static class LinqExtensions
    {
        public static T ElementAtOrLastOrDefault<T>(this IEnumerable<T> source, int index)
        {
            if (index < 0) throw new ArgumentOutOfRangeException();
            // Index 5 on three items returns the third; a negative index throws.
            if (index < source?.Count()) return source.ElementAt(index);
            return source.LastOrDefault();
        }
    }
}
