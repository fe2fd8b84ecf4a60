/*
 * Holds the tray's items, selection, pinned items, thumbnail size and the commands that menus and
 * buttons bind to. Selection has three layers: the ordinary selection, a one-item context-menu
 * selection that replaces it while set, and a frozen snapshot that replaces what is displayed.
 * Changing the thumbnail size recomputes TrayItemRect and writes the size to the registry config.
 * The drag-drop behavior and the insert adorner compute their geometry from that rectangle and the
 * margin constants.
 */
using System.Collections.ObjectModel;
using System.Windows;
using EditorDotNet.Utils;
using EditorDotNet.Commands;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.BottomPanel.Tray
{
    internal sealed class TrayViewModel : ViewModelBase
    {
        private readonly ObservableCollection<TrayItemViewModel> _selectedItems = new ObservableCollection<TrayItemViewModel>();
        private readonly ObservableCollection<TrayItemViewModel> _pinnedItems = new ObservableCollection<TrayItemViewModel>();
        private readonly IRegistryConfig _registry;
        /// <summary>
        /// This is the snapshot taken by FreezeSelection. While it is non-null,
        /// DisplayedSelectedItems returns it whatever the selection does later.
        /// </summary>
        private ObservableCollection<TrayItemViewModel> _frozenSelection;
        /// <summary>
        /// While non-null, this one-item collection is exposed as SelectedItems instead of
        /// _selectedItems, so menu texts and selection-based logic see only that item.
        /// </summary>
        private ObservableCollection<TrayItemViewModel> _contextMenuSelection;
        private bool _trayEnabled = true;
        private bool _isTrayVisible;
        private TrayThumbnailSize _trayThumbSize = TrayThumbnailSize.Medium;
        private Rect _trayItemRect;
        private RelayCommand<TrayThumbnailSize> _setThumbnailSizeCommand;

        /// <summary>
        /// A cell is TrayItemRect.Width plus this gap, e.g. 160 + 8 = 168 at Medium. Drag
        /// hit-testing divides by that cell width and the insert adorner multiplies by it.
        /// </summary>
        public const double TrayItemHorizontalMargin = 8;
        /// <summary>
        /// The insert adorner uses half of this, 8, as the bar's top offset.
        /// </summary>
        public const double TrayItemVerticalMargin = 16;

        public TrayViewModel(EditorStateManager editorState, IRegistryConfig registry, ICommandHistory commandHistory, IParentWindowWrapper parentWindow)
        {
            EditorState = editorState;
            CommandHistory = commandHistory;
            ParentWindow = parentWindow;
            _registry = registry;
            // The pin and unpin texts depend on the selection count, so every change to the
            // ordinary selection re-raises them.
            _selectedItems.CollectionChanged += (s, e) => OnSelectionChanged();
            _pinnedItems.CollectionChanged += (s, e) => OnPropertyChanged(nameof(ShowCloseAllButPinned));

            // Runs with the default Medium size, so TrayItemRect holds 160 x 90 from construction.
            UpdateTrayItemRect();
        }

        private void OnSelectionChanged()
        {
            OnPropertyChanged(nameof(MenuPinText));
            OnPropertyChanged(nameof(MenuUnpinText));
        }

        private void UpdateTrayItemRect()
        {
            // Each step doubles both sides and keeps a 16:9 ratio. Any value outside these three
            // cases leaves the previous rectangle in place.
            switch (_trayThumbSize)
            {
                case TrayThumbnailSize.Small:
                    TrayItemRect = new Rect(0, 0, 80, 45);
                    break;

                case TrayThumbnailSize.Medium:
                    TrayItemRect = new Rect(0, 0, 160, 90);
                    break;

                case TrayThumbnailSize.Large:
                    TrayItemRect = new Rect(0, 0, 320, 180);
                    break;
            }
        }

        public ObservableCollection<TrayItemViewModel> Items { get; } = new ObservableCollection<TrayItemViewModel>();

        public void FreezeSelection()
        {
            // Copies the current selection so later selection changes leave the display unchanged
            // until UnfreezeSelection.
            _frozenSelection = new ObservableCollection<TrayItemViewModel>(SelectedItems);
            OnPropertyChanged(nameof(DisplayedSelectedItems));
        }

        public void UnfreezeSelection()
        {
            _frozenSelection = null;
            OnPropertyChanged(nameof(DisplayedSelectedItems));
        }

        public void SelectForContextMenu(TrayItemViewModel itemVm)
        {
            // An item already in the context selection keeps it. Any other item replaces it, and
            // the dependent properties are re-raised because the exposed collection instance
            // changed.
            if (_contextMenuSelection?.Contains(itemVm) != true)
            {
                _contextMenuSelection = new ObservableCollection<TrayItemViewModel>() { itemVm };
                OnPropertyChanged(nameof(SelectedItems));
                OnPropertyChanged(nameof(DisplayedSelectedItems));
                OnSelectionChanged();
            }
        }

        public void DeselectForContextMenu(TrayItemViewModel itemVm)
        {
            // Clears only when the item being deselected is the context-menu item, so a late
            // deselect of another item leaves the current context selection alone.
            if (_contextMenuSelection?.Contains(itemVm) == true)
            {
                ClearContextMenuSelection();
            }
        }

        public void ClearContextMenuSelection()
        {
            if (_contextMenuSelection != null)
            {
                _contextMenuSelection = null;
                OnPropertyChanged(nameof(SelectedItems));
                OnPropertyChanged(nameof(DisplayedSelectedItems));
                OnSelectionChanged();
            }
        }

        public ObservableCollection<TrayItemViewModel> SelectedItems => _contextMenuSelection ?? _selectedItems;

        public ObservableCollection<TrayItemViewModel> PinnedItems => _pinnedItems;

        public ObservableCollection<TrayItemViewModel> DisplayedSelectedItems => _frozenSelection ?? SelectedItems;

        public EditorStateManager EditorState { get; set; }

        public ICommandHistory CommandHistory { get; }

        public IParentWindowWrapper ParentWindow { get; set; }

        public bool IsTrayVisible
        {
            get => _isTrayVisible;
            set => SetProperty(ref _isTrayVisible, value);
        }

        public bool TrayEnabled
        {
            get => _trayEnabled;
            set => SetProperty(ref _trayEnabled, value);
        }

        public TrayThumbnailSize TrayThumbSize
        {
            get => _trayThumbSize;
            set
            {
                // SetProperty reports whether the value changed, so setting the same size neither
                // recomputes the rectangle nor writes the registry.
                if (SetProperty(ref _trayThumbSize, value))
                {
                    UpdateTrayItemRect();

                    _registry.SetValue(IntItem.TrayThumbSize, (int)value);
                }
            }
        }

        public Rect TrayItemRect
        {
            get => _trayItemRect;
            private set => SetProperty(ref _trayItemRect, value);
        }

        /// <summary>
        /// Reads the first selected item, so it is valid only while the selection is non-empty.
        /// </summary>
        public bool ShowPinItem => SelectedItems[0].IsPinned;

        public bool ShowCloseAllButPinned => PinnedItems.Count > 0;

        /// <summary>
        /// Zero or one selected item gives the singular text; two or more give the plural.
        /// </summary>
        public string MenuPinText => SelectedItems.Count <= 1 ? SnagitCommonDotNetRes.Resources.MenuPinItemText : SnagitCommonDotNetRes.Resources.MenuPinItemsText;

        public string MenuUnpinText => SelectedItems.Count <= 1 ? SnagitCommonDotNetRes.Resources.MenuUnpinItemText : SnagitCommonDotNetRes.Resources.MenuUnpinItemsText;

        public int TrayPinIndex => PinnedItems.Count;

        public RelayCommand ToggleTrayCommand { get; set; }

        public RelayCommand OpenIfClosedCommand { get; set; }

        public RelayCommand<TrayItemViewModel> CloseItemCommand { get; set; }

        public RelayCommand CloseSelectedItemsCommand { get; set; }

        public RelayCommand CloseAllItemsCommand { get; set; }

        public RelayCommand CloseNonSelectedItemsCommand { get; set; }

        public RelayCommand CloseAllButPinnedCommand { get; set; }

        public RelayCommand DeleteSelectedItemsCommand { get; set; }

        public RelayCommand CombineImagesCommand { get; set; }

        public RelayCommand ShowLibraryCommand { get; set; }

        public RelayCommand ShowDetailsCommand { get; set; }

        public RelayCommand DuplicateSelectedItemCommand { get; set; }

        public RelayCommand RenameSelectedItemCommand { get; set; }

        public RelayCommand CopySelectedItemCommand { get; set; }

        public RelayCommand OpenSelectedItemFileLocationCommand { get; set; }

        public RelayCommand PinSelectedItemCommand { get; set; }

        public RelayCommand UnpinSelectedItemCommand { get; set; }

        public RelayCommand<TrayItemViewModel> TogglePinButton { get; set; }

        public RelayCommand CreateVideoFromImagesCommand { get; set; }

        public RelayCommand CombineVideosCommand { get; set; }

        /// <summary>
        /// The command is created on first read and cached. Executing it goes through the
        /// TrayThumbSize setter, so it updates the rectangle and writes the registry.
        /// </summary>
        public RelayCommand<TrayThumbnailSize> SetThumbnailSizeCommand => _setThumbnailSizeCommand ?? (_setThumbnailSizeCommand = new RelayCommand<TrayThumbnailSize>(size => TrayThumbSize = size));
    }
}
