/*
 * Keeps the editor's tray of open files as an observable list of item view models in Model, and
 * serves as the tray API the controller calls to add, move, select, pin, rename and remove items
 * by file path. User commands built in the constructor route back into the controller, which can
 * in turn call the public methods here to change the list. Selection changes are funnelled through
 * OnSelectedItemsChanged, deferred on the UI dispatcher and muted while a bulk close runs.
 * _hiddenItems is shared state: one pair of calls hides and restores items, another saves copies
 * across a library move and re-adds them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CodeGeneration.Classification;
using EditorDotNet.BottomPanel.Tray.Controls;
using EditorDotNet.CombineImages;
using EditorDotNet.CombineVideos;
using EditorDotNet.DetailsView;
using EditorDotNet.TopPanel.Menu;
using EditorDotNet.Utils;
using Library;
using Library.Moving;
using EditorDotNet.Commands;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Settings;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNetRes;
using WPFCommonControls;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;

namespace EditorDotNet.BottomPanel.Tray
{
    /// <summary>
    /// Registered for three tray interfaces. Path lookups go through GetItemByPath, so paths match
    /// without regard to case and the first match wins.
    /// </summary>
    [DependencyResolution(typeof(ITray))]
    [DependencyResolution(typeof(ITrayInterop))]
    [DependencyResolution(typeof(ITrayToolTipBuilder))]
    [CodeClassification(owner: CodeClassification.SE, crapReasoning: CodeClassification.Completed)]
    internal sealed class TrayManager : ITray, ITrayInterop, ITrayToolTipBuilder, IOpenLibraryFileHandler
    {
        /// <summary>
        /// Auto-close only takes items that are idle for strictly more than this many hours, unless
        /// the caller asks to ignore interaction time.
        /// </summary>
        private const int MinHoursToAutoClose = 1;
        /// <summary>
        /// Holds items taken out of Model.Items. HideVideosAndUnselectedImages fills it until
        /// RestoreHiddenItems puts them back. PrepareLibraryMove fills it with copies until
        /// RestoreSavedTrayItems re-adds them. Each restoring call clears it.
        /// </summary>
        private readonly List<TrayItemViewModel> _hiddenItems = new List<TrayItemViewModel>();
        private readonly ITrayController _controller;
        private readonly IFileAccessor _fileAccessor;
        private readonly IRegistryConfig _registry;
        private readonly IFeatureSwitch _featureSwitch;
        private readonly ILibraryStore _libraryStore;
        private readonly IDispatcher _uiThreadDispatcher;
        private readonly IMessageBoxFactory _messageBoxFactory;
        private readonly ICombineVideos _combineVideos;
        private readonly ITrackerbirdController _trackerbird;
        private readonly IAppSettingsProvider _appSettingsProvider;
        /// <summary>
        /// True only while a controller bulk close runs, so OnSelectedItemsChanged ignores the
        /// selection events raised during that close.
        /// </summary>
        private bool _closingItems;
        /// <summary>
        /// Filled from the feature switch on the first read of IsShowDebugToolTipEnabled and reused
        /// after that.
        /// </summary>
        private bool? _isShowDebugToolTipEnabled;
        /// <summary>
        /// Path last handed to the controller as the selected item. A single selection with the
        /// same path does not load it again.
        /// </summary>
        private string _lastSelectedFilePath = string.Empty;

        public TrayViewModel Model { get; }

        public TrayManager(ITrayController controller,
            IFileAccessor fileAccessor,
            EditorStateManager editorState,
            ICombineImagesController combineImagesController,
            IEditorMenuController menuController,
            IRegistryConfig registry,
            IDetailsView details,
            ICommandHistory commandHistory,
            IParentWindowWrapper parentWindow,
            IFeatureSwitch featureSwitch,
            ILibraryStore libraryStore,
            IMessageBoxFactory messageBoxFactory,
            ICombineVideos combineVideos,
            ITrackerbirdController trackerbird,
            IAppSettingsProvider appSettingsProvider,
            IDispatcher uiThreadDispatcher)
        {
            _controller = controller;
            _fileAccessor = fileAccessor;
            _registry = registry;
            _featureSwitch = featureSwitch;
            _libraryStore = libraryStore;
            _messageBoxFactory = messageBoxFactory;
            _combineVideos = combineVideos;
            _trackerbird = trackerbird;
            _appSettingsProvider = appSettingsProvider;
            _uiThreadDispatcher = uiThreadDispatcher;

            // The second delegate of each command is its can-execute check. For example,
            // close-non-selected is enabled only when not every item is selected, and
            // combine-videos only when more than one item is selected and all of them are videos.
            Model = new TrayViewModel(editorState,
                                      registry,
                                      commandHistory,
                                      parentWindow)
            {
                ToggleTrayCommand = new RelayCommand(ToggleTray),
                CloseItemCommand = new RelayCommand<TrayItemViewModel>(item => CloseItem(item)),
                OpenIfClosedCommand = new RelayCommand(OpenTrayIfClosed),
                CloseSelectedItemsCommand = new RelayCommand(() => CloseItems(GetSelectedItems())),
                CloseAllItemsCommand = new RelayCommand(() => CloseItemsAndShowPinWarning(GetItems()),
                                                        () => Model.Items.Any()),
                CloseNonSelectedItemsCommand = new RelayCommand(
                    () => CloseItemsAndShowPinWarning(
                        Model.Items.Except(Model.SelectedItems).ToList().Cast<TrayItemInterop>().ToList()),
                    () => Model.SelectedItems.Count != Model.Items.Count),
                CloseAllButPinnedCommand =
                    new RelayCommand(
                        () =>
                        {
                            // Everything outside Model.PinnedItems is closed without the
                            // pinned-items prompt. The command is enabled only while TrayPinIndex
                            // differs from the item count.
                            CloseItems(Model.Items.Except(Model.PinnedItems)
                                .ToList()
                                .Cast<TrayItemInterop>()
                                .ToList());
                        },
                        () => Model.TrayPinIndex != Model.Items.Count),
                DeleteSelectedItemsCommand = new RelayCommand(() => FreezeSelectionAndExecute(DeleteItems)),
                CombineImagesCommand = new RelayCommand(
                        () => FreezeSelectionAndExecute(combineImagesController.DetermineCombineImageDisplay),
                        () => editorState.CanCombineImages),
                ShowLibraryCommand = new RelayCommand(
                        () => menuController.ShowLibrary(CommandSource.TrayButton)),
                ShowDetailsCommand = new RelayCommand(
                        details.ShowCurrentDocumentDetails,
                        () => Model.SelectedItems.Count == 1),
                DuplicateSelectedItemCommand =
                    new RelayCommand(menuController.FileDuplicate, menuController.FileDuplicateEnabled),
                RenameSelectedItemCommand = new RelayCommand(
                        () => FreezeSelectionAndExecute(() =>
                        {
                            // Rename runs with the selection frozen and uses the first selected
                            // item, which the can-execute check makes the only one.
                            editorState.RenameSelected(Model.SelectedItems[0].FilePath);
                        }),
                        () => Model.SelectedItems.Count == 1),
                CopySelectedItemCommand = new RelayCommand(
                        CopySelectedItem,
                        () => Model.SelectedItems.Count == 1),
                OpenSelectedItemFileLocationCommand = new RelayCommand(
                        OpenFileLocation,
                        () => Model.SelectedItems.Count == 1),
                CreateVideoFromImagesCommand = new RelayCommand(_controller.CreateVideoFromImages,
                        _controller.CreateVideoFromImagesEnabled),
                CombineVideosCommand = new RelayCommand(async () => await CombineSelectedVideos(),
                        () => Model.SelectedItems.All(i => i.ItemType == TrayItemType.Video) && Model.SelectedItems.Count > 1),
                PinSelectedItemCommand = new RelayCommand(() => PinItems(GetSelectedItems(), true), CanPinSelected),
                UnpinSelectedItemCommand = new RelayCommand(() => UnpinItems(GetSelectedItems(), true), CanUnpinSelected),
                TogglePinButton = new RelayCommand<TrayItemViewModel>(item =>
                {
                    TogglePinButton(item);
                })
            };

            // Every selection change, including one made through the methods below, reaches the
            // controller through this handler.
            Model.SelectedItems.CollectionChanged += OnSelectedItemsChanged;
            // Combine results arrive through this event, not from the awaited dialog call.
            _combineVideos.CombineVideosCompleted += OnCombineVideosCompleted;
        }

        #region combine videos

        /// <summary>
        /// Pauses the video session, then opens the combine dialog with the selected paths in
        /// SelectedItems order. The combined file is added later by OnCombineVideosCompleted.
        /// </summary>
        public async Task CombineSelectedVideos()
        {
            _controller.PauseVideoSession();

            var videosToCombine = Model.SelectedItems.Select(i => i.FilePath).ToList();
            await _combineVideos.ShowCombineVideosDialog(videosToCombine);
        }

        private void OnCombineVideosCompleted(object sender, CombineVideosResultEventArgs e)
        {
            // Only a completed combine adds anything; other statuses are ignored.
            if (e.Status == CombineVideosStatus.Completed)
            {
                Model.CommandHistory.HaveRunCombineVideos = true;

                // Add and select are queued together on the UI dispatcher, so they run in that
                // order after this handler returns.
                _uiThreadDispatcher.BeginInvoke(new Action(() =>
                {
                    _controller.AddItem(e.FilePath, false, -1);
                    SelectItemWithPath(e.FilePath);
                }));
            }
        }

        #endregion combine videos

        #region Closing Items

        private void CloseItem(TrayItemInterop item)
        {
            // Closes through the controller by path; the tray list is not changed here.
            _controller.CloseItem(item.FilePath);
        }

        /// <summary>
        /// Sets _closingItems around the controller's bulk close so selection events raised during
        /// it are ignored. If anything is still selected afterwards, the handler is replayed once
        /// with null arguments so the controller sees the final selection.
        /// </summary>
        private void CloseItems(List<TrayItemInterop> items)
        {
            _closingItems = true;
            _controller.CloseItems(items);
            _closingItems = false;

            // The null event args are handled by the null-conditional check on OldItems inside the
            // handler.
            if (Model.SelectedItems.Any())
            {
                OnSelectedItemsChanged(null, null);
            }
        }

        /// <summary>
        /// Pinned selected items are unpinned in place, without moving, before the controller
        /// deletes the selection.
        /// </summary>
        private void DeleteItems()
        {
            foreach (var item in GetSelectedItems())
            {
                if (item.IsPinned)
                {
                    UnpinItem(item.FilePath, false);
                }
            }

            _controller.DeleteSelectedItems();
        }

        #endregion Closing Items

        /// <summary>
        /// Wraps the action with FreezeSelection and UnfreezeSelection. The callers pass actions
        /// that work on the current selection: delete, combine images and rename.
        /// </summary>
        private void FreezeSelectionAndExecute(Action action)
        {
            Model.FreezeSelection();
            action();
            Model.UnfreezeSelection();
        }

        #region Item Context Menu

        /// <summary>
        /// Uses only the first selected item. Nothing happens when nothing is selected.
        /// </summary>
        private void OpenFileLocation()
        {
            var item = Model.SelectedItems.FirstOrDefault();
            if (item != null)
            {
                NativeMethods.OpenFolderAndSelectItemInExplorer(item.FilePath);
            }
        }

        private void CopySelectedItem()
        {
            var item = Model.SelectedItems.FirstOrDefault();
            if (item != null)
            {
                _controller.CopyItem(item.FilePath, item.ItemType);
                // Refreshing the interaction time keeps a just-copied item out of time-based
                // auto-close for at least MinHoursToAutoClose.
                item.LastInteractionTime = DateTime.Now;
            }
        }

        #endregion Item Context Menu

        #region Selecting Items

        /// <summary>
        /// Returns at once during a bulk close. Otherwise it queues the work on the UI dispatcher,
        /// so it reads the selection after the collection change completes. With one item selected,
        /// a new path is loaded through the controller; the same path only reports a count change,
        /// and only when the event removed items. With several items selected, only the count
        /// change is reported. With none selected, nothing is sent.
        /// </summary>
        private void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_closingItems)
                return;

            _uiThreadDispatcher.BeginInvoke(new Action(() =>
            {
                if (Model.SelectedItems.Count == 1)
                {
                    var filename = Model.SelectedItems[0].FilePath;
                    if (filename != _lastSelectedFilePath)
                    {
                        _lastSelectedFilePath = filename;
                        // Captured before the controller call. Focus is put back afterwards only
                        // if it was on a tray list box item.
                        var previousFocus = Keyboard.FocusedElement;

                        // Disable the tray while the view is changing (prevents item switching being spammed)
                        Model.TrayEnabled = false;

                        _controller.OnTrayItemSelected(filename);

                        Model.TrayEnabled = true;

                        if (previousFocus is TrayListBoxItem)
                        {
                            Keyboard.Focus(previousFocus);
                        }
                    }
                    else if (e?.OldItems?.Count > 0)
                    {
                        // This is the case where a Shift-click operation ends at the same item that is already selected.
                        _controller.OnNumberOfSelectedItemsChanged();
                    }
                }
                else if (Model.SelectedItems.Count > 1)
                {
                    _controller.OnNumberOfSelectedItemsChanged();
                }
            }));
        }

        #endregion Selecting Items

        private TrayItemViewModel GetItemByPath(string filePath)
        {
            // Uses an ordinal comparison that ignores case. Returns null when no item has the
            // path.
            return Model.Items.FirstOrDefault(x => x.FilePath.Equals(filePath, StringComparison.OrdinalIgnoreCase));
        }

        #region ITray methods

        /// <summary>
        /// Reads visibility from the controller's config. The stored registry integer is cast
        /// straight to TrayThumbnailSize.
        /// </summary>
        public void Initialize()
        {
            Model.IsTrayVisible = _controller.GetIsTrayVisibleFromConfig();
            Model.TrayThumbSize = (TrayThumbnailSize)_registry.GetValue(IntItem.TrayThumbSize);
        }

        /// <summary>
        /// Returns false when the path is not in the tray, so the caller can tell that the duration
        /// was not stored.
        /// </summary>
        public bool SetVideoDuration(string filePath, int seconds)
        {
            var item = GetItemByPath(filePath);
            if (item != null)
            {
                item.UpdateVideoDuration(seconds);

                return true;
            }

            return false;
        }

        /// <summary>
        /// New items get the current time as their last interaction. targetIndex counts from the
        /// pin boundary, or is -1 to append; AddItemToTray applies it.
        /// </summary>
        public int AddNewItemToTray(string filePath, bool autoSaved, TrayItemType itemType, int targetIndex, bool isPinned)
        {
            bool showFileType = ShouldShowFileType(filePath);
            var item = new TrayItemViewModel(
                filePath,
                autoSaved,
                showFileType,
                isPinned,
                itemType,
                this)
            {
                LastInteractionTime = DateTime.Now,
            };

            return AddItemToTray(item, targetIndex);
        }

        /// <summary>
        /// Restores an item with its saved timestamp, parsed with the invariant culture. A string
        /// DateTime.Parse cannot read throws FormatException. The item is always appended.
        /// </summary>
        public int AddOldItemToTray(string filePath, bool autoSaved, TrayItemType itemType, string timeStamp, bool isPinned)
        {
            bool showFileType = ShouldShowFileType(filePath);
            var item = new TrayItemViewModel(
                filePath,
                autoSaved,
                showFileType,
                isPinned,
                itemType,
                this)
            {
                LastInteractionTime = DateTime.Parse(timeStamp, System.Globalization.CultureInfo.InvariantCulture),
            };

            return AddItemToTray(item, -1);
        }

        /// <summary>
        /// Returns -1 for an unknown path, otherwise the index the item ends up at. newIndex is
        /// read as a position in the list before removal, so a forward move is decremented. For
        /// example, an item at 1 with newIndex 4 becomes Move(1, 3) and lands just before the item
        /// that was at 4. A backward move, from 5 to 2, stays Move(5, 2).
        /// </summary>
        public int MoveItem(string filePath, int newIndex)
        {
            var item = GetItemByPath(filePath);

            if (item == null)
                return -1;

            int oldIndex = Model.Items.IndexOf(item);

            if (oldIndex < newIndex)
            {
                newIndex--;
            }

            if (oldIndex != newIndex)
            {
                Model.Items.Move(oldIndex, newIndex);
            }

            return newIndex;
        }

        /// <summary>
        /// Returns -1 without adding when the file does not exist. Non-image items get their
        /// duration from the controller first. The index is Items.Count for -1; otherwise it is
        /// TrayPinIndex plus targetIndex, bounded by Clamp to 0..Count. With pin index 2, target 3
        /// and 4 items, 5 becomes 4. Pinned items ignore this index: they are inserted at
        /// TrayPinIndex and added to PinnedItems.
        /// </summary>
        private int AddItemToTray(TrayItemViewModel item, int targetIndex)
        {
            if (!_fileAccessor.Exists(item.FilePath))
                return -1;

            if (item.ItemType != TrayItemType.Image)
            {
                int durationInSeconds = _controller.GetDurationInSeconds(item.FilePath);
                item.UpdateVideoDuration(durationInSeconds);
            }

            int index;

            if (targetIndex == -1)
            {
                index = Model.Items.Count;
            }
            else
            {
                index = (Model.TrayPinIndex + targetIndex).Clamp(0, Model.Items.Count);
            }

            if (item.IsPinned)
            {
                Model.Items.Insert(Model.TrayPinIndex, item);
                Model.PinnedItems.Add(item);
            }
            else
            {
                Model.Items.Insert(index, item);
            }

            if (Model.EditorState.IsViewVisible)
            {
                // When the editor view is visible, pending UI messages are processed before the
                // index is returned.
                UIMessageProcessor.DoEvents();
            }

            return index;
        }

        public bool SelectItemWithPath(string filePath)
        {
            var item = GetItemByPath(filePath);
            return SelectItem(item);
        }

        /// <summary>
        /// Out-of-range indexes return false, and so does any index on an empty tray.
        /// </summary>
        public bool SelectItemByIndex(int index)
        {
            if (index >= 0 && index < Model.Items.Count)
            {
                var item = Model.Items[index];
                return SelectItem(item);
            }

            return false;
        }

        /// <summary>
        /// Replaces the selection with the items found for the given paths, in the given order.
        /// Unknown paths are skipped. Each Add raises its own selection change.
        /// </summary>
        public void SelectMultipleItems(List<string> itemPaths)
        {
            Model.SelectedItems.Clear();

            foreach (var index in itemPaths.Select(GetItemByPath)
                .Where(x => x != null))
            {
                Model.SelectedItems.Add(index);
            }
        }

        /// <summary>
        /// On an empty tray, FirstOrDefault gives null, so SelectItem returns false; the result is
        /// discarded.
        /// </summary>
        public void SelectFirstItem()
        {
            var firstItem = Model.Items.FirstOrDefault();
            SelectItem(firstItem);
        }

        /// <summary>
        /// Returns true when the item ends up as the only selection. Clearing and re-adding is
        /// skipped if it already is, so a no-op raises no selection events.
        /// </summary>
        private bool SelectItem(TrayItemViewModel item)
        {
            // Item not found
            if (item == null)
                return false;

            // Don't need to modify the list if the item is already the single selection
            if (Model.SelectedItems.Contains(item) && Model.SelectedItems.Count == 1)
                return true;

            Model.SelectedItems.Clear();
            Model.SelectedItems.Add(item);
            return true;
        }

        /// <summary>
        /// Clears the context menu selection, then removes the item from Items and SelectedItems.
        /// PinnedItems is not touched here.
        /// </summary>
        public bool RemoveItem(string filePath)
        {
            var item = GetItemByPath(filePath);

            if (item == null)
                return false;

            Model.ClearContextMenuSelection();

            Model.Items.Remove(item);
            Model.SelectedItems.Remove(item);

            return true;
        }

        /// <summary>
        /// Works out which item to select after the removal, using indexes taken before the list
        /// shrinks. If the removed item was the selected one, or nothing was selected, the item
        /// before it is chosen. Removing C at 2 from A,B,C,D selects B, and removing the first item
        /// selects the new first item. If the removed item lies before the selection, the index
        /// drops by one so the same item stays selected: with D selected at 3, removing B gives 2,
        /// which is still D.
        /// </summary>
        public bool RemoveItemAndSelectNextActive(string filePath)
        {
            var item = GetItemByPath(filePath);

            if (item == null)
                return false;

            // Unpinned in place first, so the item leaves PinnedItems before it leaves the list.
            if (item.IsPinned)
            {
                UnpinItem(item.FilePath, false);
            }

            Model.ClearContextMenuSelection();

            var newIndex = Model.Items.IndexOf(item);
            var selectedIndex = Model.SelectedItems.Any() ? Model.Items.IndexOf(Model.SelectedItems[0]) : -1;

            if (selectedIndex == newIndex || selectedIndex == -1)
            {
                selectedIndex = newIndex;

                if (selectedIndex > 0)
                {
                    selectedIndex--;
                }
            }
            else if (newIndex < selectedIndex)
            {
                selectedIndex--;
            }

            Model.Items.Remove(item);
            Model.SelectedItems.Remove(item);

            if (selectedIndex >= 0 && selectedIndex < Model.Items.Count)
            {
                SelectItem(Model.Items[selectedIndex]);
            }
            return true;
        }

        /// <summary>
        /// Unknown paths are ignored.
        /// </summary>
        public void SetModifiedFlag(string filePath, bool modified)
        {
            var item = GetItemByPath(filePath);
            if (item != null)
            {
                item.Modified = modified;
            }
        }

        public int GetNumberOfItems()
        {
            return Model.Items.Count;
        }

        public int GetNumberOfSelectedItems()
        {
            return Model.SelectedItems.Count;
        }

        /// <summary>
        /// Index of the first selected item only, or -1 when nothing is selected.
        /// </summary>
        public int GetSelectedItemIndex()
        {
            var item = Model.SelectedItems.FirstOrDefault();

            return item != null ? Model.Items.IndexOf(item) : -1;
        }

        public bool IsItemInTray(string filePath)
        {
            return GetItemByPath(filePath) != null;
        }

        public bool IsItemModified(string filePath)
        {
            // Returns false for unknown paths as well as for unmodified items.
            return GetItemByPath(filePath)?.Modified ?? false;
        }

        public int GetItemIndex(string filePath)
        {
            var item = GetItemByPath(filePath);

            return item == null ? -1 : Model.Items.IndexOf(item);
        }

        public void DeselectAll()
        {
            Model.SelectedItems.Clear();
        }

        /// <summary>
        /// When the new path already belongs to another tray item, the renamed item takes over that
        /// item's slot. Its old slot is removed if the item was autosaved, or else filled with a
        /// copy built from it. newIndex is looked up after that removal because RemoveAt shifts
        /// later indexes. Whenever the old path is found, the item then takes the new path and its
        /// file-type flag is recomputed.
        /// </summary>
        public void UpdateFilePath(string oldPath, string newPath)
        {
            var oldItem = GetItemByPath(oldPath);
            var existingItemWithNewPath = GetItemByPath(newPath);

            if (oldItem != null && existingItemWithNewPath != null && oldItem != existingItemWithNewPath)
            {
                // Captured before the list changes. Only a sole selection is restored afterwards.
                bool selected = Model.SelectedItems.Contains(oldItem) && Model.SelectedItems.Count == 1;
                var oldIndex = Model.Items.IndexOf(oldItem);

                if (oldItem.AutoSaved)
                {
                    Model.Items.RemoveAt(oldIndex);
                }
                else
                {
                    var shallowClone = new TrayItemViewModel(oldItem);
                    Model.Items[oldIndex] = shallowClone;
                }

                var newIndex = Model.Items.IndexOf(existingItemWithNewPath);
                Model.Items[newIndex] = oldItem;

                if (selected)
                {
                    SelectItem(oldItem);
                }
            }

            oldItem?.UpdateFilePath(newPath);
            oldItem?.SetShouldShowFileType(ShouldShowFileType(newPath));
        }

        /// <summary>
        /// Unknown paths are ignored. The file-type flag is refreshed along with the autosave
        /// state.
        /// </summary>
        public void UpdateAutoSaved(string filePath, bool autoSaved)
        {
            var item = GetItemByPath(filePath);
            item?.SetIsAutoSaved(autoSaved);
            item?.SetShouldShowFileType(ShouldShowFileType(filePath));
        }

        public void UpdateDimensions(string filePath, int width, int height)
        {
            GetItemByPath(filePath)?
                .UpdateDimensions(width, height);
        }

        public void UpdateNbSubItems(string filePath, int nbSubItems)
        {
            GetItemByPath(filePath)?.UpdateNbSubItems(nbSubItems);
        }

        public void UpdateThumbnail(string filePath, IntPtr bitmapHandle, bool success)
        {
            // bitmapHandle and success are handed to the item unchanged. Unknown paths are
            // ignored.
            GetItemByPath(filePath)?.SetThumbnail(bitmapHandle, success);
        }

        /// <summary>
        /// Marks the item as recently used, so AutoCloseItems skips it for at least
        /// MinHoursToAutoClose unless interaction time is ignored.
        /// </summary>
        public void NotifyItemInteractedWith(string filePath)
        {
            var item = GetItemByPath(filePath);
            if (item != null)
            {
                item.LastInteractionTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Flips visibility, then tells the controller the new value.
        /// </summary>
        public void ToggleTray()
        {
            Model.IsTrayVisible = !Model.IsTrayVisible;

            _controller.OnTrayVisibleChanged(Model.IsTrayVisible);
        }

        public void OpenTrayIfClosed()
        {
            if (!Model.IsTrayVisible)
            {
                ToggleTray();
            }
        }

        /// <summary>
        /// Moves every non-image item to _hiddenItems, plus every unselected image when more than
        /// one item is selected. Candidates are gathered in a first pass because Items cannot
        /// change while it is enumerated. Hidden pinned items also leave PinnedItems. Afterwards a
        /// single item is selected. It is the first remaining item when selectFirst is set, or when
        /// the earlier first selection is gone. Otherwise it is that earlier item. With no items
        /// left, nothing is selected.
        /// </summary>
        public void HideVideosAndUnselectedImages(bool selectFirst)
        {
            foreach (var item in Model.Items)
            {
                if (item.ItemType != TrayItemType.Image ||
                    (Model.SelectedItems.Count > 1 && !Model.SelectedItems.Contains(item)))
                {
                    _hiddenItems.Add(item);
                    continue;
                }
            }

            foreach (var item in _hiddenItems)
            {
                if (item.IsPinned)
                {
                    Model.PinnedItems.Remove(item);
                }

                Model.Items.Remove(item);
            }

            var previousItem = Model.SelectedItems.FirstOrDefault();
            Model.SelectedItems.Clear();

            if (Model.Items.Any())
            {
                if (selectFirst || previousItem == null || !Model.Items.Contains(previousItem))
                {
                    Model.SelectedItems.Add(Model.Items.First());
                }
                else
                {
                    Model.SelectedItems.Add(previousItem);
                }
            }
        }

        /// <summary>
        /// Pinned items go back at TrayPinIndex and rejoin PinnedItems. Others are appended to the
        /// end, so their former positions are not kept. The hidden list is then emptied.
        /// </summary>
        public void RestoreHiddenItems()
        {
            foreach (var item in _hiddenItems)
            {
                if (item.IsPinned)
                {
                    Model.Items.Insert(Model.TrayPinIndex, item);
                    Model.PinnedItems.Add(item);
                }
                else
                {
                    Model.Items.Add(item);
                }
            }

            _hiddenItems.Clear();
        }

        /// <summary>
        /// Saves a copy of every item into _hiddenItems, then closes all items through the
        /// controller. If any item still in the tray matches a saved path and is modified, the
        /// copies are discarded and false is returned to cancel the move. On true, the copies stay
        /// in _hiddenItems for RestoreSavedTrayItems.
        /// </summary>
        public bool PrepareLibraryMove()
        {
            foreach (var item in Model.Items)
            {
                //Save a copy of all the items in the tray
                var itemCopy = new TrayItemViewModel(item);

                _hiddenItems.Add(itemCopy);
            }

            CloseAllItems();

            //If the tray had items check to see if any of the original items still are in the tray and modified in which case cancel the library move.  If the file was just updated do not cancel.
            if (Model.Items.Count > 0)
            {
                foreach (var item in Model.Items)
                {
                    // Path comparison here is exact and case-sensitive, unlike GetItemByPath.
                    if (_hiddenItems.Exists(x => x.FilePath == item.FilePath) && item.Modified == true)
                    {
                        _hiddenItems.Clear();
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Re-adds the copies saved by PrepareLibraryMove, appending each one. When the library
        /// directory changed, each copy's modified flag is cleared. Copies that were library files
        /// directly in the old directory are pointed at the same file name in the new one. Both
        /// directory comparisons are exact strings. AddItemToTray drops copies whose file no longer
        /// exists. Non-autosaved paths go to the controller for a thumbnail refresh. Finally the
        /// list is cleared and the first item is selected.
        /// </summary>
        public void RestoreSavedTrayItems(string oldLibraryDirectory)
        {
            string newLibraryDirectory = _libraryStore.LibraryDirectory;

            List<string> refreshItemList = new List<string>();
            foreach (var item in _hiddenItems)
            {
                string itemDirectory = Path.GetDirectoryName(item.FilePath);

                if (!oldLibraryDirectory.Equals(newLibraryDirectory))
                {
                    item.Modified = false;

                    if (itemDirectory.Equals(oldLibraryDirectory) && LibraryUtils.IsLibraryFile(item.FilePath))
                    {
                        string updatedFilePath = Path.Combine(newLibraryDirectory, Path.GetFileName(item.FilePath));

                        item.UpdateFilePath(updatedFilePath);
                    }
                }

                if (!item.AutoSaved)
                {
                    refreshItemList.Add(item.FilePath);
                }

                AddItemToTray(item, -1);

                _controller.ForceThumbnailUpdate(refreshItemList);
            }

            _hiddenItems.Clear();

            SelectFirstItem();
        }

        /// <summary>
        /// Does nothing while the tray holds no more than TrayMaxItemCount items. Otherwise it
        /// closes the excess, oldest interaction first, from eligible items only. An eligible item
        /// is not at doNotCloseIndex, is unmodified, unpinned and unselected, and is idle past
        /// MinHoursToAutoClose unless ignoreInteractionTime is set. With a limit of 10 and 13
        /// items, up to 3 are closed; if only 2 are eligible, 11 remain.
        /// </summary>
        public void AutoCloseItems(bool ignoreInteractionTime, int doNotCloseIndex = -1)
        {
            int maxItemCount = _appSettingsProvider.Settings.TrayMaxItemCount;

            if (Model.Items.Count <= maxItemCount)
            {
                return;
            }

            var itemsToClose = Model.Items.Where((x, index) => index != doNotCloseIndex
                                                               && !x.Modified
                                                               && !x.IsPinned
                                                               && !Model.SelectedItems.Contains(x)
                                                               && (ignoreInteractionTime || (DateTime.Now - x.LastInteractionTime).TotalHours > MinHoursToAutoClose))
                                    .OrderBy(x => x.LastInteractionTime)
                                    .ToList();


            // The excess is computed once from the counts taken before any close.
            int numItemsToClose = Model.Items.Count - maxItemCount;
            while (numItemsToClose > 0 && itemsToClose.Any())
            {
                var itemToClose = itemsToClose.First();
                _controller.CloseItem(itemToClose.FilePath);
                numItemsToClose--;
                itemsToClose.Remove(itemToClose);
            }
        }

        #endregion ITray methods

        #region Pinning Items

        /// <summary>
        /// Pins or unpins each item by path, in list order. With move set, each item is first moved
        /// to the pin boundary.
        /// </summary>
        private void PinItems(List<TrayItemInterop> items, bool move)
        {
            foreach (var item in items)
            {
                PinItem(item.FilePath, move);
            }
        }

        private void UnpinItems(List<TrayItemInterop> items, bool move)
        {
            foreach (var item in items)
            {
                UnpinItem(item.FilePath, move);
            }
        }

        /// <summary>
        /// The toggle always moves the item to the pin boundary when its state changes.
        /// </summary>
        private void TogglePinButton(TrayItemInterop item)
        {
            if (item.IsPinned)
            {
                UnpinItem(item.FilePath, true);
            }
            else
            {
                PinItem(item.FilePath, true);
            }
        }

        #region ITrayInterop methods

        /// <summary>
        /// Unknown paths are ignored. With move set, the item is moved to TrayPinIndex before it is
        /// flagged and added to PinnedItems. A tracking event follows: a lower-cased Extension of
        /// "mp4" or "gif" counts as a video pin, and anything else as an image pin.
        /// </summary>
        public void PinItem(string filePath, bool move)
        {
            var item = GetItemByPath(filePath);
            if (item == null)
            {
                return;
            }

            if (move)
            {
                MoveItem(filePath, Model.TrayPinIndex);
            }

            item.IsPinned = true;
            Model.PinnedItems.Add(item);

            string extension = item.Extension.ToLower();
            if (extension == "mp4" || extension == "gif")
            {
                _trackerbird.TrackEventUnderGroup(TrackerGroup.Pinning, TrackerEvent.PinVideo);
            }
            else
            {
                _trackerbird.TrackEventUnderGroup(TrackerGroup.Pinning, TrackerEvent.PinImage);
            }
        }

        /// <summary>
        /// Mirrors PinItem. The item is optionally moved to TrayPinIndex, then unflagged and
        /// removed from PinnedItems. The tracking event uses the same video/image split.
        /// </summary>
        public void UnpinItem(string filePath, bool move)
        {
            var item = GetItemByPath(filePath);
            if (item == null)
            {
                return;
            }

            if (move)
            {
                MoveItem(filePath, Model.TrayPinIndex);
            }

            item.IsPinned = false;
            Model.PinnedItems.Remove(item);

            string extension = item.Extension.ToLower();
            if (extension == "mp4" || extension == "gif")
            {
                _trackerbird.TrackEventUnderGroup(TrackerGroup.Pinning, TrackerEvent.UnpinVideo);
            }
            else
            {
                _trackerbird.TrackEventUnderGroup(TrackerGroup.Pinning, TrackerEvent.UnpinImage);
            }
        }

        #endregion ITrayInterop methods

        /// <summary>
        /// True only when no selected item is pinned, so an empty selection also gives true.
        /// </summary>
        public bool CanPinSelected()
        {
            foreach (var item in GetSelectedItems())
            {
                if (item.IsPinned)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True only when every selected item is pinned; an empty selection also gives true.
        /// </summary>
        public bool CanUnpinSelected()
        {
            foreach (var item in GetSelectedItems())
            {
                if (!item.IsPinned)
                {
                    return false;
                }
            }

            return true;
        }

        public int GetTrayPinIndex()
        {
            return Model.TrayPinIndex;
        }

        #endregion Pinning Items

        #region ITrayInterop implementations

        /// <summary>
        /// Closes every item without the pinned-items prompt.
        /// </summary>
        public void CloseAllItems()
        {
            CloseItems(GetItems());
        }

        /// <summary>
        /// The prompt matters only when PinnedItems is non-empty. While the warning is enabled, the
        /// user chooses: Yes closes everything passed in, No drops pinned items from the list, and
        /// Cancel closes nothing. Ticking don't-show-again with Yes or No stores that choice. Later
        /// calls then skip the box and close pinned items only if the stored answer was Yes.
        /// </summary>
        private void CloseItemsAndShowPinWarning(List<TrayItemInterop> items)
        {
            bool removeAll = _registry.GetValue(BoolItem.MessageBoxButtonResponse);
            bool showWarning = _registry.GetValue(BoolItem.MessageBoxShowNumber);

            if (Model.PinnedItems.Count > 0)
            {
                if (showWarning)
                {
                    ShowMessageResult result = _messageBoxFactory.ShowMessageBox(MessageBoxType.TrayMultipleWithPinnedItemsClose, true);
                    MessageBoxResponse response = result.MessageBoxResponse;

                    if (result.DontShowAgain && response != MessageBoxResponse.Cancel)
                    {
                        _registry.SetValue(BoolItem.MessageBoxShowNumber, false);
                        _registry.SetValue(BoolItem.MessageBoxButtonResponse, result.MessageBoxResponse == MessageBoxResponse.Yes);
                    }

                    switch (result.MessageBoxResponse)
                    {
                        case MessageBoxResponse.No:
                            items.RemoveAll(x => x.IsPinned);
                            break;
                        case MessageBoxResponse.Cancel:
                            return;
                    }
                }
                else if (!removeAll)
                {
                    items.RemoveAll(x => x.IsPinned);
                }
            }

            CloseItems(items);
        }

        #region ITrayInterop methods

        /// <summary>
        /// Returns a new list, so callers can change it without changing Model; the pin warning
        /// relies on this when it calls RemoveAll.
        /// </summary>
        public List<TrayItemInterop> GetItems()
        {
            return Model.Items.Cast<TrayItemInterop>().ToList();
        }

        public List<TrayItemInterop> GetSelectedItems()
        {
            return Model.SelectedItems.Cast<TrayItemInterop>().ToList();
        }

        public TrayItemInterop GetItem(string filePath)
        {
            return GetItemByPath(filePath);
        }

        /// <summary>
        /// Size taken from the Model's TrayItemRect.
        /// </summary>
        public Size GetTrayItemSize()
        {
            return Model.TrayItemRect.Size;
        }

        #endregion ITrayInterop methods

        #region ITrayToolTipBuilder method

        public bool IsShowDebugToolTipEnabled
        {
            get
            {
                _isShowDebugToolTipEnabled ??= _featureSwitch.IsFeatureEnabled(SwitchedFeature.DebugTrayHoverText);

                return _isShowDebugToolTipEnabled.Value;
            }
        }

        /// <summary>
        /// Builds the name, size and date lines. Dimensions are added only when width and height
        /// are both positive after truncation to int. A debug block with the full path, last
        /// interaction time and autosave state is added when the feature switch is on.
        /// </summary>
        public string GetToolTip(TrayItemViewModel item)
        {
            string toolTip = string.Empty;

            toolTip += string.Format(Resources.TrayToolTipNameLabel, item.FileNameWithExtension) + Environment.NewLine;
            toolTip += string.Format(Resources.TrayToolTipSizeLabel, _controller.GetFormattedFileSize(item.FilePath)) + Environment.NewLine;
            toolTip += string.Format(Resources.TrayToolTipDateLabel, _controller.GetFormattedCreationDate(item.FilePath));

            int width = (int)item.Dimensions.Width;
            int height = (int)item.Dimensions.Height;

            if (width > 0 && height > 0)
            {
                toolTip += Environment.NewLine;
                toolTip += string.Format(Resources.TrayToolTipDimensionsLabel, width, height);
            }

            if (IsShowDebugToolTipEnabled)
            {
                toolTip += Environment.NewLine + "---";
                toolTip += Environment.NewLine + "Full File Path: " + item.FilePath;
                toolTip += $"{Environment.NewLine}Last Interaction Time: {item.LastInteractionTime}";
                toolTip += $"{Environment.NewLine}Autosaved: {item.AutoSaved}";
            }

            return toolTip;
        }

        /// <summary>
        /// The file type is hidden only for a file directly in the library directory whose
        /// extension is an autosave type. Every other file shows it.
        /// </summary>
        private bool ShouldShowFileType(string filePath)
        {
            return !IsInLibraryFolder(filePath) || !IsAutoSaveFileType(filePath);
        }

        /// <summary>
        /// False when the library directory is null or empty. Otherwise it is compared with the
        /// file's parent directory, ignoring case.
        /// </summary>
        private bool IsInLibraryFolder(string filePath)
        {
            string libraryDirectory = _libraryStore.LibraryDirectory;
            return !string.IsNullOrEmpty(libraryDirectory) && libraryDirectory.Equals(Path.GetDirectoryName(filePath), StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsAutoSaveFileType(string filePath)
        {
            // The extension from Path.GetExtension is converted with FileType.FromString. It is
            // then checked against FileType.AutoSaveTypes with a comparer that ignores extension
            // case.
            return FileType.AutoSaveTypes.Contains(FileType.FromString(Path.GetExtension(filePath)), FileTypeComparer.ExtensionIgnoreCase);
        }

        #endregion ITrayToolTipBuilder method
        #endregion ITrayInterop implementations
    }
}
