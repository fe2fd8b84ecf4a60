/*
 * Builds the library's file list and its category tree from the search-index keywords of the files
 * in the store's library directory. RefreshCategory stores the chosen category and then refreshes
 * at once, or, while BeginDeferUpdate calls are outstanding, marks a refresh as pending; the last
 * EndDeferUpdate runs that pending refresh once. Refresh reads a path-to-keywords map through
 * ReadKeywords, keeps the library files that CurrentCategory.Includes accepts, and derives tag and
 * application nodes from the keywords of every indexed file. The Categories collection is replaced
 * only when the ordered type and name sequence of those nodes changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using WPFCommonViewModel.ViewModel;

namespace Library.UI
{
    /// <summary>
    /// The library view: the categories of the navigation tree (all files, the user's tags, the applications captured
    /// from) and the files of the selected category.
    /// </summary>
    public class LibraryViewModel : ViewModelBase
    {
        private readonly ILibraryStore _store;
        /// <summary>
        /// Refresh always has a category to filter with, even before any RefreshCategory call.
        /// </summary>
        private CategoryItemViewModel _currentCategory = new AllFileTypeItemViewModel();
        /// <summary>
        /// Nesting depth of deferrals. For example, two Begin calls followed by one End leave 1, so
        /// updates stay deferred.
        /// </summary>
        private int _deferCount;
        /// <summary>
        /// Set by RefreshCategory while updates are deferred. Several requests collapse into a
        /// single Refresh once the depth returns to zero.
        /// </summary>
        private bool _refreshPending;

        public LibraryViewModel(ILibraryStore store)
        {
            _store = store;
        }

        public ObservableCollection<CategoryItemViewModel> Categories { get; } = new ObservableCollection<CategoryItemViewModel>();

        public ObservableCollection<LibraryItemViewModel> Items { get; } = new ObservableCollection<LibraryItemViewModel>();

        public CategoryItemViewModel CurrentCategory
        {
            get => _currentCategory;
            private set => SetProperty(ref _currentCategory, value);
        }

        public bool IsUpdateDeferred => _deferCount > 0;

        /// <summary>Shows the files of <paramref name="category"/>; null refreshes the current category.</summary>
        public void RefreshCategory(CategoryItemViewModel category)
        {
            if (category != null)
            {
                // CurrentCategory is set even while updates are deferred, so the later refresh
                // uses the latest category given.
                CurrentCategory = category;
            }

            if (IsUpdateDeferred)
            {
                _refreshPending = true;
                return;
            }

            Refresh();
        }

        internal void BeginDeferUpdate()
        {
            _deferCount++;
        }

        internal void EndDeferUpdate()
        {
            // An End with no matching Begin is ignored rather than taking the count below zero.
            // The pending flag is checked only when the count reaches zero.
            if (_deferCount > 0 && --_deferCount == 0 && _refreshPending)
            {
                _refreshPending = false;
                Refresh();
            }
        }

        internal void Clear()
        {
            Items.Clear();
            Categories.Clear();
        }

        private void Refresh()
        {
            var keywordsByFile = ReadKeywords();
            // A missing directory gives an empty list. Paths are filtered by IsLibraryFile and
            // sorted ignoring case, so Items keeps a stable order.
            var files = Directory.Exists(_store.LibraryDirectory)
                ? Directory.GetFiles(_store.LibraryDirectory).Where(LibraryUtils.IsLibraryFile).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList()
                : new List<string>();

            Items.Clear();
            foreach (var file in files)
            {
                // Files absent from the index get an empty keyword list, so Includes never
                // receives null. The path lookup ignores case.
                keywordsByFile.TryGetValue(file, out var keywords);
                if (CurrentCategory.Includes(keywords ?? new List<string>()))
                {
                    Items.Add(new LibraryItemViewModel(file));
                }
            }

            // Categories come from the keywords of all indexed files, not only the files the
            // current category shows.
            var categories = new List<CategoryItemViewModel> { new AllFileTypeItemViewModel { Name = "All" } };
            var allKeywords = keywordsByFile.Values.SelectMany(k => k).ToList();
            // Distinct compares the (prefix, value) pairs with case-sensitive string equality, so
            // "Work" and "work" become two tags. Ordering then ignores case.
            foreach (var (prefix, value) in allKeywords.Select(k => (TagPrefix.FromString(k, out var v), v))
                                                       .Distinct()
                                                       .OrderBy(p => p.v, StringComparer.OrdinalIgnoreCase))
            {
                // Only plain tags and application tags become nodes. Keywords with any other
                // prefix are dropped from the tree.
                if (prefix == TagPrefix.None)
                {
                    categories.Add(new TagItemViewModel { Name = value });
                }
                else if (prefix == TagPrefix.Application)
                {
                    categories.Add(new ApplicationItemViewModel { Name = value });
                }
            }

            // The tree shows these nodes: keep them (and the one selected) while the tags stay the same.
            if (!categories.Select(c => (c.GetType(), c.Name)).SequenceEqual(Categories.Select(c => (c.GetType(), c.Name))))
            {
                // The comparison is by runtime type and name, in order.
                Categories.Clear();
                categories.ForEach(Categories.Add);
            }
        }

        private Dictionary<string, List<string>> ReadKeywords()
        {
            // Paths are keyed ignoring case, so a path from Directory.GetFiles still matches an
            // index path that differs only in case.
            var result = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            // When the store is not working, every file has no keywords, so only "All" is listed.
            if (_store.Status == LibraryStoreStatus.NotWorking)
            {
                return result;
            }

            // Single quotes are doubled so a folder such as O'Brien stays inside the SCOPE
            // literal.
            var sql = $"SELECT System.ItemPathDisplay, System.Keywords FROM SystemIndex WHERE SCOPE='file:{_store.LibraryDirectory.Replace("'", "''")}'";
            using (var reader = _store.Database.Query(sql).ExecuteReader())
            {
                var pathOrdinal = reader.GetOrdinal("SYSTEM.ITEMPATHDISPLAY");
                var keywordsOrdinal = reader.GetOrdinal("SYSTEM.KEYWORDS");
                while (reader.Read())
                {
                    // A null keywords column gives an empty list. Otherwise the value is split on
                    // ';' with empty entries dropped, so "Work;;Home" becomes ["Work", "Home"]. A
                    // repeated path overwrites the earlier row.
                    var keywords = reader.IsDBNull(keywordsOrdinal) ? string.Empty : reader.GetString(keywordsOrdinal);
                    result[reader.GetString(pathOrdinal)] = keywords.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                }
            }

            return result;
        }
    }
}
