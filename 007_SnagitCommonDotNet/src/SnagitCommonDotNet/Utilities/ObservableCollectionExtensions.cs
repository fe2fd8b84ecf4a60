using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace SnagitCommonDotNet.Utilities
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>Runs <paramref name="action"/> on each item (over a copy, so the action may change the collection).</summary>
        public static void ForEach<T>(this ObservableCollection<T> collection, Action<T> action)
        {
            foreach (var item in collection.ToList())
            {
                action(item);
            }
        }
    }
}
