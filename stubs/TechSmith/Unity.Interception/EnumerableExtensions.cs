// Stand-in for Unity.Interception's Unity.Interception.Utilities.EnumerableExtensions (package not served):
// the ForEach extension that 007's OutputInstaller uses on arrays and queues.
using System;
using System.Collections.Generic;

namespace Unity.Interception.Utilities
{
    public static class EnumerableExtensions
    {
        public static void ForEach<TItem>(this IEnumerable<TItem> enumerable, Action<TItem> action)
        {
            foreach (var item in enumerable)
                action(item);
        }
    }
}
