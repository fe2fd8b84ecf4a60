// Stand-in for the maker's WPFCommonControls.ExtensionMethods collection helpers (library not available).
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WPFCommonControls.ExtensionMethods
{
    public static class CollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source) =>
            new ObservableCollection<T>(source);
    }
}
