/*
 * Builds the view model behind the editor's top menu. It holds the editor's other view models so
 * menu bindings can reach them, and it builds three menu collections: static share entries, one
 * entry per enabled share output, and a fixed list of effects. The constructor fills all three,
 * then subscribes to output and tray-selection changes. From then on the output menu is rebuilt on
 * the UI thread whenever EnabledOutputs changes, and the combine-video flag follows the tray
 * selection. The interop methods forward recent files, OCR, video playback state and registration
 * refreshes into the shared editor state or the menu commands.
 */
using EditorDotNet.BottomPanel.Tray;
using EditorDotNet.DetailsView;
using EditorDotNet.DocumentSize;
using EditorDotNet.Effects;
using EditorDotNet.Onboarding;
using EditorDotNet.Options;
using EditorDotNet.Share;
using EditorDotNet.Tagging;
using EditorDotNet.TopPanel.Menu.Debug;
using EditorDotNet.Utils;
using EditorDotNet.Zoom;
using SnagitCommonDotNet;
using SnagitCommonDotNet.About;
using EditorDotNet.Commands;
using SnagitCommonDotNet.EffectVms;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.OCR;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.ShareHistory;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using ToolsManager;
using EditorDotNet.ToolsManager;
using WPFCommonControls;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using DetailsViewModel = EditorDotNet.DetailsView.DetailsViewModel;

namespace EditorDotNet.TopPanel.Menu
{
    /// <summary>
    /// Marks the class for dependency resolution under IEditorMenuInterop, the interface whose
    /// members the public methods below implement.
    /// </summary>
    [CodeGeneration.Classification.DependencyResolution(typeof(IEditorMenuInterop))]
    internal sealed class EditorMenuVm : ViewModelBase, IEditorMenuInterop
    {
        /// <summary>
        /// The instance is never replaced; SetRecentFiles refills it in place, and
        /// RecentFilesEnabled reads its count.
        /// </summary>
        public ObservableCollection<InteropRecentFile> RecentFiles { get; } = new ObservableCollection<InteropRecentFile>();

        private readonly IShareHistory _shareHistory;
        private readonly SharingStateViewModel _sharingState;
        private readonly IAppUtilsController _appUtilsController;
        private readonly IRegistryConfig _registryConfig;

        public MenuCommandsProvider MenuCommands { get; }
        public CommandHistory CommandHistory { get; }
        public OptionsDialogVm Options { get; }
        public EditorStateManager EditorState { get; }
        public IParentWindowWrapper ParentWindow { get; }
        public DocumentSizeVm DocSizeVm { get; }
        public EditorShareViewModel ShareVm { get; }
        public AboutDialogViewModel AboutDialogVm { get; }
        public ZoomVm ZoomViewModel { get; }
        public EffectsPanelControlsVm Effects { get; }
        public OnboardingVm OnboardingVm { get; }
        public DetailsViewModel Details { get; }
        public SelectedDocumentTagsVm Tags { get; }
        public ToolControlsVm ToolsVm { get; }
        public OcrResultVm OcrResultVm { get; }
        public DebugMenuViewModel DebugMenuVm { get; }
        public TrayViewModel TrayVm { get; }

        /// <summary>
        /// These collections are rebuilt whole and reassigned through their properties; null
        /// entries are inserted between groups of items.
        /// </summary>
        private ObservableCollection<MenuItemVm> _shareMenuOutputs = new ObservableCollection<MenuItemVm>();
        private ObservableCollection<MenuItemVm> _shareMenuStatic = new ObservableCollection<MenuItemVm>();
        private ObservableCollection<MenuItemVm> _effectsMenuItems;
        /// <summary>
        /// Starts true; after the first tray selection change it holds whether every selected item
        /// is an mp4.
        /// </summary>
        private bool _isCombineVideoEnabled = true;

