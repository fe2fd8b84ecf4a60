/*
 * Exposes menu state and commands to a WPF editor view and to a host through IEditorMenuInterop.
 * The constructor stores the injected view models, then builds three menu collections: fixed share
 * entries, one entry per share output, and the effects list. It then subscribes to the share
 * outputs view model, so each later change to its Outputs property rebuilds the outputs menu on
 * the UI thread. The host pushes recent files and undo history in through the interop methods and
 * asks for OCR. CanRegister combines registration state, a registry flag and a container-resolved
 * controller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Threading;
using static TechSmith.DependencyInjection.Dependency;
using ToolsManager;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using EditorDotNet.DetailsView;
using EditorDotNet.DocumentSize;
using EditorDotNet.Effects;
using EditorDotNet.Options;
using EditorDotNet.OCR;
using EditorDotNet.Utils;
using EditorDotNet.Share;
using EditorDotNet.Tagging;
using EditorDotNet.Zoom;
using SnagitCommonDotNet;
using SnagitCommonDotNet.About;
using SnagitCommonDotNet.EffectVms;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.ShareHistory;
using SnagitCommonDotNet.Utilities;

namespace EditorDotNet.TopPanel
{
    public class EditorMenuVm : ViewModelBase, IEditorMenuInterop
    {
        public MenuCommandsProvider MenuCommands { get; }
        public OptionsDialogVm Options { get; }
        public EditorStateManager EditorState { get; }
        public DocumentSizeVm DocSizeVm { get; }
        /// <summary>
        /// Created here rather than injected; UpdateUndoStack replaces its two collections each
        /// time the host pushes history.
        /// </summary>
        public UndoStackVm UndoStack { get; } = new UndoStackVm();
        public EditorShareViewModel ShareVm { get; }
        private readonly IShareHistory _shareHistory;
        private readonly SharingStateViewModel _sharingState;
        private readonly IRedirect _redirect;
        public AboutDialogViewModel AboutDialogVm { get; }
        /// <summary>
        /// One instance for the object's lifetime; SetRecentFiles clears and refills it instead of
        /// replacing it, so bindings to the collection stay attached.
        /// </summary>
        public ObservableCollection<InteropRecentFile> RecentFiles { get; } = new ObservableCollection<InteropRecentFile>();
        public ZoomVm ZoomViewModel { get; }
        public EditorEffectsVm Effects { get; }
        public OnboardingVm OnboardingVm { get; }
        public DetailsViewModel Details { get; }
        public SelectedDocumentTagsVm Tags { get; }
        public ToolControlsVm ToolsVm { get; }
        public OcrResultVm OcrResultVm { get; }

        /// <summary>
        /// Both share collections start empty so bindings see a non-null value, and the populate
        /// methods later replace them with new collections.
        /// </summary>
        private ObservableCollection<MenuItemVm> _shareMenuOutputs = new ObservableCollection<MenuItemVm>();
        private ObservableCollection<MenuItemVm> _shareMenuStatic = new ObservableCollection<MenuItemVm>();
        /// <summary>
        /// Null until PopulateEffectsMenu runs from the constructor.
        /// </summary>
        private ObservableCollection<MenuItemVm> _effectsMenuItems;

        /// <summary>
        /// The populate methods assign a whole new collection, so this setter's SetProperty call is
        /// what tells the view to rebind.
        /// </summary>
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

        public EditorMenuVm(MenuCommandsProvider menuCommands, OptionsDialogVm options, EditorStateManager editorState,
            DocumentSizeVm docSizeVm, EditorShareManager shareManager, AboutDialogViewModel aboutDialogVm, ZoomVm zoomVm,
            EditorEffectsVm effects, OnboardingVm onboardingVm, DetailsViewModel details,
            SelectedDocumentTagsVm tags, ToolControlsVm toolsVm, OcrResultVm ocrResultVm,
            IShareHistory shareHistory, SharingStateViewModel sharingState, IRedirect redirect)
        {
            MenuCommands = menuCommands;
            Options = options;
            EditorState = editorState;        
            DocSizeVm = docSizeVm;
            // Only the manager's view model is kept, and the share menus read their commands and
            // outputs from it.
            ShareVm = shareManager.ViewModel;
            AboutDialogVm = aboutDialogVm;
            ZoomViewModel = zoomVm;
            Effects = effects;
            OnboardingVm = onboardingVm;
            Details = details;
            Tags = tags;
            ToolsVm = toolsVm;
            OcrResultVm = ocrResultVm;

            _shareHistory = shareHistory;
            _sharingState = sharingState;
            _redirect = redirect;

            // ShareVm and Effects must already be assigned here, because the menu items take their
            // commands from them.
            PopulateShareMenuStatics();
            PopulateShareMenuOutputs();
            PopulateEffectsMenu();
            
            // Subscribed after the first build, so outputs menus are rebuilt only for changes made
            // after construction.
            ShareVm.OutputsVm.PropertyChanged += OnOutputViewModelPropertyChanged;
        }

        private void OnOutputViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Changes to any other property of the outputs view model leave the menu untouched.
            if (args.PropertyName == nameof(ShareVm.OutputsVm.Outputs))
            {
                // The event may be raised off the UI thread, so the rebuild is routed through
                // CallOnUIThread before it touches bound collections.
                UtilityMethods.CallOnUIThread(PopulateShareMenuOutputs, false);
            }

        }

        private void PopulateShareMenuStatics()
        {
            // Final order is five entries: history, null, output preferences, null, share
            // properties.
            var shareMenuStatic = new ObservableCollection<MenuItemVm>
            {
                new MenuItemVm
                {
                    Text = SnagitCommonDotNetRes.Resources.ShareShareHistoryText,
                    Command = new RelayCommand(() =>
                    {
                        _shareHistory.OpenShareHistoryWindow();
                    })
                },
                null,
                new MenuItemVm
                {
                    Text = SnagitCommonDotNetRes.Resources.ShareOutputPreferencesMenuText,
                    Command = ShareVm.ShowOutputPreferencesCommand
                }
            };

            shareMenuStatic.Add(null);
            shareMenuStatic.Add(new MenuItemVm
            {
                Text = SnagitCommonDotNetRes.Resources.ShareSharePropertiesMenuText,
                Command = ShareVm.OutputsFileTypeCommand
            });

            // Assigned once, after it is complete, so the view receives a single property change.
            ShareMenuStatic = shareMenuStatic;
        }

        private void PopulateShareMenuOutputs()
        {
            // A fresh collection on every rebuild; with no outputs it stays empty and gets no
            // trailing null.
            var shareMenu = new ObservableCollection<MenuItemVm>();

            if (ShareVm.OutputsVm.Outputs.Count > 0)
            {
                var outputSupportsModeConverter = new OutputSupportsShareTypeConverter();

                foreach (var output in ShareVm.OutputsVm.Outputs)
                {
                    var currentOutput = output;
                    var item = new MenuItemVm()
                    {
                        Text = currentOutput.Title,
                        Icon = currentOutput.IconBitmap
                    };

                    // An output with its own menu gets a command that does nothing when run. Its
                    // CanExecute passes the output's ShareTypes and the current document's share
                    // type through the converter, and that result decides whether the item is
                    // enabled.
                    if (currentOutput.HasMenu)
                    {
                        item.Command = new RelayCommand(() =>
                        {
                            //Do nothing
                        }, () => (bool)outputSupportsModeConverter.Convert(new object[] {currentOutput.ShareTypes, _sharingState.CurrentDocumentShareType}, typeof(bool), null, CultureInfo.CurrentCulture));

                        // A placeholder child gives the item a submenu before its real entries
                        // exist.
                        item.Children.Add(
                            new MenuItemVm()
                            {
                                Text = "Loading..."
                            }
                        );

                        // Each opening clears the children, placeholder included, and builds them
                        // again from OutputMenuFactory. The submenu therefore reflects the
                        // output's state at the moment it opens.
                        item.SubmenuOpenedCommand = new RelayCommand(() =>
                        {
                            item.Children.Clear();

                            var factory = new OutputMenuFactory(output, ShareVm.ActivateOutputCommand);
                            var children = factory.GetOutputMenuViewModels();

                            foreach (var child in children)
                            {
                                item.Children.Add(child);
                            }
                        });
                    }
                    else
                    {
                        // Outputs without a menu activate directly, passing the output itself as
                        // the command parameter.
                        item.Command = ShareVm.ActivateOutputCommand;
                        item.CommandParameter = currentOutput;
                    }

                    shareMenu.Add(item);
                }
                // The trailing null is added only when at least one output was listed.
                shareMenu.Add(null);
            }
            ShareMenuOutputs = shareMenu;
        }

        private void PopulateEffectsMenu()
        {
            // Eleven fixed items share ActivateEffectCommand. Each passes its EffectType both as
            // parameter and as Icon. Text and type names differ in places, for example
            // MenuFiltersText sends EffectType.Transparent and MenuCaptureInfoText sends
            // EffectType.Footer.
            EffectsMenuItems = new ObservableCollection<MenuItemVm>
            {
                new MenuItemVm
                {
                    Text = SnagitCommonDotNetRes.Resources.MenuBorderText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.Border,
                    Icon = EffectType.Border
                },
                new MenuItemVm
                {
                    Text = SnagitCommonDotNetRes.Resources.MenuEdgesText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.Edges,
                    Icon = EffectType.Edges
                },
                new MenuItemVm
                {
                    Text = SnagitCommonDotNetRes.Resources.MenuCaptureInfoText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.Footer,
                    Icon = EffectType.Footer
                },
                new MenuItemVm
                {
                    Text = SnagitCommonDotNetRes.Resources.MenuPerspectiveText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.Perspective,
                    Icon = EffectType.Perspective
                },
                new MenuItemVm
                {
                    Text = SnagitCommonDotNetRes.Resources.MenuPageCurlText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.PageCurl,
                    Icon = EffectType.PageCurl
                },
                new MenuItemVm
                {
                    Text = SnagitCommonDotNetRes.Resources.MenuShadowText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.Shadow,
                    Icon = EffectType.Shadow
                },
                new MenuItemVm
                {
                    Text = SnagitCommonDotNetRes.Resources.MenuFiltersText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.Transparent,
                    Icon = EffectType.Transparent
                },
                new MenuItemVm
                {
                    Text = SnagitCommonDotNetRes.Resources.MenuColorAdjustmentText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.ColorAdjust,
                    Icon = EffectType.ColorAdjust
                },
                new MenuItemVm
                {
                    Text = SnagitCommonDotNetRes.Resources.MenuColorReplacementText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.ColorReplace,
                    Icon = EffectType.ColorReplace
                },
                new MenuItemVm
                {
                    Text = SnagitCommonDotNetRes.Resources.MenuSpotlightMagnifyText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.Magnify,
                    Icon = EffectType.Magnify
                },
                new MenuItemVm
                {
                    Text = SnagitCommonDotNetRes.Resources.MenuWatermarkText,
                    Command = Effects.ActivateEffectCommand,
                    CommandParameter = EffectType.Watermark,
                    Icon = EffectType.Watermark
                }
            };
        }

        /// <summary>
        /// Clearing then adding mutates the same collection, so bound views update in place.
        /// </summary>
        public void SetRecentFiles(List<InteropRecentFile> recentFilesList)
        {
            RecentFiles.Clear();
            recentFilesList.ForEach(file =>
            {
                RecentFiles.Add(file);
            });

            // RecentFilesEnabled is computed from Count and raises no change itself, so this call
            // is its only notification.
            OnPropertyChanged(nameof(RecentFilesEnabled));
        }

        public void ShowCustomBackgroundColorDialog()
        {
            MenuCommands.ShowCustomBackgroundColorDialog();
        }

        public void DoOcr(bool copyToClipboard)
        {
            // Queued on the calling thread's dispatcher at Normal priority, so this method returns
            // before OCR runs. The callback returns null as the DispatcherOperationCallback
            // delegate requires.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal,
                (DispatcherOperationCallback)(a =>
                {
                    MenuCommands.DoOcr(copyToClipboard);
                    return null;
                }), null);
        }

        /// <summary>
        /// Lets the host skip building undo history when the undo stack view is not visible.
        /// </summary>
        public bool ShouldUpdateUndoStack()
        {
            return MenuCommands.IsUndoStackVisible();
        }

        public void UpdateUndoStack(List<UndoStackEntry> stack, int currentOperationIndex)
        {
            // Entries up to and including currentOperationIndex become the undo list and the rest
            // the redo list. With 5 entries and index 2, undo gets entries 0 to 2 and redo gets 3
            // and 4. Index -1 puts everything in redo, and an index of 4 or more leaves redo
            // empty.
            UndoStack.UndoStack = stack.Take(currentOperationIndex + 1).ToObservableCollection();
            UndoStack.RedoStack = stack.Skip(currentOperationIndex + 1).ToObservableCollection();
        }

        /// <summary>
        /// True when the editor is unregistered, or when the RegDecideLater registry flag is set.
        /// </summary>
        private bool IsIdentityAllowed =>
            !EditorState.IsRegistered || RegistryConfig.GetValue(BoolItem.RegDecideLater);

        /// <summary>
        /// Because IsRegistered must be true here, IsIdentityAllowed reduces to the RegDecideLater
        /// flag. The controller is resolved from the container on every read.
        /// </summary>
        public bool CanRegister => EditorState.IsRegistered && IsIdentityAllowed
           && DependencyContainer.Resolve<IAppUtilsController>().AllowRegistrationDialog();

        /// <summary>
        /// Derived from the collection count, so it only updates in the view when SetRecentFiles
        /// raises its notification.
        /// </summary>
        public bool RecentFilesEnabled => RecentFiles.Count > 0;
    }
}
