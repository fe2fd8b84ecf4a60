/*
 * Backs the tag editor for the selected documents: Tags holds their tags, AllTags every known tag,
 * and AllTagsView a sorted view of AllTags that shows only tags matching the typed filter and not
 * yet applied. Add and delete change Tags; in library view each change goes to the controller at
 * once, otherwise _updateTags stays set and WriteTagsToFiles later writes the whole list.
 * UpdateTags and UpdateAllTags are fed from outside; UpdateTags keeps a copy of unsaved tags so a
 * pending write still uses them. UpdateAllTags fills the known tags from a library database query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using System.Data.OleDb;
using Library;
using EditorDotNet.DetailsView;
using EditorDotNet.Utils;

namespace EditorDotNet.Tagging
{
    class SelectedDocumentTagsVm : ViewModelBase, ITaggingInterop
    {
        public SelectedDocumentTagsVm(ITaggingController controller,
            DetailsViewModel details, EditorStateManager editorState, ILibraryStore libraryStore)
        {
            _controller = controller;
            _libraryStore = libraryStore;
            // The query object is built once and reused by each UpdateAllTags call.
            _tagsQuery = _libraryStore.CreateTagsQuery();
            _updateTags = false;
            Details = details;
            EditorState = editorState;
            // A tag shows when the filter is empty or the tag contains it ignoring case, and Tags
            // lacks it ignoring case; e.g. filter "pro" shows "Project" until "project" is in
            // Tags.
            AllTagsView = new ListCollectionView(AllTags)
            {
                Filter = delegate (object param)
                {
                    return
                    // Filter to tags that match the user's tag filter
                    (string.IsNullOrEmpty(AllTagsFilter) ||
                        ((string)param).AsSpan().Contains(AllTagsFilter.AsSpan(), StringComparison.OrdinalIgnoreCase))
                    &&
                    // Filter out tags already associated with selected media
                    (!Tags.Contains((string)param, StringComparer.OrdinalIgnoreCase));
                }
            };
            // An empty property name sorts by the items themselves, so tags list in ascending
            // string order.
            AllTagsView.SortDescriptions.Add(new SortDescription("", ListSortDirection.Ascending));
        }

        private readonly ITaggingController _controller;
        private readonly ILibraryStore _libraryStore;
        private readonly ITagsQuery _tagsQuery;
        public ObservableCollection<string> AllTags { get; } = new ObservableCollection<string>();
        public ObservableCollection<string> Tags { get; } = new ObservableCollection<string>();
        // Provide cached reference when closing the tag popup without saving
        // for clearing the possible artifact in the tags on disk.
        private List<string> _cachedTags = new List<string>();
        // Used to track if anything has changed and thus must be written to disk.
        private bool _updateTags; 
        // Clean-up the cached reference.
        private bool _tagsAreCached;

        public EditorStateManager EditorState { get; }
        public DetailsViewModel Details { get; }

        private bool _tagsPopupIsOpen;
        public bool TagsPopupIsOpen
        {
            get { return _tagsPopupIsOpen; }
            set
            {
                // The controller is asked to save items for tagging only when SetProperty reports
                // a change and the popup is now open; closing the popup calls nothing here.
                if (SetProperty(ref _tagsPopupIsOpen, value,
                    nameof(TagsPopupIsOpen)))
                {
                    if (_tagsPopupIsOpen)
                    {
                        _controller.SaveItemsForTagging();
                    }
                }
            }
        }

        private bool _isContextMenuOpen;
        public bool IsContextMenuOpen
        {
            get { return _isContextMenuOpen; }
            set { SetProperty(ref _isContextMenuOpen, value, nameof(IsContextMenuOpen)); }
        }

        private TextBox _filterTextBox;
        public ICollectionView AllTagsView { get; }

        private string _allTagsFilter = string.Empty;
        public string AllTagsFilter
        {
            get { return _allTagsFilter; }
            set
            {
                // Refresh re-runs the view filter for the new text; the new tag button shows only
                // for non-empty text that matches no known tag ignoring case, so "Draft" stays
                // hidden when AllTags holds "draft".
                if (SetProperty(ref _allTagsFilter, value, nameof(AllTagsFilter)))
                {
                    AllTagsView.Refresh();
                    NewTagButtonVisibility = (!string.IsNullOrEmpty(AllTagsFilter) &&
                        !AllTags.Contains(AllTagsFilter, StringComparer.OrdinalIgnoreCase))
                        ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        private Visibility _newTagButtonVisibility = Visibility.Collapsed;
        public Visibility
            NewTagButtonVisibility
        {
            get { return _newTagButtonVisibility; }
            set { SetProperty(ref _newTagButtonVisibility, value, nameof(NewTagButtonVisibility)); }
        }

        private ICommand _setTextboxFocusCommand;
        public ICommand SetTextboxFocusCommand
        {
            get
            {
                // Focuses the text box that SetTextboxCommand last stored; it does nothing until
                // one is stored.
                return _setTextboxFocusCommand ??
                    (_setTextboxFocusCommand = new RelayCommand(() => { _filterTextBox?.Focus(); }));
            }
        }

        private ICommand _setTextboxCommand;
        public ICommand SetTextboxCommand
        {
            get
            {
                return _setTextboxCommand ??
                    (_setTextboxCommand = new RelayCommand<TextBox>((textbox =>
                    {
                        // Only a visible text box replaces the stored one, so a hidden box passed
                        // later keeps the earlier target.
                        if (textbox != null && textbox.Visibility == Visibility.Visible)
                        {
                            _filterTextBox = textbox;
                        }
                    })));
            }
        }

        private ICommand _addTagCommand;
        public ICommand AddTagCommand
        {
            get
            {
                return _addTagCommand ??
                    (_addTagCommand = new RelayCommand<string>((tag =>
                    {
                        // Empty tags and tags already present in any letter case are ignored.
                        if (!string.IsNullOrEmpty(tag) && !Tags.Contains(tag, StringComparer.OrdinalIgnoreCase))
                        {
                            // The change is marked unsaved first; in library view the controller
                            // applies the tag to the selected items right away, so nothing is left
                            // to write and the flag is cleared.
                            _updateTags = true;
                            Tags.Add(tag);
                            if (EditorState.IsLibraryView)
                            {
                                _controller.AddTagToCurrentlySelectedLibraryItems(tag);
                                _updateTags = false;
                            }
                            // A tag new to AllTags is added there too, so it is offered again
                            // after it is deleted from Tags.
                            if (!AllTags.Contains(tag, StringComparer.OrdinalIgnoreCase))
                            {
                                AllTags.Add(tag);
                            }
                            _filterTextBox?.Focus();
                            // Setting the filter refreshes only when it changes, so the explicit
                            // Refresh also covers an already empty filter and hides the tag just
                            // added from the list.
                            AllTagsFilter = string.Empty;
                            AllTagsView.Refresh();
                        }
                    })));
            }
        }

        private ICommand _deleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                return _deleteCommand ??
                    (_deleteCommand = new RelayCommand<string>((tag =>
                    {
                        // Deletion mirrors adding: the tag must be present ignoring case, and in
                        // library view the controller removes it from the selected items at once.
                        if (!string.IsNullOrEmpty(tag) && Tags.Contains(tag, StringComparer.OrdinalIgnoreCase))
                        {
                            _updateTags = true;
                            Tags.Remove(tag);
                            if (EditorState.IsLibraryView)
                            {
                                _controller.RemoveTagFromCurrentlySelectedLibraryItems(tag);
                                _updateTags = false;
                            }
                            // Refreshing lets the removed tag show again in the filtered list of
                            // known tags.
                            AllTagsView.Refresh();
                        }
                    })));
            }
        }

        private ICommand _clearFilterCommand;
        public ICommand ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand ??
                    (_clearFilterCommand = new RelayCommand(() => { AllTagsFilter = string.Empty; }));
            }
        }

        private RelayCommand _editTagsCommand;
        public RelayCommand EditTagsCommand
        {
            get
            {
                // Opening goes through TagsPopupIsOpen so the controller saves items first; the
                // command can run only while TagsEnabled is true.
                return _editTagsCommand ??
                    (_editTagsCommand = new RelayCommand(() => { TagsPopupIsOpen = true; },
                        () => EditorState.TagsEnabled));
            }
        }

        private RelayCommand _writeTagsToFiles;
        public RelayCommand WriteTagsToFiles
        {
            get
            {
                return _writeTagsToFiles ??
                    (_writeTagsToFiles = new RelayCommand(() =>
                    {
                        // Nothing is written unless an add or delete outside library view left
                        // changes unsaved.
                        if (_updateTags)
                        {
                            ClearFilterCommand.Execute(null); // Force refresh of availability on all tags list
                            // If UpdateTags replaced Tags while changes were pending, the list
                            // cached before that replacement is written instead of the current
                            // one; then the flag, the cache flag and the cache are all reset.
                            _controller.WriteTagsToCurrentlySelectedLibraryItems(_tagsAreCached? _cachedTags : Tags.ToList());
                            _updateTags = false;
                            _tagsAreCached = false;
                            _cachedTags.Clear();
                        }
                    }));
            }
        }

        public void UpdateTags(List<string> tags)
        { 
            if (_updateTags && !_cachedTags.Any()) // Don't overwrite cached reference unless already cleared.
            {
                _cachedTags = Tags.ToList(); 
                _tagsAreCached = true;
            }
            // A null list just clears Tags.
            Tags.Clear();
            if (tags != null)
            {
                // Null tags and tags containing a colon are skipped; e.g. ["a", "x:y", null]
                // leaves only "a".
                foreach (var tag in tags.Where(t => t != null && !t.Contains(':')))
                {
                    Tags.Add(tag);
                }
            }
            // Refresh so tags now in Tags leave the known tags view and tags no longer in Tags
            // come back.
            AllTagsView.Refresh();
        }
    
        public void UpdateAllTags(List<string> tags)
        {
            // AllTags is cleared first, so a store reporting NotWorking leaves it empty.
            AllTags.Clear();
            if (_libraryStore.Status == LibraryStoreStatus.NotWorking)
            {
                return;
            }
            try
            {
                // The using block disposes the reader even when reading throws.
                using (var rdr = _libraryStore.Database.Query(_tagsQuery.BuildSqlString()).ExecuteReader())
                {
                    // Column ordinals are looked up once by name and reused for each row.
                    int readerKeywordsOrdinal = rdr.GetOrdinal("SYSTEM.KEYWORDS");
                    int readerChaperOrdinal = rdr.GetOrdinal("Chapter");

                    while (rdr.Read())
                    {
                        // A null keywords column leaves hasKeywords false, so that row adds no
                        // tag.
                        string keywordsField = "";
                        bool hasKeywords = false;
                        if (!rdr.IsDBNull(readerKeywordsOrdinal))
                        {
                            keywordsField = rdr.GetString(readerKeywordsOrdinal);
                            hasKeywords = true;
                        }

                        int chapterCount = 0;
                        //not all document have chapters
                        if (!rdr.IsDBNull(readerChaperOrdinal))
                        {
                            // its possible to have empty chapter string.  OleDbDataReaders
                            // must loop through chapters before their df allows the next read.
                            // if there are any problems with the reader then this 
                            // has to turn into it's 'for' loop. 
                            using (var chapters = rdr.GetData(readerChaperOrdinal))
                            {
                                while(chapters.Read())
                                {
                                    chapterCount++;
                                }
                            }
                            
                        }
                      
                        // A keyword is kept only when TagPrefix reports no prefix, and the parsed
                        // value rather than the raw field is added.
                        if (hasKeywords && TagPrefix.FromString(keywordsField, out var value) == TagPrefix.None)
                        {
                            tags.Add(value);
                        }
                    }

                    // The caller's list keeps its earlier entries plus each tag found, and all of
                    // them are copied into AllTags in that order.
                    tags?.ForEach(x => AllTags.Add(x));
                }
            }
            catch (Exception)
            {
                //eh. swallow grossness here, we shouldnt be throwing exceptions but do during quitting
                // library store.
            }
        }
    }
}