        public EditorMenuVm(
            MenuCommandsProvider menuCommands,
            CommandHistory commandHistory,
            OptionsDialogVm options,
            EditorStateManager editorState,
            IParentWindowWrapper parentWindow,
            DocumentSizeVm docSizeVm,
            EditorShareManager shareManager,
            AboutDialogViewModel aboutDialogVm,
            ZoomVm zoomVm,
            EffectsPanelControlsVm effects,
            OnboardingVm onboardingVm,
            DetailsViewModel details,
            SelectedDocumentTagsVm tags,
            ToolControlsVm toolsVm,
            OcrResultVm ocrResultVm,
            IDebugMenu debugMenu,
            ITray tray,
            IShareHistory shareHistory,
            SharingStateViewModel sharingState,
            IAppUtilsController appController,
            IRegistryConfig registryConfig)
        {
            MenuCommands = menuCommands;
            CommandHistory = commandHistory;
            Options = options;
            EditorState = editorState;
            ParentWindow = parentWindow;
            DocSizeVm = docSizeVm;
            // Only the inner view models of the share manager, debug menu and tray are kept, not
            // the objects passed in.
            ShareVm = shareManager.ViewModel;
            AboutDialogVm = aboutDialogVm;
            ZoomViewModel = zoomVm;
            Effects = effects;
            OnboardingVm = onboardingVm;
            Details = details;
            Tags = tags;
            ToolsVm = toolsVm;
            OcrResultVm = ocrResultVm;
            DebugMenuVm = debugMenu.ViewModel;
            TrayVm = tray.Model;

            _shareHistory = shareHistory;
            _sharingState = sharingState;
            _appUtilsController = appController; 
            _registryConfig = registryConfig;

            // ShareVm must already be assigned, because the share builders read it. The first
            // build runs here synchronously, before the handlers are attached.
            PopulateShareMenuStatics();
            PopulateShareMenuOutputs();
            PopulateEffectsMenu();
            ShareVm.OutputsVm.PropertyChanged += OnOutputViewModelPropertyChanged;
            TrayVm.SelectedItems.CollectionChanged += OnSelectedItemsChanged;

        }
        private void OnSelectedItemsChanged(object sender, 
                                            NotifyCollectionChangedEventArgs e)
        {
            // All is true for an empty selection, so clearing the tray enables combining. The
            // extension is compared without a dot and case-insensitively: {a.MP4, b.mp4} gives
            // true, {a.mp4, b.png} gives false.
            bool isAnyVideo = TrayVm.SelectedItems.All(item => 
                                item.Extension.Equals("mp4", 
                                StringComparison.OrdinalIgnoreCase));
            IsCombineVideoEnabled = isAnyVideo;
        }

