/*
 * Holds the state behind the tool properties panel: the edited PaintPropertiesVm, the quickstyle
 * gallery for the chosen tool mode, and the chosen stamp category with its search filter. Setting
 * GalleryToolMode swaps the quickstyle gallery (none for stamps) and re-announces the flags
 * derived from it. Choosing a stamp category loads it when needed and, together with the filter,
 * decides which list CurrentStampGallery shows. Edits inside the current PaintPropertiesVm reach
 * listeners through OnPanelPropertyChanged, and the PanelProperties setter keeps that handler on
 * the current instance only. The commands are public settable properties that this class never
 * assigns.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using EditorDotNet.Stamps;
using EditorDotNet.ToolGallery;
using EditorDotNet.ToolProperties.Document;
using EditorDotNet.ToolProperties.SimplifyColorPalette;
using EditorDotNet.ToolThemes;
using EditorDotNet.Utils;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using ToolsManager;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.ToolProperties
{
    /// <summary>
    /// The tool properties panel: the properties of the current tool (<see cref="PanelProperties"/>), its quickstyle gallery
    /// (stamps: a category, filtered by a search), the style being made into a new quickstyle, and the commands the tool
    /// controls give it (select, add, favourite, remove, reset, organize and download stamps).
    /// </summary>
    internal sealed class ToolPropertiesPanelVm : ViewModelBase
    {
        private readonly IStampGallery _stampGallery;
        private readonly IQuickstyleProvider _quickstyleProvider;
        private readonly IStoreStampDirectoryTranslator _storeStampDirectoryTranslator;
        /// <summary>
        /// Starts as an empty instance, so the constructor can subscribe to it and the
        /// PanelProperties setter always has an old instance to unsubscribe from.
        /// </summary>
        private PaintPropertiesVm _panelProperties = new PaintPropertiesVm();
        private ToolMode _galleryToolMode;
        private QuickstyleListVm _currentGallery;
        /// <summary>
        /// The category as chosen, whatever the search; _currentStampGallery is either this list or
        /// its Filtered list.
        /// </summary>
        private StampListVm _unfilteredCurrentStampGallery;
        private StampListVm _currentStampGallery;
        /// <summary>
        /// Never null, because the setter turns null into an empty string.
        /// </summary>
        private string _stampSearchFilter = string.Empty;
        private PaintPropertiesVm _selectedGalleryItem;
        private PaintPropertiesVm _newQuickStyleProperties;
        /// <summary>
        /// Starts true, so panel edits are forwarded from the start.
        /// </summary>
        private bool _commandsEnabled = true;
        private bool _installingStamps;
        private bool _cantSnapSelectionMsg;
        private bool _showCantFindSmartMoveObjectsMsg;

        public ToolPropertiesPanelVm(DocumentPropertiesVm documentProperties,
                                     IStampGallery stampGallery, IQuickstyleProvider quickstyleProvider, IFavoritesProvider favoritesProvider,
                                     IToolThemeManager themeManager, EditorStateManager editorState, ITrackerbirdController trackerbirdController,
                                     ISimplifyColorPaletteManager colorPaletteManager, IMessageBoxFactory messageBoxFactory,
                                     IStoreStampDirectoryTranslator storeStampDirectoryTranslator, ISelectAllObjects selectAllObjects)
        {
            DocumentProperties = documentProperties;
            _stampGallery = stampGallery;
            _quickstyleProvider = quickstyleProvider;
            FavoritesProvider = favoritesProvider;
            ThemeManager = themeManager;
            EditorState = editorState;
            ColorPaletteManager = colorPaletteManager;
            _storeStampDirectoryTranslator = storeStampDirectoryTranslator;
            SelectAll = selectAllObjects;
            // Without this subscription, edits to the initial instance would never be forwarded,
            // since only the setter subscribes later instances.
            _panelProperties.PropertyChanged += OnPanelPropertyChanged;
        }

        /// <summary>Raised when the panel shows other properties or one of them changes (an edit: with its PropertyChangedEventArgs).</summary>
        public event EventHandler PanelPropertiesChanged;

        public DocumentPropertiesVm DocumentProperties { get; }
        public IFavoritesProvider FavoritesProvider { get; }
        public IToolThemeManager ThemeManager { get; }
        public EditorStateManager EditorState { get; }
        public ISimplifyColorPaletteManager ColorPaletteManager { get; }
        public ISelectAllObjects SelectAll { get; }

        public ICommand SelectGalleryItemCommand { get; set; }
        public ICommand AddQuickstyleCommand { get; set; }
        public ICommand ToggleFavoriteCommand { get; set; }
        public ICommand RemoveFromQuickstylesCommand { get; set; }
        public ICommand ResetDefaultStylesCommand { get; set; }
        public ICommand ShowOrganizeStampsDialogCommand { get; set; }
        public ICommand DownloadStampsCommand { get; set; }
        public ICommand DownloadStampsCommandFromPlusButtonNoSearch { get; set; }
        public ICommand DownloadStampsCommandFromPlusButtonWithSearch { get; set; }

        /// <summary>The properties the panel shows and edits (the current tool's).</summary>
        public PaintPropertiesVm PanelProperties
        {
            get => _panelProperties;
            set
            {
                var old = _panelProperties;
                // A null value is ignored, so _panelProperties is never null; when SetProperty
                // reports no change, the handlers stay as they are and nothing is raised.
                if (value == null || !SetProperty(ref _panelProperties, value))
                {
                    return;
                }

                // Moves the handler from the replaced instance to the new one, so edits to an
                // instance that is no longer shown are not forwarded.
                old.PropertyChanged -= OnPanelPropertyChanged;
                value.PropertyChanged += OnPanelPropertyChanged;
                // Raised with empty arguments, unlike the per-edit forward, which passes the
                // PropertyChangedEventArgs of the edit.
                PanelPropertiesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The tool whose quickstyles the gallery shows.</summary>
        public ToolMode GalleryToolMode
        {
            get => _galleryToolMode;
            set
            {
                // The result of SetProperty is not checked, so setting the same mode again still
                // refetches the gallery and raises every notification below.
                SetProperty(ref _galleryToolMode, value);
                // Stamps have no quickstyle list, because their items come from the stamp
                // categories, so CurrentGallery is null in that mode.
                CurrentGallery = value == ToolMode.Stamp ? null : _quickstyleProvider.GetGallery(value);
                // These three flags depend only on GalleryToolMode and have no setters of their
                // own, so they are announced here.
                OnPropertyChanged(nameof(IsStampGallery));
                OnPropertyChanged(nameof(CanHaveQuickstyles));
                OnPropertyChanged(nameof(CanBeFavorited));
                PanelPropertiesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsStampGallery => GalleryToolMode == ToolMode.Stamp;

        public bool CanHaveQuickstyles => QuickstyleProvider.CanHaveQuickstyles(GalleryToolMode);

        public bool CanBeFavorited => ToolGallery.FavoritesProvider.CanBeFavorited(GalleryToolMode);

        public QuickstyleListVm CurrentGallery
        {
            get => _currentGallery;
            private set => SetProperty(ref _currentGallery, value);
        }

        /// <summary>Every stamp category in tree order (TabbedName indents each by its depth).</summary>
        public System.Collections.ObjectModel.ObservableCollection<StampListVm> StampCategories => _stampGallery.StampGalleryVms;

        /// <summary>The stamp category chosen (whatever the search); choosing one loads its stamps.</summary>
        public StampListVm UnfilteredCurrentStampGallery
        {
            get => _unfilteredCurrentStampGallery;
            set
            {
                if (!SetProperty(ref _unfilteredCurrentStampGallery, value))
                {
                    return;
                }

                // A category that is already loaded is not loaded again; a null choice skips
                // loading but still updates what is shown.
                if (value != null && !value.Loaded)
                {
                    _stampGallery.LoadStampGallery(value);
                }

                // This flag depends on the chosen category's directory, so it changes with the
                // category.
                OnPropertyChanged(nameof(IsStoreOrStockCategory));
                UpdateCurrentStampGallery();
            }
        }

        /// <summary>The stamps shown: the category, or the stamps matching the search in it.</summary>
        public StampListVm CurrentStampGallery
        {
            get => _currentStampGallery;
            private set => SetProperty(ref _currentStampGallery, value);
        }

        public bool IsStoreOrStockCategory
        {
            get
            {
                // False when no category is chosen or the category has no directory; otherwise
                // true when the directory is the stock or the store stamp directory.
                var directory = UnfilteredCurrentStampGallery?.StampDirectory;
                return directory != null && (_storeStampDirectoryTranslator.IsInStockStampDirectory(directory) ||
                                             _storeStampDirectoryTranslator.IsInStoreStampDirectory(directory));
            }
        }

        public string StampSearchFilter
        {
            get => _stampSearchFilter;
            set
            {
                // Null becomes an empty string, so later checks always see a string; only a real
                // change starts a new update or search.
                if (SetProperty(ref _stampSearchFilter, value ?? string.Empty))
                {
                    UpdateCurrentStampGallery();
                }
            }
        }

        public PaintPropertiesVm SelectedGalleryItem
        {
            get => _selectedGalleryItem;
            set => SetProperty(ref _selectedGalleryItem, value);
        }

        /// <summary>The current properties when they are not a quickstyle yet (offered as "add as quickstyle"), else null.</summary>
        public PaintPropertiesVm NewQuickStyleProperties
        {
            get => _newQuickStyleProperties;
            set => SetProperty(ref _newQuickStyleProperties, value);
        }

        /// <summary>False while the tool controls are changing the panel themselves.</summary>
        public bool CommandsEnabled
        {
            get => _commandsEnabled;
            set => SetProperty(ref _commandsEnabled, value);
        }

        public bool InstallingStamps
        {
            get => _installingStamps;
            set => SetProperty(ref _installingStamps, value);
        }

        public bool CantSnapSelectionMsg
        {
            get => _cantSnapSelectionMsg;
            set => SetProperty(ref _cantSnapSelectionMsg, value);
        }

        public bool ShowCantFindSmartMoveObjectsMsg
        {
            get => _showCantFindSmartMoveObjectsMsg;
            set => SetProperty(ref _showCantFindSmartMoveObjectsMsg, value);
        }

        private void UpdateCurrentStampGallery()
        {
            var category = UnfilteredCurrentStampGallery;
            // With no category, or with a filter that is blank or only whitespace (for example "
            // "), the whole category is shown and listeners are told at once.
            if (category == null || string.IsNullOrWhiteSpace(StampSearchFilter))
            {
                CurrentStampGallery = category;
                PanelPropertiesChanged?.Invoke(this, EventArgs.Empty);
                return;
            }

            // With a filter, the category's Filtered list is shown right away while the search
            // runs.
            CurrentStampGallery = category.Filtered;
            // The filter is copied into a local, so the background search uses this call's value
            // even if the property changes before the search runs.
            var filter = StampSearchFilter;
            // The search runs on a thread-pool thread and is not awaited, and this path does not
            // raise PanelPropertiesChanged.
            Task.Run(() => _stampGallery.SearchAsync(filter, category.StampDirectory));
        }

        private void OnPanelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Edits are not forwarded while the tool controls are changing the panel
            // (CommandsEnabled is false) or while the properties suspend their own updates.
            if (!CommandsEnabled || PanelProperties.SuspendPropertyUpdates)
            {
                return;
            }

            // Passes the original PropertyChangedEventArgs on, so listeners can tell which
            // property changed.
            PanelPropertiesChanged?.Invoke(this, e);
        }
    }
}
