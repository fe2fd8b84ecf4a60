/*
 * Acts as the view model behind the editor's tool bar and tool properties panel. It keeps one
 * PaintPropertiesVm per ToolMode, switches the active tool, and moves property values both ways
 * between the panel and the host paint control properties. Panel edits go through
 * OnPanelPropertyEdited into SyncGlobalProperties, and host changes arrive through
 * AllPropertiesUpdated in UpdateCurrentPanelProperties, which copies them into the panel and into
 * the current tool's stored properties. The _ignoreNativePropertyUpdates flag and the panel's
 * CommandsEnabled flag are set around these copies so a write in one direction is not taken up
 * again as a new change. The toolbar half keeps ToolBarItems, recomputes ExtraTools and the More
 * item whenever that collection changes, and supports drag reordering, snapshot and restore of the
 * bar, and activation of items by type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using EditorDotNet.CombineImages;
using EditorDotNet.Effects;
using EditorDotNet.Share;
using EditorDotNet.Stamps;
using EditorDotNet.ToolGallery;
using EditorDotNet.ToolProperties;
using EditorDotNet.ToolProperties.SimplifyColorPalette;
using EditorDotNet.ToolThemes;
using EditorDotNet.TopPanel;
using EditorDotNet.Utils;
using SnagitCommonDotNet;
using SnagitCommonDotNet.Behaviors;
using static SnagitCommonDotNet.ExtensionMethods.LinqExtensions;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.GenericMsg;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNetRes;
using static TechSmith.DependencyInjection.Dependency;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using ToolsManager;
using ContextType = EditorDotNet.TopPanel.ContextType;
using EditorPreference = EditorDotNet.EditorPreferences.EditorPreference;

namespace EditorDotNet.ToolsManager
{
	/// <summary>
	/// The two attributes register the class under both IToolControlsVm and IToolSwitcher.
	/// </summary>
	[CodeGeneration.Classification.DependencyResolution(typeof(IToolControlsVm))]
	[CodeGeneration.Classification.DependencyResolution(typeof(IToolSwitcher))]
	internal sealed class ToolControlsVm : ViewModelBase, IToolControlsVm, IToolSwitcher
	{
		/// <summary>
		/// Filled on demand by GetToolProperties with one entry per requested mode.
		/// GetAllToolProperties hands out this same dictionary.
		/// </summary>
		private readonly Dictionary<ToolMode, PaintPropertiesVm> _toolProperties = new Dictionary<ToolMode, PaintPropertiesVm>();
		/// <summary>
		/// Set while a tool switch, or a Favorites selection that switches the host tool, is
		/// running. While it is set, UpdateCurrentPanelProperties drops or narrows host updates and
		/// SwitchToToolMode refuses to start another switch.
		/// </summary>
		private bool _ignoreNativePropertyUpdates;

		private readonly EditorShareManager _shareManager;
		private readonly IOutputManager _outputManager;
		private readonly IPaintControlPropertiesController _controlPropertiesController;
		private readonly IPaintControlProperties _paintControlProperties;
		private readonly IToolThemeManager _themeManager;
		private readonly IQuickstyleProvider _quickstyleProvider;
		private readonly ITrackerbirdController _trackerbirdController;
		private readonly IFavoritesProvider _favoritesProvider;
		private readonly IStampGallery _stampGallery;
		private readonly ISimplifyGallery _simplifyGallery;
		private readonly EditorStateManager _editorState;
		private readonly IToolsManagerController _toolsManagerController;
		private readonly ISettingsSerializer<CombineImagesLayoutParameters> _combineImagesSerializer;

		public ToolControlsVm(
			EditorShareManager shareManager,
			IOutputManager outputManager,
			IPaintControlProperties paintProps,
			IPaintControlPropertiesController paintPropsController,
			ToolProperties.Document.DocumentPropertiesVm documentProperties,
			IToolThemeManager themeManager,
			IQuickstyleProvider quickstyleProvider,
			IFavoritesProvider favoritesProvider,
			IStampGallery stampGallery,
			ISimplifyGallery simplifyGallery,
			EditorStateManager editorState,
			IToolsManagerController toolsManagerController,
			ITrackerbirdController trackerbirdController,
			ISettingsSerializer<CombineImagesLayoutParameters> combineImagesSerializer,
			IParentWindowWrapper parentWindowWrapper,
			ToolProperties.SimplifyColorPalette.ISimplifyColorPaletteManager colorPaletteManager,
			IMessageBoxFactory messageBoxFactory,
			IFontUtils fontUtils,
			IFeatureSwitch featureSwitch,
			IStoreStampDirectoryTranslator storeStampDirectoryTranslator,
			ToolProperties.ISelectAllObjects selectAllObjects)
		{
			_shareManager = shareManager;
			_outputManager = outputManager;
			_paintControlProperties = paintProps;
			_controlPropertiesController = paintPropsController;
			_themeManager = themeManager;
			_quickstyleProvider = quickstyleProvider;
			_favoritesProvider = favoritesProvider;
			_stampGallery = stampGallery;
			_simplifyGallery = simplifyGallery;
			_editorState = editorState;
			_toolsManagerController = toolsManagerController;
			_trackerbirdController = trackerbirdController;
			_combineImagesSerializer = combineImagesSerializer;

			// Gives the palette manager a reference back to this view model before any of the
			// panel's commands exist.
			colorPaletteManager.ToolControls = this;

			// Each gallery command is bound to a method of this class, so the panel view model
			// raises actions and this class decides how they reach the host and the providers.
			ToolsPanelProperties = new ToolPropertiesPanelVm(documentProperties, stampGallery, quickstyleProvider, favoritesProvider, themeManager, editorState, trackerbirdController, colorPaletteManager, messageBoxFactory, storeStampDirectoryTranslator, selectAllObjects)
			{
				SelectGalleryItemCommand = new RelayCommand<PaintPropertiesVm>(SelectPaintProperties),
				AddQuickstyleCommand = new RelayCommand<PaintPropertiesVm>(async props => await AddQuickstyle(props)),
				ToggleFavoriteCommand = new RelayCommand<PaintPropertiesVm>(async props => await ToggleFavoriteAsync(props), props => FavoritesProvider.CanBeFavorited(props?.ToolMode ?? ToolMode.None)),
				RemoveFromQuickstylesCommand = new RelayCommand<PaintPropertiesVm>(_quickstyleProvider.RemoveQuickstyle, _ => QuickstyleProvider.CanHaveQuickstyles(CurrentToolMode)),
				ResetDefaultStylesCommand = new RelayCommand(ResetDefaultStyles, () => QuickstyleProvider.CanHaveQuickstyles(CurrentToolMode)),
				ShowOrganizeStampsDialogCommand = new RelayCommand(ShowOrganizeStampsDialog),
				DownloadStampsCommand = new RelayCommand<object>(parameters =>
				{
					// Expects exactly three parameters in this order: the unfiltered-view flag,
					// the search text and the stamp list. Any other shape is ignored without a
					// download or tracking.
					if (parameters is object[] { Length: 3 } array
						&& array[0] is bool showUnfiltered
						&& array[1] is string strings
						&& array[2] is StampListVm stampList)
					{
						// With search text, the category is passed as null and only the text is
						// sent. Without it, the category of the list's first stamp package is
						// used, which is also null when there are no packages or the first one is
						// null.
						var category = string.IsNullOrEmpty(strings) ? null : stampList.StampPackages?[0]?.AssetCategory;
						stampGallery.DownloadMoreStamps(category, strings);
						_trackerbirdController.TrackEventUnderGroup(TrackerGroup.MaterialDownload, TrackerEvent.MaterialDownloadClickDownloadMaterialInNoSearchResults);
						// The no-search-results event is always recorded here. The stamp-panel
						// event is added only when the unfiltered view was shown.
						if (showUnfiltered)
							_trackerbirdController.TrackEventUnderGroup(TrackerGroup.MaterialDownload, TrackerEvent.MaterialDownloadClickDownloadMaterialInStampPanel);
					}
				}),
				DownloadStampsCommandFromPlusButtonNoSearch = new RelayCommand<string>(category =>
				{
					stampGallery.DownloadMoreStamps(category, null);
					_trackerbirdController.TrackEventUnderGroup(TrackerGroup.MaterialDownload, TrackerEvent.MaterialDownloadClickDownloadMaterialInCurrentCategory);
				}),
				DownloadStampsCommandFromPlusButtonWithSearch = new RelayCommand<string[]>(strings =>
				{
					// Expects [category, search text]. Arrays of any other length, and null, are
					// ignored.
					if (strings is { Length: 2 })
					{
						stampGallery.DownloadMoreStamps(strings[0], strings[1]);
						_trackerbirdController.TrackEventUnderGroup(TrackerGroup.MaterialDownload, TrackerEvent.MaterialDownloadClickDownloadMaterialInCurrentCategory);
						_trackerbirdController.TrackEventUnderGroup(TrackerGroup.MaterialDownload, TrackerEvent.MaterialDownloadClickDownloadMaterialInSearchResults);
					}
				})
			};
			_ = fontUtils.AvailableFontFamilies;

			// Two handlers on the same event. The first pushes a single property edit to the host,
			// and only when the args carry a property name. The second refreshes the gallery
			// selection and the new-quickstyle slot.
			ToolsPanelProperties.PanelPropertiesChanged += (_, args) => { if (args is PropertyChangedEventArgs edit) OnPanelPropertyEdited(edit.PropertyName); };
			ToolsPanelProperties.PanelPropertiesChanged += (_, _) => OnPanelPropertiesChanged();
			_quickstyleProvider.QuickstyleAdded += (_, _) => OnPanelPropertiesChanged();
			_editorState.PropertyChanged += EditorState_PropertyChanged;
			ToolBarItems.CollectionChanged += ToolBarItems_CollectionChanged;
			// This is the host-to-panel path. Every host update lands in
			// UpdateCurrentPanelProperties.
			_paintControlProperties.AllPropertiesUpdated += UpdateCurrentPanelProperties;
			themeManager.ThemeChanged += OnThemeChanged;
			parentWindowWrapper.WindowHidden += OnWindowHidden;

			// When a gallery thumbnail finishes loading, it is copied to the current tool's
			// properties only if that style matches the host's current values.
			_simplifyGallery.SimplifyThumbnailLoaded += (_, args) =>
			{
				if (args != null)
					UpdateCurrentThumbnailFromMatchingProperty(args.Properties);
			};
			_stampGallery.StampThumbnailLoaded += (_, args) =>
			{
				if (args != null)
					UpdateCurrentThumbnailFromMatchingProperty(args.Properties);
			};
			_stampGallery.StampCategoryBeingDeleted += OnStampCategoryBeingDeleted;
			// A newly added category becomes the panel's unfiltered gallery with the search text
			// cleared. InstallingStamps stays true for the whole block, including the tool switch
			// below.
			_stampGallery.StampCategoryAdded += (_, args) =>
			{
				if (args != null)
				{
					ToolsPanelProperties.InstallingStamps = true;
					ToolsPanelProperties.StampSearchFilter = string.Empty;
					ToolsPanelProperties.UnfilteredCurrentStampGallery = args.Category;
					// The stamp is selected only when a file is named and exists on disk. Objects
					// are deselected first, and the host is synced after StampFile changes so it
					// receives the new stamp.
					if (!string.IsNullOrEmpty(args.StampFileToSelect) && System.IO.File.Exists(args.StampFileToSelect))
					{
						_controlPropertiesController.DeselectAllObjects();
						SwitchToToolMode(ToolMode.Stamp);
						CurrentToolProperties.StampFile = args.StampFileToSelect;
						_paintControlProperties.SyncGlobalProperties(CurrentToolProperties);
					}
					ToolsPanelProperties.InstallingStamps = false;
				}
			};

			//Remove output tools from toolbar if they have been disabled
			_outputManager.OutputEnabledStateChanged += (_, args) =>
			{
				// Only the first bar item with the disabled output's id is removed. This handler
				// never adds an item back when an output is enabled.
				if (!args.OutputVm.IsEnabled && ToolBarItems.IfAnyGetFirst(x => x.OutputId == args.OutputVm.OutputId, out var toolBarItemVm))
					ToolBarItems.Remove(toolBarItemVm);
			};

			// Started on a thread-pool thread and not awaited, so the constructor returns before
			// the favorited flags are updated.
			Task.Run(() => _quickstyleProvider.UpdateFavoritedFlags());
		}

		/// <summary>
		/// Null is ignored. For a stamp that is not yet favorited, the favorite is built from the
		/// current tool properties with the stamp's file, folder and thumbnail copied in, and the
		/// gallery item is marked favorited at once. In every other case the item is toggled as
		/// given. Favorites are saved after each toggle.
		/// </summary>
		private async Task ToggleFavoriteAsync(PaintPropertiesVm props)
		{
			if (props == null)
				return;

			var properties = props;
			if (!props.IsFavorited && props.ToolMode == ToolMode.Stamp)
			{
				properties = new PaintPropertiesVm(CurrentToolProperties) { StampFile = props.StampFile, StampFolder = props.StampFolder, Thumbnail = props.Thumbnail };
				props.IsFavorited = true;
			}

			_quickstyleProvider.ToggleFavorite(properties);
			await _favoritesProvider.SaveFavoritesAsync();
		}

		/// <summary>
		/// Theme quickstyles are reset first. The favorited flags are then recomputed in the
		/// background without waiting.
		/// </summary>
		private void ResetDefaultStyles()
		{
			_themeManager.ResetQuickStyles();
			Task.Run(() => _quickstyleProvider.UpdateFavoritedFlags());
		}

		/// <summary>
		/// Favorited flags are recomputed synchronously here, and the combined-images settings take
		/// the theme's colors and font. Each tool that can have quickstyles is then reset to its
		/// first quickstyle: the current tool through SelectPaintProperties so the host is synced,
		/// the others only in their stored properties. Tools with an empty gallery keep their
		/// values.
		/// </summary>
		private void OnThemeChanged(object sender, EventArgs e)
		{
			_quickstyleProvider.UpdateFavoritedFlags();
			UpdateStoredThemeForCombinedImages();

			foreach (var toolMode in Enum.GetValues(typeof(ToolMode)).Cast<ToolMode>().Where(QuickstyleProvider.CanHaveQuickstyles))
			{
				var quickStyles = _quickstyleProvider.GetGallery(toolMode).Quickstyles;
				if (quickStyles.Any())
				{
					if (toolMode == CurrentToolMode)
						SelectPaintProperties(quickStyles.First());
					else
						GetToolProperties(toolMode).CopyFrom(quickStyles.First());
				}
			}
		}

		/// <summary>
		/// Reads the saved combine-images layout, overwrites its font color, step color and font
		/// family from the current theme, and writes it back to the same file. When nothing is read
		/// (null), nothing is written.
		/// </summary>
		private void UpdateStoredThemeForCombinedImages()
		{
			var themeColors = _themeManager.GetCurrentToolThemeColors();

			var layoutParameters = _combineImagesSerializer.MigrateAndDeserialize("CombineDialogProperties.json",
				migrationResolver: null,
				filesToDelete: null,
				logger: null);

			if (layoutParameters != null)
			{
				// Theme color index 0 goes to the font color and index 1 to the step color, each
				// stored as its string form.
				layoutParameters.FontARGBColor = themeColors.ElementAtOrLastOrDefault(0).ToString();
				layoutParameters.StepARGBColor = themeColors.ElementAtOrLastOrDefault(1).ToString();
				layoutParameters.FontFamily = _themeManager.GetCurrentToolThemeFont();

				_combineImagesSerializer.Serialize("CombineDialogProperties.json", layoutParameters);
			}
		}

		/// <summary>
		/// Crop mode is not kept while the window is hidden. The tool falls back to
		/// VectorSelection.
		/// </summary>
		private void OnWindowHidden(object sender, EventArgs eventArgs)
		{
			if (CurrentToolMode == ToolMode.Crop)
				SwitchToToolMode(ToolMode.VectorSelection);
		}

		/// <summary>
		/// Creates and stores the entry on the first request, so later calls for that mode return
		/// the same instance. Favorites entries start with ToolMode VectorSelection, and
		/// SwitchToToolMode passes that stored ToolMode to the host instead of Favorites.
		/// </summary>
		public PaintPropertiesVm GetToolProperties(ToolMode mode)
		{
			if (!_toolProperties.TryGetValue(mode, out var properties))
			{
				properties = new() { ToolMode = mode == ToolMode.Favorites ? ToolMode.VectorSelection : mode };
				_toolProperties.Add(mode, properties);
			}

			return properties;
		}

		public ToolPropertiesPanelVm ToolsPanelProperties { get; }
		/// <summary>
		/// Goes through GetToolProperties, so reading this property can create the entry for the
		/// current mode.
		/// </summary>
		public PaintPropertiesVm CurrentToolProperties => GetToolProperties(CurrentToolMode);

		public ObservableCollection<ToolBarItemVm> ToolBarItems { get; } = new ObservableCollection<ToolBarItemVm>();
		public ObservableCollection<ToolBarItemVm> ExtraTools { get; } = new ObservableCollection<ToolBarItemVm>();
		public ToolBarCommandManager CommandManager => ToolBarCommandManager.Instance();

		private ToolMode _currentToolMode;
		public ToolMode CurrentToolMode
		{
			get => _currentToolMode;
			private set
			{
				// CurrentToolProperties depends on this value, so a real change also raises its
				// notification.
				if (SetProperty(ref _currentToolMode, value))
					OnPropertyChanged(nameof(CurrentToolProperties));
			}
		}

		private bool _isMoreItemVisible = true;
		public bool IsMoreItemVisible
		{
			get => _isMoreItemVisible;
			set => SetProperty(ref _isMoreItemVisible, value);
		}

		private ToolBarItemVm _moreItem;
		public ToolBarItemVm MoreItem
		{
			get => _moreItem;
			set
			{
				// A new non-null More item gets its hotkey tooltip at once. GetToolTipHotkeyText
				// gives it the EditMore button's position.
				if (SetProperty(ref _moreItem, value) && _moreItem != null)
					MoreItem.HotkeyToolTipText = GetToolTipHotkeyText(MoreItem);
			}
		}

		/// <summary>
		/// Snapshot of the bar taken by SaveToolbarStateCommand. It is null when no snapshot exists
		/// and is cleared after the bar is saved.
		/// </summary>
		private List<ToolBarItemVm> _initialToolBarItems;
		private bool _replaceMoreWithEdit;

		public bool ReplaceMoreWithEdit
		{
			get => _replaceMoreWithEdit;
			set => SetProperty(ref _replaceMoreWithEdit, value);
		}

		public bool VideoFromImagesIsActive => IsVideoFromImagesActive();

		private bool IsVideoFromImagesActive()
		{
			return _editorState.VideoFromImages != null && _editorState.VideoFromImages.IsActive;
		}

		private bool _excludeMoreItem;
		public bool ExcludeMoreItem
		{
			get => _excludeMoreItem;
			set => SetProperty(ref _excludeMoreItem, value);
		}

		/// <summary>
		/// Runs on every change to ToolBarItems. It first drops the More item if a bar item now
		/// matches it and refreshes every hotkey tooltip. It then rebuilds ExtraTools from the
		/// default-order tools that no Tool item on the bar uses, marked as hidden from the main
		/// panel. If the More item is gone, the first extra tool takes its place.
		/// </summary>
		void ToolBarItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			foreach (var toolBarItem in ToolBarItems)
			{
				// Once the More tool sits on the bar itself, it no longer needs the More slot.
				if (toolBarItem.IsConsistent(MoreItem))
					MoreItem = null;

				toolBarItem.HotkeyToolTipText = GetToolTipHotkeyText(toolBarItem);
			}

			ExtraTools.Clear();
			if (ExcludeMoreItem)
			{
				MoreItem = null;
				return;
			}

			// Each call builds fresh items. Example: if the bar holds Tool items for Favorites and
			// Arrow only, ExtraTools receives Text and every later default, and a null MoreItem
			// becomes the Text entry.
			GetDefaultToolOrder()
				.Where(extra => ToolBarItems.All(item => item.ItemType != ToolBarItemType.Tool || item.ToolMode != extra.ToolMode))
				.ToList()
				.ForEach(extra =>
				{
					extra.VisibleInMainPanel = false;
					ExtraTools.Add(extra);
				});

			MoreItem ??= ExtraTools.FirstOrDefault();

			if (MoreItem != null)
				MoreItem.HotkeyToolTipText = GetToolTipHotkeyText(MoreItem);
		}

		/// <summary>
		/// If the shown category is being deleted, the panel moves to the first other gallery with
		/// at least one quickstyle, or to null if there is none.
		/// </summary>
		private void OnStampCategoryBeingDeleted(object sender, StampCategoryEventArgs e)
		{
			if (ReferenceEquals(ToolsPanelProperties.UnfilteredCurrentStampGallery, e.Category))
				ToolsPanelProperties.UnfilteredCurrentStampGallery = _stampGallery.StampGalleryVms.FirstOrDefault(g => !ReferenceEquals(g, e.Category) && g.Quickstyles.Count > 0);
		}

		/// <summary>
		/// Null is ignored. An unfavorited copy of the style is added as a new quickstyle; in
		/// Favorites mode the copy is toggled into favorites instead. The copy is then selected,
		/// which syncs it to the host.
		/// </summary>
		private async Task AddQuickstyle(PaintPropertiesVm style)
		{
			if (style == null)
				return;

			ToolsPanelProperties.NewQuickStyleProperties = null;

			var quickstyle = new PaintPropertiesVm(style) { IsFavorited = false };

			if (CurrentToolMode == ToolMode.Favorites)
				await ToggleFavoriteAsync(quickstyle);
			else
				_quickstyleProvider.CreateNewQuickstyle(quickstyle);

			SelectPaintProperties(quickstyle);
		}

		private static void ShowOrganizeStampsDialog()
		{
			var organizeStamps = DependencyContainer.Resolve<IOrganizeStamps>();
			organizeStamps.Show();
		}

		/// <summary>
		/// Re-derives which gallery item matches the panel values. The stamp gallery is used when
		/// the Stamp tool is active or a stamp is selected under VectorSelection, and the tool
		/// gallery otherwise. The panel values are offered as a new quickstyle when nothing matches
		/// and the tool supports quickstyles, or in Favorites mode when the panel's tool equals the
		/// gallery's tool.
		/// </summary>
		private void OnPanelPropertiesChanged()
		{
			if (CurrentToolMode == ToolMode.Stamp || (CurrentToolMode == ToolMode.VectorSelection && ToolsPanelProperties.PanelProperties.ToolMode == ToolMode.Stamp))
			{
				ToolsPanelProperties.SelectedGalleryItem = ToolsPanelProperties.CurrentStampGallery?.Quickstyles
					.FirstOrDefault(props => PaintPropertiesUtils.IsConsistent(props, ToolsPanelProperties.PanelProperties));
			}
			else
			{
				ToolsPanelProperties.SelectedGalleryItem = ToolsPanelProperties.CurrentGallery?.Quickstyles
					.FirstOrDefault(props => PaintPropertiesUtils.IsConsistent(props, ToolsPanelProperties.PanelProperties));
			}

			ToolsPanelProperties.NewQuickStyleProperties = ((ToolsPanelProperties.SelectedGalleryItem == null &&
				  QuickstyleProvider.CanHaveQuickstyles(ToolsPanelProperties.PanelProperties.ToolMode)) ||
				(CurrentToolMode == ToolMode.Favorites && ToolsPanelProperties.PanelProperties.ToolMode == ToolsPanelProperties.GalleryToolMode))
				? ToolsPanelProperties.PanelProperties
				: null;

			// A stamp with no unfiltered gallery chosen yet gets the gallery found for its
			// StampFolder.
			if (ToolsPanelProperties.PanelProperties.ToolMode == ToolMode.Stamp && ToolsPanelProperties.UnfilteredCurrentStampGallery == null)
				ToolsPanelProperties.UnfilteredCurrentStampGallery = _stampGallery.GetStampGallery(ToolsPanelProperties.PanelProperties.StampFolder, true);

			//Hide the start newstyle button if properties is one of 2 exceptional types.
			if (ToolsPanelProperties.NewQuickStyleProperties != null)
			{
				// The two exceptions are lines and arrows whose type is PolyBezier.
				if ((ToolsPanelProperties.NewQuickStyleProperties.ToolMode == ToolMode.Line && ToolsPanelProperties.NewQuickStyleProperties.LineType == LineType.PolyBezier) ||
					(ToolsPanelProperties.NewQuickStyleProperties.ToolMode == ToolMode.Arrow && ToolsPanelProperties.NewQuickStyleProperties.ArrowType == LineType.PolyBezier))
				{
					ToolsPanelProperties.NewQuickStyleProperties = null;
				}
			}
		}

		// An edit in the panel goes to the host: the simplify values through their own calls, the rest through the global properties
		// (a shadow direction as the offset that way, at the same distance).
		private void OnPanelPropertyEdited(string propertyName)
		{
			var edited = ToolsPanelProperties.PanelProperties;
			if (propertyName == nameof(PaintPropertiesVm.ShadowDirectionEnum))
			{
				// The new direction keeps the larger absolute component of the old offset as its
				// distance. For example, an offset of (3, -5) gives distance 5 in the new
				// direction. CommandsEnabled is off while X and Y are written, as at every other
				// place where this class writes panel values itself.
				var offset = DirectionConverters.DirectionToPoint(edited.ShadowDirectionEnum, Math.Max(Math.Abs(edited.ShadowDirectionX), Math.Abs(edited.ShadowDirectionY)));
				ToolsPanelProperties.CommandsEnabled = false;
				edited.ShadowDirectionX = offset.Item1;
				edited.ShadowDirectionY = offset.Item2;
				ToolsPanelProperties.CommandsEnabled = true;
			}
			else if (propertyName == nameof(PaintPropertiesVm.AutoSimplify))
				_controlPropertiesController.OnAutoSimplifyChanged(edited.AutoSimplify, true);
			else if (propertyName == nameof(PaintPropertiesVm.SimplifyDetail))
				_controlPropertiesController.OnSimplifyDetailChanged(edited.SimplifyDetail, true);

			// Every edit, including the three handled above, ends with a full sync of the panel
			// values to the host.
			_paintControlProperties.SyncGlobalProperties(edited);
		}

		/// <summary>
		/// Only two state changes matter here. A new selection tool mode resets the panel's mode
		/// while VectorSelection is active, and toggling the quickstyle popup refreshes the
		/// thumbnail.
		/// </summary>
		private void EditorState_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(EditorStateManager.SelectionToolMode))
			{
				if (CurrentToolMode == ToolMode.VectorSelection)
				{
					UpdateVectorSelectionToolPropertiesMode();
				}
			}
			else if (e.PropertyName == nameof(EditorStateManager.EnableQuickstylePopup))
			{
				UpdateThumbnailFromGallery();
			}
		}

		/// <summary>
		/// The handler returns at once while the panel suspends updates, while an interop update
		/// runs, or during a switch for any tool other than VectorSelection. During a switch under
		/// VectorSelection, only the stored properties are refreshed, and only when no object tool
		/// is reported. Otherwise the host values go into the panel, and under VectorSelection the
		/// panel and gallery follow the selected object's tool.
		/// </summary>
		private void UpdateCurrentPanelProperties(object sender, EventArgs e)
		{
			if (ToolsPanelProperties.PanelProperties.SuspendPropertyUpdates || _paintControlProperties.InteropUpdateInProgress || (_ignoreNativePropertyUpdates && CurrentToolMode != ToolMode.VectorSelection))
				return;

			// True when the host reports a specific object's tool, meaning anything other than
			// Selection or Empty.
			var reportingSelectionTool = _editorState.SelectionToolMode != ToolMode.Selection && _editorState.SelectionToolMode != ToolMode.Empty;

			if (_ignoreNativePropertyUpdates && CurrentToolMode == ToolMode.VectorSelection)
			{
				if (!reportingSelectionTool)
					CurrentToolProperties.CopyFrom(_paintControlProperties);
				return;
			}

			ToolsPanelProperties.CommandsEnabled = false;

			ToolsPanelProperties.PanelProperties.CopyFrom(_paintControlProperties);

			// In this branch the stored VectorSelection properties are left as they are. Only the
			// panel shows the selected object's values.
			if (CurrentToolMode == ToolMode.VectorSelection && reportingSelectionTool)
			{
				ToolsPanelProperties.PanelProperties.ToolMode = _editorState.SelectionToolMode;
				ToolsPanelProperties.GalleryToolMode = _editorState.SelectionToolMode;
			}
			else if (CurrentToolMode == ToolMode.Favorites)
			{
				// In Favorites the stored properties follow the host, while the panel's mode may
				// show the selected object's tool.
				CurrentToolProperties.CopyFrom(_paintControlProperties);
				if (reportingSelectionTool)
					ToolsPanelProperties.PanelProperties.ToolMode = _editorState.SelectionToolMode;
			}
			else
			{
				CurrentToolProperties.CopyFrom(_paintControlProperties);
				UpdateThumbnailFromGallery();
			}

			ToolsPanelProperties.CommandsEnabled = true;
		}

		/// <summary>
		/// A thumbnail is copied only while the quickstyle popup is enabled and the style matches
		/// the host's current values. A thumbnail for a different style is never applied.
		/// </summary>
		private void UpdateCurrentThumbnailFromMatchingProperty(IPaintProperties quickStyleProperty)
		{
			if (_editorState.EnableQuickstylePopup && quickStyleProperty != null &&
				PaintPropertiesUtils.IsConsistent(_paintControlProperties, quickStyleProperty))
			{
				CurrentToolProperties.Thumbnail = quickStyleProperty.Thumbnail ;
			}
		}

		/// <summary>
		/// For stamps, a gallery that is not loaded yet is only asked to load, and nothing is
		/// matched on this call. A loaded gallery whose thumbnails are loaded is scanned now. The
		/// SimplifiedUI gallery is scanned even when the popup flag is off, but each match still
		/// checks that flag.
		/// </summary>
		private void UpdateThumbnailFromGallery()
		{
			if (_editorState.EnableQuickstylePopup && CurrentToolMode == ToolMode.Stamp)
			{
				var gallery = _stampGallery.GetStampGallery(_paintControlProperties.StampFolder, false);
				if (gallery != null)
				{
					if (!gallery.Loaded)
					{
						_stampGallery.LoadStampGallery(_paintControlProperties.StampFolder);
					}
					else if (gallery.LoadedThumbnails)
					{
						foreach (var quickStyle in gallery.Quickstyles)
							UpdateCurrentThumbnailFromMatchingProperty(quickStyle);
					}
				}
			}
			else if (CurrentToolMode == ToolMode.SimplifiedUI)
			{
				var gallery = _simplifyGallery.GetSimplifyGallery();
				if (gallery != null)
				{
					foreach (var quickStyle in gallery)
						UpdateCurrentThumbnailFromMatchingProperty(quickStyle);
				}
			}
		}

		/// <summary>
		/// The mode is reset to VectorSelection only when no object tool is reported. A specific
		/// tool is applied to the panel in UpdateCurrentPanelProperties.
		/// </summary>
		private void UpdateVectorSelectionToolPropertiesMode()
		{
			if (_editorState.SelectionToolMode is ToolMode.Selection or ToolMode.Empty)
			{
				ToolsPanelProperties.PanelProperties.ToolMode = ToolMode.VectorSelection;
				ToolsPanelProperties.GalleryToolMode = ToolMode.VectorSelection;
			}
		}

		/// <summary>
		/// Turns move mode off both in the stored properties and on the host, and only while
		/// SimplifiedUI is current. It is called after tool switches and after quickstyle
		/// selection.
		/// </summary>
		private void ResetSimplifyMoveMode()
		{
			if (CurrentToolMode == ToolMode.SimplifiedUI)
			{
				CurrentToolProperties.SimplifyMoveMode = false;
				_controlPropertiesController.OnSimplifyMoveModeChanged(false, true);
			}
		}

		/// <summary>
		/// Applies a gallery item to the current tool; null, or the object now offered as a new
		/// quickstyle, is ignored. A stamp copy is made with both flags true. Blur onto Blur sends
		/// only type and intensity inside one controller batch and skips the full sync. All other
		/// cases copy with the second flag false, and in Favorites they first switch the host's
		/// tool when the item belongs to another tool.
		/// </summary>
		private void SelectPaintProperties(IPaintProperties properties)
		{
			if (properties == null || properties == ToolsPanelProperties.NewQuickStyleProperties)
				return;

			ToolsPanelProperties.CommandsEnabled = false;
			ToolsPanelProperties.NewQuickStyleProperties = null;

			bool shouldSync = true;

			if (CurrentToolMode == ToolMode.Stamp)
			{
				CurrentToolProperties.CopyFrom(properties, true, true);
			}
			else if (properties.ToolMode == ToolMode.Blur && CurrentToolProperties.ToolMode == ToolMode.Blur)
			{
				CurrentToolProperties.BlurType = properties.BlurType;
				CurrentToolProperties.BlurIntensity = properties.BlurIntensity;
				_controlPropertiesController.BatchChangeBegin(false);
				_controlPropertiesController.OnBlurTypeChanged(CurrentToolProperties.BlurType, true);
				_controlPropertiesController.OnBlurIntensityChanged(CurrentToolProperties.BlurIntensity, true);
				_controlPropertiesController.BatchChangeEnd();
				shouldSync = false;
			}
			else
			{
				if (CurrentToolMode == ToolMode.Favorites && ToolsPanelProperties.PanelProperties.ToolMode != properties.ToolMode)
				{
					// The flag is set before the host switch, so updates the host raises meanwhile
					// are dropped, because Favorites is not VectorSelection.
					_ignoreNativePropertyUpdates = true;
					_toolsManagerController.OnSwitchToolMode(properties.ToolMode);
					ToolsPanelProperties.SelectAll.SelectedToolMode = properties.ToolMode;
					ToolsPanelProperties.SelectAll.ResetSelections();
				}
				CurrentToolProperties.CopyFrom(properties, true, false);
				ResetSimplifyMoveMode();
				if (CurrentToolProperties?.CalloutShape == CalloutShape.CTRoundedRectWithArrow)
					_trackerbirdController.TrackEventUnderGroup(TrackerGroup.MarkupCallouts, TrackerEvent.CalloutSwitchedToCalloutTabQuickstylePanel);
			}

			if (shouldSync)
				_paintControlProperties.SyncGlobalProperties(CurrentToolProperties);

			ToolsPanelProperties.CommandsEnabled = true;
			// The flag is cleared unconditionally, even when this call did not set it.
			_ignoreNativePropertyUpdates = false;
		}

		/// <summary>
		/// Ignored when the mode is already current or another switch is running. The mode is set
		/// first so that CurrentToolProperties points at the new tool's entry. Then the host is
		/// switched, simplify settings are carried over from the host, the new properties are
		/// synced, and the panel is pointed at them. The host's values are copied back into the
		/// stored properties only after the flag is cleared.
		/// </summary>
		public void SwitchToToolMode(ToolMode newToolMode, bool syncGlobalProps = true, bool switchPanels = true)
		{
			if (_ignoreNativePropertyUpdates || newToolMode == CurrentToolMode)
				return;

			// We avoid circular calls by ignoring all jinx updates while we switching the tool mode.
			// The panel is only updated when the mode changes, so any updates that originate from jinx at this point come before or after the switch.
			_ignoreNativePropertyUpdates = true;

			var oldToolMode = CurrentToolMode;
			CurrentToolMode = newToolMode;
			_toolsManagerController.TrackToolSwitched(newToolMode);

			ToolsPanelProperties.CommandsEnabled = false;

			// Moving into or out of Favorites clears the object selection.
			if (oldToolMode == ToolMode.Favorites || newToolMode == ToolMode.Favorites)
				_controlPropertiesController.DeselectAllObjects();

			if (newToolMode == ToolMode.Stamp)
				CurrentToolProperties.IsFavorited = false;

			// Favorites hands the tool stored in its own entry to the host, which is
			// VectorSelection on first use.
			if (newToolMode == ToolMode.Favorites)
				_toolsManagerController.OnSwitchToolMode(GetToolProperties(ToolMode.Favorites).ToolMode);
			else
				_toolsManagerController.OnSwitchToolMode(CurrentToolMode);

			// Copy over the simplify settings so its persisted across tools.
			CurrentToolProperties.SimplifyColors = _paintControlProperties.SimplifyColors;
			CurrentToolProperties.SimplifyDetail = _paintControlProperties.SimplifyDetail;
			CurrentToolProperties.AutoSimplify = _paintControlProperties.AutoSimplify;
			ResetSimplifyMoveMode();

			if (syncGlobalProps)
				_paintControlProperties.SyncGlobalProperties(CurrentToolProperties);

			ToolsPanelProperties.PanelProperties = CurrentToolProperties;
			ToolsPanelProperties.GalleryToolMode = CurrentToolMode;
			ToolsPanelProperties.SelectAll.CurrentToolMode = CurrentToolMode;
			ToolsPanelProperties.SelectAll.SelectedToolMode = CurrentToolProperties.ToolMode;
			ToolsPanelProperties.SelectAll.ResetSelections();
			ToolsPanelProperties.CantSnapSelectionMsg = false;

			ToolsPanelProperties.CommandsEnabled = true;

			// If the new tool is among the extras, a clone of that entry becomes the More item.
			// Otherwise the More item stays as it was.
			MoreItem = ExtraTools.FirstOrDefault(x => x.ToolMode == CurrentToolMode)?.Clone() as ToolBarItemVm ?? MoreItem;

			if (MoreItem != null)
				MoreItem.VisibleInMainPanel = false;

			UpdateMoreItemVisibility();
			_ignoreNativePropertyUpdates = false;

			// With switchPanels set, an open effects panel gives way to the properties panel.
			if (switchPanels && _editorState.EffectsAreVisible)
				_editorState.SidePanelVisibility = SidePanelState.PropertiesVisible;

			// We do this so that the panel properties are in sync and therefore wont think our properties have changed
			CurrentToolProperties.CopyFrom(_paintControlProperties, false, false);

			UpdateThumbnailFromGallery();
		}

		/// <summary>
		/// Builds new items on every call, in a fixed order of twenty tools. Cursor is appended as
		/// a twenty-first only when its feature switch is on, and a missing IFeatureSwitch counts
		/// as off.
		/// </summary>
		private static List<ToolBarItemVm> GetDefaultToolOrder()
		{
			var defaultToolOrder = new List<ToolBarItemVm>
			{
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Favorites},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Arrow},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Text},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Callouts},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Shape},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Stamp},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Fill},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.VectorSelection},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Selection},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Blur},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.SimplifiedUI},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.MagicWand},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Crop},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.CutOut},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Pen},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Line},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Highlight},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Step},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Eraser},
				new ToolBarItemVm{ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Magnify}
			};

			if (DependencyContainer.Resolve<IFeatureSwitch>()?.IsFeatureEnabled(SwitchedFeature.CursorTool) ?? false)
				defaultToolOrder.Add(new ToolBarItemVm { ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Cursor });

			return defaultToolOrder;
		}

		/// <summary>
		/// Rebuilds the bar as a spacer, the first eight default tools (Favorites through
		/// VectorSelection), the EditMore button, Undo, Redo and a closing spacer. Each Add raises
		/// CollectionChanged, so ExtraTools already holds the remaining defaults when the More item
		/// is set to a clone of the first one, which is Selection.
		/// </summary>
		public void CreateDefaultToolBarItems()
		{
			ToolBarItems.Clear();
			ToolBarItems.Add(new ToolBarItemVm { ItemType = ToolBarItemType.Spacer });

			GetDefaultToolOrder().GetRange(0, 8).ForEach(item => ToolBarItems.Add(item));

			ToolBarItems.Add(new ToolBarItemVm { ItemType = ToolBarItemType.EditMore });
			ToolBarItems.Add(ToolBarCommandManager.Instance().GetToolBarItem(ToolBarCommandType.Undo));
			ToolBarItems.Add(ToolBarCommandManager.Instance().GetToolBarItem(ToolBarCommandType.Redo));
			ToolBarItems.Add(new ToolBarItemVm { ItemType = ToolBarItemType.Spacer });

			MoreItem = ExtraTools.FirstOrDefault()?.Clone() as ToolBarItemVm;

			if (MoreItem != null)
				MoreItem.VisibleInMainPanel = false;

			UpdateMoreItemVisibility();
		}

		private void HelpCustomToolbar()
		{
			_toolsManagerController.HelpCustomToolbar();
		}

		private void HelpTools(ToolMode toolMode)
		{
			_toolsManagerController.HelpTools(toolMode);
		}

		private void HelpSmartRedact()
		{
			_toolsManagerController.HelpSmartRedact();
		}

		/// <summary>
		/// The hotkey number is the item's 1-based position among the non-spacer bar items, up to
		/// 9. The item is first resolved to its matching bar entry, and an item matching the More
		/// item takes the EditMore button's position. Example: on the default bar the non-spacer
		/// items are eight tools, EditMore, Undo and Redo, so the More item gets 9 and Undo gets no
		/// text.
		/// </summary>
		private string GetToolTipHotkeyText(ToolBarItemVm item)
		{
			item = ToolBarItems.FirstOrDefault(i => i.IsConsistent(item)) ?? item;
			if (item != null && item.IsConsistent(MoreItem))
				item = ToolBarItems.FirstOrDefault(i => i.ItemType == ToolBarItemType.EditMore);

			var indexOfItem = ToolBarItems.Where(i => i.ItemType != ToolBarItemType.Spacer).ToList().IndexOf(item);
			// Only make text for up to 9.
			if (indexOfItem < 0 || indexOfItem > 8)
				return string.Empty;

			return String.Format(Resources.ToolHotkeyTextFormat, indexOfItem + 1);
		}

		/// <summary>
		/// Returns the dictionary itself, not a copy, so changes made by callers affect this class.
		/// </summary>
		public Dictionary<ToolMode, PaintPropertiesVm> GetAllToolProperties()
		{
			return _toolProperties;
		}

		/// <summary>
		/// Null is ignored. Tools switch the mode. Effects first call FinishCrop(false) if Crop is
		/// active, then open the effects panel and that effect's properties. Outputs run through
		/// the share manager when the id is known, and commands run their registered command. An
		/// item that is not visible in the main panel then becomes the More item as a clone.
		/// </summary>
		private void ActivateToolBarItem(ToolBarItemVm item)
		{
			if (item == null)
				return;

			switch (item.ItemType)
			{
				case ToolBarItemType.Tool:
					SwitchToToolMode(item.ToolMode);
					break;
				case ToolBarItemType.Effect:
					if (CurrentToolMode == ToolMode.Crop)
						_controlPropertiesController.FinishCrop(false);
					_editorState.ShowEffectsPanel();
					DependencyContainer.Resolve<EffectsPanelControlsVm>().ShowHideEffectPropsCommand.Execute(item.EffectType);
					break;
				case ToolBarItemType.Output:
					var outputVm = _outputManager.GetOutputVmById(item.OutputId);
					if (outputVm != null)
						_shareManager.ViewModel.ActivateOutputCommand.Execute(outputVm);
					break;
				case ToolBarItemType.Command:
					ToolBarCommandManager.Instance().GetCommand(item.CommandId)?.Execute(null);
					break;
				default:
					break;
			}

			// If the item is on the more panel then we want to replace it on the panel
			if (!item.VisibleInMainPanel)
			{
				MoreItem = item.Clone() as ToolBarItemVm;
				UpdateMoreItemVisibility();
			}
		}

		/// <summary>
		/// Tools and effects need the image view, and effects are also unavailable in CutOut.
		/// Outputs and commands defer to their own CanExecute. Unknown outputs and all other types
		/// give false.
		/// </summary>
		private bool CanActivateToolBarItem(ToolBarItemVm item)
		{
			if (item == null)
				return false;

			switch (item.ItemType)
			{
				case ToolBarItemType.Tool:
					return _editorState.IsImageView;
				case ToolBarItemType.Effect:
					return _editorState.IsImageView && CurrentToolMode != ToolMode.CutOut;
				case ToolBarItemType.Output:
					var outputVm = _outputManager.GetOutputVmById(item.OutputId);
					if (outputVm != null)
						return _shareManager.ViewModel.ActivateOutputCommand.CanExecute(outputVm);
					break;
				case ToolBarItemType.Command:
					var manager = ToolBarCommandManager.Instance();
					return manager.GetCommand(item.CommandId)?.CanExecute(null) ?? false;
				default:
					break;
			}
			return false;
		}

		private RelayCommand<ToolBarItemVm> _activateToolBarItemCommand;
		public RelayCommand<ToolBarItemVm> ActivateToolBarItemCommand => _activateToolBarItemCommand ??= new RelayCommand<ToolBarItemVm>(ActivateToolBarItem, CanActivateToolBarItem);

		private RelayCommand _cropResetCommand;
		public RelayCommand CropResetCommand => _cropResetCommand ??= new RelayCommand(ResetCrop, () => _controlPropertiesController.CanResetCrop());

		private void ResetCrop()
		{
			_controlPropertiesController.ResetCrop();
		}

		private RelayCommand<ToolBarItemVm> _removeToolBarItemCommand;
		public RelayCommand<ToolBarItemVm> RemoveToolBarItemCommand => _removeToolBarItemCommand ??= new RelayCommand<ToolBarItemVm>
			(item => ToolBarItems.Remove(item));

		//----------------------------EditMore panel menu actions-----------------------------
		private RelayCommand<DraggableElementMouseCaptureCommandParameters> _mouseMoveCommand;
		public RelayCommand<DraggableElementMouseCaptureCommandParameters> MouseMoveCommand =>
			_mouseMoveCommand ??= new RelayCommand<DraggableElementMouseCaptureCommandParameters>(OnMouseMove);

		private RelayCommand _saveToolbarStateCommand;
		public RelayCommand SaveToolbarStateCommand => _saveToolbarStateCommand ??= new RelayCommand(SaveInitialToolBar);

		/// <summary>
		/// Copies the list, not the items, so SetToInitialToolBar can compare against it and undo a
		/// reorder.
		/// </summary>
		private void SaveInitialToolBar()
		{
			_initialToolBarItems = new List<ToolBarItemVm>(ToolBarItems);
		}

		/// <summary>
		/// Live drag reordering: on each move it finds the bar child under the mouse and moves or
		/// inserts the dragged item relative to it. When a dragged copy matches an item already on
		/// the bar, that item is removed once the mouse is over the panel, so the item is not held
		/// twice. Spacers are exempt from that removal.
		/// </summary>
		private void OnMouseMove(DraggableElementMouseCaptureCommandParameters dragData)
		{
			var data = dragData.DragData as ToolBarItemVm;
			if (data == null)
				return;

			var panel = dragData.DraggingHost;
			var toolBarContainer = panel.FindVisualAncestor<Grid>();
			var toolBarPanel = panel.FindChildInVisualTree<Panel>();
			// Null when the dragged item is not on the bar yet. This decides below between moving
			// an existing element and inserting a new one.
			var dataContainer = panel?.ItemContainerGenerator.ContainerFromItem(data) as FrameworkElement;
			var mousePosition = Mouse.GetPosition(toolBarContainer);

			// remove any overflow items that leave the panel
			if (data.ItemType != ToolBarItemType.Spacer)
			{
				var consistentItem = ToolBarItems.FirstOrDefault(item => item.IsConsistent(data));

				if (consistentItem != null && data != consistentItem)
				{
					var panelBounds = panel.GetBounds(toolBarContainer);
					if (panelBounds.Contains(mousePosition))
						ToolBarItems.Remove(consistentItem);
				}
			}

			var child = toolBarPanel.Children.Cast<FrameworkElement>().FirstOrDefault(c => c.GetBounds(toolBarContainer).Contains(mousePosition));

			FrameworkElement switchPlace = null;
			if (child != null)
			{
				var bounds = child.GetBounds(toolBarContainer);

				if (dataContainer != null)
				{
					if (Equals(dataContainer, child))
						return;

					var myBounds = dataContainer.GetBounds(toolBarContainer);
					// An element already on the bar trades places with the hovered one only after
					// the mouse passes the midpoint of their combined bounds. Example: the hovered
					// child spans 100–140 to the right of the dragged one at 60–100, so the union
					// is 60–140 and the move happens past X = 100.
					if (bounds.Left > myBounds.Left)
					{
						bounds.Union(myBounds);
						if (mousePosition.X > (bounds.Left + bounds.Right) / 2)
							switchPlace = child;
					}
					else if (bounds.Left < myBounds.Left)
					{
						bounds.Union(myBounds);
						if (mousePosition.X < (bounds.Left + bounds.Right) / 2)
							switchPlace = child;
					}
				}
				else
				{
					// A new item goes before the hovered child when the mouse is in that child's
					// left half, and after it otherwise.
					if (child.DataContext is not ToolBarItemVm childPlace)
						return;

					var leftointToRightHalfOfChild = mousePosition.X < bounds.X + bounds.Width / 2;
					if (leftointToRightHalfOfChild)
						ToolBarItems.Insert(ToolBarItems.IndexOf(childPlace), data);
					else
						ToolBarItems.Insert(ToolBarItems.IndexOf(childPlace) + 1, data);
					return;
				}
			}
			else
			{
				// Over the bar but not over any child, a position left of the panel sends the item
				// to the front and any other position sends it to the end.
				var inBarBounds = toolBarContainer.GetBounds(toolBarContainer);
				if (inBarBounds.Contains(mousePosition))
				{
					var panelBounds = toolBarPanel.GetBounds(toolBarContainer);
					if (mousePosition.X < panelBounds.X)
					{
						if (dataContainer == null)
							ToolBarItems.Insert(0, data);
						else
							ToolBarItems.Move(ToolBarItems.IndexOf(data), 0);
					}
					else
					{
						if (dataContainer == null)
							ToolBarItems.Add(data);
						else
							ToolBarItems.Move(ToolBarItems.IndexOf(data), ToolBarItems.Count - 1);
					}

					return;
				}

				// Outside the bar, the dragged item is taken off it.
				if (ToolBarItems.Contains(data))
					ToolBarItems.Remove(data);
			}

			// Reached only when a place to move to was chosen in the midpoint check above.
			if (switchPlace is not { DataContext: ToolBarItemVm switchItem })
				return;

			if (ToolBarItems.Contains(data))
			{
				var myIndex = ToolBarItems.IndexOf(data);
				var newIndex = ToolBarItems.IndexOf(switchItem);
				ToolBarItems.Move(myIndex, newIndex);
			}
			else
			{
				var newIndex = ToolBarItems.IndexOf(switchItem);
				ToolBarItems.Insert(newIndex, data);
			}
		}

		private RelayCommand<DraggableElementMouseCaptureCommandParameters> _dragCompletedCommand;
		public RelayCommand<DraggableElementMouseCaptureCommandParameters> DragCompletedCommand =>
			_dragCompletedCommand ??= new RelayCommand<DraggableElementMouseCaptureCommandParameters>(OnDragCompleted);

		/// <summary>
		/// Clears the dragging flag on every bar item. The parameter is not used.
		/// </summary>
		private void OnDragCompleted(DraggableElementMouseCaptureCommandParameters name)
		{
			foreach (var item in ToolBarItems)
				item.IsDragging = false;
		}

		private RelayCommand _saveToolBarCommand;
		public RelayCommand SaveToolBarCommand => _saveToolBarCommand ??= new RelayCommand(OnSaveToolBar);

		/// <summary>
		/// Saving is left to the controller. Dropping the snapshot means a reset has nothing to
		/// restore until SaveToolbarStateCommand runs again.
		/// </summary>
		private void OnSaveToolBar()
		{
			_toolsManagerController.SaveToolBar();
			_initialToolBarItems = null;
		}

		private RelayCommand _restoreDefaultToolsCommand;
		public RelayCommand RestoreDefaultToolsCommand => _restoreDefaultToolsCommand ??= new RelayCommand(CreateDefaultToolBarItems);

		private RelayCommand _showCustomToolbarHelpCommand;
		public RelayCommand ShowCustomToolbarHelpCommand
		{
			get { return _showCustomToolbarHelpCommand ??= new RelayCommand(HelpCustomToolbar); }
		}

		private RelayCommand<ToolMode> _showToolHelpCommand;
		public RelayCommand<ToolMode> ShowToolHelpCommand
		{
			get { return _showToolHelpCommand ??= new RelayCommand<ToolMode>(HelpTools); }
		}

		private RelayCommand _showSmartRedactHelpCommand;
		public RelayCommand ShowSmartRedactHelpCommand
		{
			get { return _showSmartRedactHelpCommand ??= new RelayCommand(HelpSmartRedact); }
		}

		private RelayCommand _updateMoreItemVisibilityCommand;

		public RelayCommand UpdateMoreItemVisibilityCommand
		{
			get { return _updateMoreItemVisibilityCommand ??= new RelayCommand(UpdateMoreItemVisibility); }
		}

		/// <summary>
		/// With the More item excluded, both flags are false. Otherwise the EditMore slot becomes
		/// an edit button only when there are no extra tools and no hidden item on the bar other
		/// than spacers and EditMore. The More item shows only when it exists and no visible bar
		/// item already matches it.
		/// </summary>
		private void UpdateMoreItemVisibility()
		{
			if (ExcludeMoreItem)
			{
				ReplaceMoreWithEdit = false;
				IsMoreItemVisible = false;
				return;
			}

			ReplaceMoreWithEdit = ExtraTools.Count == 0 && !ToolBarItems.Any(item => !item.VisibleInMainPanel && item.ItemType != ToolBarItemType.Spacer && item.ItemType != ToolBarItemType.EditMore);
			IsMoreItemVisible = MoreItem != null && !ToolBarItems.Any(i => i.VisibleInMainPanel && i.IsConsistent(MoreItem));
		}

		private RelayCommand _resetToolBarPreviousToChangesCommand;
		public RelayCommand ResetToolBarPreviousToChangesCommand
		{
			get { return _resetToolBarPreviousToChangesCommand ??= new RelayCommand(SetToInitialToolBar); }
		}

		/// <summary>
		/// Restores the snapshot only when the bar differs from it in length or at any position. An
		/// unchanged bar is left alone and raises no CollectionChanged. Without a snapshot nothing
		/// happens.
		/// </summary>
		private void SetToInitialToolBar()
		{
			if (_initialToolBarItems != null)
			{
				if (ToolBarItems.Count != _initialToolBarItems.Count)
				{
					ResetToInitialToolBar();
				}
				else
				{
					for (var i = 0; i < ToolBarItems.Count; i++)
					{
						if (!ToolBarItems[i].IsConsistent(_initialToolBarItems[i]))
						{
							ResetToInitialToolBar();
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Clear and each Add raise CollectionChanged, which recomputes ExtraTools and the More
		/// item along the way.
		/// </summary>
		private void ResetToInitialToolBar()
		{
			ToolBarItems.Clear();
			foreach (var item in _initialToolBarItems)
				ToolBarItems.Add(item);
		}

		private RelayCommand<object> _addItemToToolBarCommand;
		public RelayCommand<object> AddItemToToolBarCommand
		{
			get
			{
				// An item already on the bar, checked with IsConsistent, is refused both here and
				// in CanExecute. A spacer is added as a fresh instance, so the object passed in is
				// not placed on the bar. New items go just before the EditMore button, or at the
				// end when there is none.
				return _addItemToToolBarCommand ??= new RelayCommand<object>(itemObj =>
				{
					if (itemObj is not ToolBarItemVm item || ToolBarItems.Any(i => i.IsConsistent(item)))
						return;

					if (item.ItemType == ToolBarItemType.Spacer)
						item = new ToolBarItemVm { ItemType = ToolBarItemType.Spacer };

					var overflowIndex = ToolBarItems.IndexOf(ToolBarItems.FirstOrDefault(i => i.ItemType == ToolBarItemType.EditMore));
					if (overflowIndex >= 0)
						ToolBarItems.Insert(overflowIndex, item);
					else
						ToolBarItems.Add(item);
				}, itemObj => itemObj is ToolBarItemVm item && !ToolBarItems.Any(i => i.IsConsistent(item)));
			}
		}

		private ICommand _hideCantSnapSelectionMessageCommand;
		public ICommand HideCantSnapSelectionMessageCommand => _hideCantSnapSelectionMessageCommand ??= new RelayCommand(() => ToolsPanelProperties.CantSnapSelectionMsg = false);

		private ICommand _hideCantFindSmartMoveObjectsMsgCommand;
		public ICommand HideCantFindSmartMoveObjectsMsgCommand => _hideCantFindSmartMoveObjectsMsgCommand ??= new RelayCommand(() => ToolsPanelProperties.ShowCantFindSmartMoveObjectsMsg = false);

		#region Simplify Color Palette

		/// <summary>
		/// Sets the currently active color paletee
		/// </summary>
		/// <param name="palette">Palette</param>
		public void SetActiveColorPalette(SimplifyColorPaletteDataVm palette)
		{
			// Only user-generated palettes send their id and colors first, and a palette with null
			// colors sends a null list. Every palette type then becomes the active type.
			if (palette.Type == SimplifyPaletteType.UserGenerated)
			{
				var userColorPalette = palette.PaletteColors?
					.Select(paletteColor => new InteropColor(paletteColor))
					.ToList();
				_controlPropertiesController.OnSimplifyActiveUserColorPaletteChanged(palette.Id.ToString(), userColorPalette);
			}
			_controlPropertiesController.OnSimplifyActiveColorPaletteChanged(palette.Type);
		}

		/// <summary>
		/// Called when Custom palette is deleted.
		/// </summary>
		public void DeleteCustomColorPalette()
		{
			// An empty color list is sent to the host as the new custom colors.
			_controlPropertiesController.OnSimplifyCustomColorChanged(new List<InteropColor>());
		}

		/// <summary>
		/// Called when a userGenerated palette is deleted.
		/// </summary>
		public void UserGeneratedPaletteDeleted() => _controlPropertiesController.OnSimplifyActiveUserColorPaletteDeleted();

		#endregion
	}
}