        private void OnOutputViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Changes to any other property of the outputs view model are ignored.
            if (args.PropertyName == nameof(OutputsViewModel.EnabledOutputs))
            {
                // The rebuild is marshalled to the UI thread because it replaces a collection
                // bound to the menu.
                UtilityMethods.CallOnUIThread(PopulateShareMenuOutputs, false);
            }
        }
        /// <summary>
        /// Builds three fixed entries: share history, output preferences and share properties, with
        /// a null entry between each.
        /// </summary>
        private void PopulateShareMenuStatics()
        {
            ObservableCollection<MenuItemVm> menuItems = new ObservableCollection<MenuItemVm>()
            {
                new MenuItemVm()
                {
                    Text = Resources.ShareShareHistoryText,
                    Command = new RelayCommand(() => { _shareHistory.OpenShareHistoryWindow(); }),
                },
                null,
                new MenuItemVm()
                {
                    Text = Resources.ShareOutputPreferencesMenuText,
                    Command = ShareVm.ShowOutputPreferencesCommand,
                },
            };
            menuItems.Add(null);
            menuItems.Add(new MenuItemVm()
            {
                Text = Resources.ShareSharePropertiesMenuText,
                Command = ShareVm.OutputsFileTypeCommand,
            });

            ShareMenuStatic = menuItems;
        }
        private void PopulateShareMenuOutputs()
        {
            ObservableCollection<MenuItemVm> menuItems = new ObservableCollection<MenuItemVm>();
            // With no enabled outputs the result is an empty collection, and no trailing null is
            // added.
            if (ShareVm.OutputsVm.EnabledOutputs.Count != 0)
            {
                OutputSupportsShareTypeConverter outputSupportsModeConverter = new OutputSupportsShareTypeConverter();
                foreach (OutputViewModel output in ShareVm.OutputsVm.EnabledOutputs)
                {
                    // The output is copied to a local that the CanExecute lambda below captures.
                    OutputViewModel currentOutput = output;
                    MenuItemVm item = new MenuItemVm
                    {
                        Text = currentOutput.Title,
                        Icon = currentOutput.IconBitmap,
                    };
                    if (currentOutput.HasMenu)
                    {
                        // Outputs with a submenu get an execute action that does nothing. Only
                        // CanExecute matters: the item is enabled when the converter reports that
                        // the output's ShareTypes support the current document's share type, read
                        // at the time of each query.
                        item.Command = new RelayCommand(
                            () => { },
                            () => (bool)outputSupportsModeConverter.Convert(
                                new object[] { currentOutput.ShareTypes, _sharingState.CurrentDocumentShareType },
                                typeof(bool),
                                null,
                                CultureInfo.CurrentCulture));
                        // A placeholder child lets the item show as a submenu before any entries
                        // are built.
                        item.Children.Add(new MenuItemVm { Text = "Loading..." });
                        item.SubmenuOpenedCommand = new RelayCommand(
                            () =>
                            {
                                // Clearing first means each opening rebuilds the children from
                                // OutputMenuFactory instead of appending to the previous set.
                                item.Children.Clear();
                                foreach (MenuItemVm menuItemVm in new OutputMenuFactory(output, ShareVm.ActivateOutputCommand).GetOutputMenuViewModels())
                                {
                                    item.Children.Add(menuItemVm);
                                }
                            });
                    }
                    else
                    {
                        // Outputs without a submenu activate directly, passing the output itself
                        // as the command parameter.
                        item.Command = ShareVm.ActivateOutputCommand;
                        item.CommandParameter = currentOutput;
                    }
                    menuItems.Add(item);
                }
                // A single null entry follows the last output.
                menuItems.Add(null);
            }
            // Assigning a new collection, rather than editing the old one, raises the property
            // change so bindings switch to the rebuilt list.
            ShareMenuOutputs = menuItems;
        }

        /// <summary>
        /// Builds eleven fixed entries. Each one uses ActivateEffectCommand and passes its
        /// EffectType both as the command parameter and as the Icon value.
        /// </summary>
        private void PopulateEffectsMenu()
        {
            var items = new ObservableCollection<MenuItemVm>()
            {
                new MenuItemVm()
                {
                    Text = Resources.MenuBorderText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.EnhancedBorder,
                    Icon = EffectType.EnhancedBorder
                },
                new MenuItemVm()
                {
                    Text = Resources.MenuEdgesText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.Edges,
                    Icon = EffectType.Edges
                },
                new MenuItemVm()
                {
                    Text = Resources.MenuCaptureInfoText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.CaptureInfo,
                    Icon = EffectType.CaptureInfo
                },
                new MenuItemVm()
                {
                    Text = Resources.MenuPerspectiveText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.Perspective,
                    Icon = EffectType.Perspective
                },
                new MenuItemVm()
                {
                    Text = Resources.MenuPageCurlText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.PageCurl,
                    Icon = EffectType.PageCurl
                },
                new MenuItemVm()
                {
                    Text = Resources.MenuShadowText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.Shadow,
                    Icon = EffectType.Shadow
                },
                new MenuItemVm()
                {
                    Text = Resources.MenuFiltersText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.Filters,
                    Icon = EffectType.Filters
                },
                new MenuItemVm()
                {
                    Text = Resources.MenuColorAdjustmentText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.ColorAdjustments,
                    Icon = EffectType.ColorAdjustments
                },
                new MenuItemVm()
                {
                    Text = Resources.MenuColorReplacementText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.ColorSwap,
                    Icon = EffectType.ColorSwap
                },
                new MenuItemVm()
                {
                    Text = Resources.MenuSpotlightMagnifyText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.MagnifyingGlass,
                    Icon = EffectType.MagnifyingGlass
                },
                new MenuItemVm()
                {
                    Text = Resources.MenuWatermarkText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.Watermark,
                    Icon = EffectType.Watermark
                },
            };
            EffectsMenuItems = items;
        }

