// Stand-in for the maker's WPFCommonControls.ExtensionMethods helpers (library not available): ForEach over a sequence, IfAnyGetFirst.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WPFCommonControls.ExtensionMethods
{
    public static class EnumerableExtensions
    {
        /// <summary>Runs <paramref name="action"/> on each item (over a copy, so the action may change the source).</summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source.ToList())
            {
                action(item);
            }
        }

        /// <summary>True when an item matches, with the first match in <paramref name="first"/>.</summary>
        public static bool IfAnyGetFirst<T>(this IEnumerable<T> source, Func<T, bool> predicate, out T first)
        {
            foreach (var item in source)
            {
                if (predicate(item))
                {
                    first = item;
                    return true;
                }
            }

            first = default(T);
            return false;
        }
    }
}