        /// <summary>
        /// recentFilesList must not be null. The contents are replaced in place because RecentFiles
        /// has no setter, and RecentFilesEnabled is raised by hand because it is computed from the
        /// count.
        /// </summary>
        public void SetRecentFiles(List<InteropRecentFile> recentFilesList)
        {
            RecentFiles.Clear();
            recentFilesList.ForEach(
                file =>
                {
                    RecentFiles.Add(file);
                }
            );

            OnPropertyChanged(nameof(RecentFilesEnabled));
        }

        public void ShowCustomBackgroundColorDialog()
        {
            MenuCommands.ShowCustomBackgroundColorDialog();
        }

        public void DoOcr(bool previewInEditor, bool detectColors, bool copyToClipboard, bool isCaptureOcr)
        {
            // The OCR call is queued at Normal priority on the calling thread's dispatcher, so
            // DoOcr returns before the OCR runs.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(_ =>
            {
                MenuCommands.DoOcr(previewInEditor, detectColors, copyToClipboard, isCaptureOcr);
                return null;
            }), null);
        }

        public void SetVideoIsPlaying(bool isPlaying)
        {
            EditorState.IsPlaying = isPlaying;
        }
        public void SetVideoIsMuted(bool isMuted)
        {
            EditorState.IsMuted = isMuted;
        }

        public bool IsCombineVideoEnabled
        {
            get => _isCombineVideoEnabled;

            set => SetProperty(ref _isCombineVideoEnabled, value);
        }

        /// <summary>
        /// Recomputed on every read with a new IdentityCheck. A null EditorState counts as not
        /// registered.
        /// </summary>
        public bool IsIdentityAllowed
        {
            get
            {
                return new IdentityCheck(_appUtilsController, _registryConfig)
                    .IsAllowed(EditorState?.IsRegistered ?? false);

            }
        }

        public bool CanRegister
        {
            // All three conditions must hold; with && short-circuiting, AllowUserToRegister is
            // called only when the first two are true.
            get { return EditorState.IsRegistered && IsIdentityAllowed && _appUtilsController.AllowUserToRegister(); }
        }

        /// <summary>
        /// Both properties are computed and raise no notifications themselves, so callers must
        /// invoke this after the registration state changes.
        /// </summary>
        public void UpdateRegistrationState()
        {
            OnPropertyChanged(nameof(CanRegister));
            OnPropertyChanged(nameof(IsIdentityAllowed));
        }

        /// <summary>
        /// Computed on each read and notified only from SetRecentFiles.
        /// </summary>
        public bool RecentFilesEnabled => RecentFiles.Count > 0;

        public ObservableCollection<MenuItemVm> ShareMenuOutputs
        {
            get => _shareMenuOutputs;
            set => SetProperty(ref _shareMenuOutputs, value);
        }
        public ObservableCollection<MenuItemVm> ShareMenuStatic
        {
            get => _shareMenuStatic;
            set => SetProperty(ref _shareMenuStatic, value);
        }
        public ObservableCollection<MenuItemVm> EffectsMenuItems
        {
            get => _effectsMenuItems;
            set => SetProperty(ref _effectsMenuItems, value);
        }
    }
}
