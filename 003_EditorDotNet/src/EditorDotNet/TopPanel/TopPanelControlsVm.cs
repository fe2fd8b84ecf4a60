/*
 * Backs the editor's top panel by collecting the menu, tools, share, create-menu and banner view
 * models and exposing the commands the panel binds to. The constructor stores the injected
 * services, fills the create menu and, only when identity is not allowed, builds FakeProfileVm.
 * Window commands act on the parent window's native handle through User32: they show, restore or
 * minimize it, send it a close message, or start a title-bar drag. Print-preview and copy commands
 * pass their work to the top panel controller, which also supplies most of their enabled checks.
 * Every command is created on first get and cached in its backing field, so bindings keep one
 * instance.
 */
using EditorDotNet.Onboarding;
using EditorDotNet.Share;
using EditorDotNet.TopPanel.CreateMenu;
using EditorDotNet.TopPanel.LibraryConversion;
using EditorDotNet.TopPanel.Menu;
using EditorDotNet.Utils;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.ViewModel;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using System;
using System.Windows.Input;
using System.Windows;
using ToolsManager;
using EditorDotNet.ToolsManager;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using EditorDotNet.InAppMessaging;
using SnagitCommonDotNetRes;
using TechSmith.Win32;

namespace EditorDotNet.TopPanel
{
    [CodeGeneration.Classification.DependencyResolution(typeof(TopPanelControlsVm))]
    internal sealed class TopPanelControlsVm : ViewModelBase
    {
        /// <summary>
        /// Hit-test value passed as wParam in DragWindowCommand; Windows reads 2 as the caption
        /// (HTCAPTION), so the press is handled like a press on a normal title bar.
        /// </summary>
        private const int HitTestCaption = 2;

        private bool _closeBlockedByTransferPopupOpen;

        private readonly ITopPanelController _topPanelController;
        private readonly IEditorMenuController _editorMenuController;
        private readonly EditorShareManager _shareManager;
        private readonly IAppUtilsController _appUtilsController;
        private readonly IRegistryConfig _registryConfig;

        private bool _moreToolsPopupIsOpen;
        private bool _customizeToolsPopupIsOpen;
        private bool _moreEditButtonVisibleInTools;
        private bool _copiedToClipboard;

        #region RelayCommands

        private RelayCommand _showCustomizeToolsPanelCommand;
        private ICommand _updateOnboardingChecklistCommand;
        private RelayCommand _maximizeRestoreCommand;
        private RelayCommand _minimizeCommand;
        private RelayCommand _closeCommand;
        private RelayCommand _dragWindowCommand;
        private ICommand _printPreviewPrintCommand;
        private ICommand _printPreviewPageSetupCommand;
        private ICommand _printPreviewNumPageToggleCommand;
        private ICommand _printPreviewPrevPageCommand;
        private ICommand _printPreviewNextPageCommand;
        private ICommand _printPreviewZoomInCommand;
        private ICommand _printPreviewZoomOutCommand;
        private ICommand _printPreviewCloseCommand;
        private RelayCommand _trackToolBarEditCommand;
        private RelayCommand _copyAllToClipboardCommand;
        private RelayCommand<FrameworkElement> _openSysmenuCommand;
        private RelayCommand<Point> _openSysmenuAtPointCommand;
        #endregion
        
        public TopPanelControlsVm(
            ITopPanelController topPanelController,
            IEditorMenuController editorMenuController,
            EditorShareManager shareManager,
            EditorMenuVm menuVm, EditorStateManager editorState,
            ToolControlsVm toolsVm,
            IInAppMessageProcessor inAppMessaging,
            IParentWindowWrapper parentWindowWrapper,
            ILibraryConverter libraryConverter,
            IAppUtilsController appController,
            IRegistryConfig registryConfig,
            IUserAction identityUserAction)
        {
            _topPanelController = topPanelController;
            _editorMenuController = editorMenuController;
            _shareManager = shareManager;
            _appUtilsController = appController;
            _registryConfig = registryConfig;
            
            MenuVm = menuVm;
            EditorState = editorState;
            ToolsVm = toolsVm;
            ParentWindow = parentWindowWrapper;
            ConversionBannerVm = libraryConverter.BannerViewModel;
            // The create menu receives the combine-images flag, and the items below are appended
            // to its list in order.
            CreateMenuVm = new CreateMenuVm(EditorState.IsCombineImagesEnabled, editorState);
            
            // The template item is added only when combine images is enabled, and before the video
            // item, so it precedes it.
            if(EditorState.IsCombineImagesEnabled)
            {
                CreateMenuVm.MenuItems.Add(new CreateMenuItemVm()
                {
                    GlyphName = "CreateNewTemplateGlyph",
                    Title = Resources.CreateButtonDropDownNewTemplate,
                    Description = Resources.CreateButtonDropDownNewTemplateSubText,
                    ItemActionCommand = MenuVm.MenuCommands.FileCreateImageFromTemplateCommand
                });                
            }

            // Always added and flagged IsLastItem; any item appended after this one would come
            // after the item marked last.
            CreateMenuVm.MenuItems.Add(new CreateMenuItemVm()
            {
                GlyphName = "CreateVideoFromImagesGlyph",
                Title = Resources.CreateButtonDropDownNewVideoFromImages,
                Description = Resources.CreateButtonDropDownNewVideoFromImagesSubText,
                IsLastItem = true,
                ItemActionCommand = MenuVm.MenuCommands.CreateButtonNewVideoFromImagesCommand
            });

            InAppMessagingBannerVm = inAppMessaging.GetBannerViewModel();

            // IsIdentityAllowed reads EditorState.IsRegistered, so this check must stay after
            // EditorState is assigned. When identity is allowed, FakeProfileVm stays null.
            if (!IsIdentityAllowed)
            {
                FakeProfileVm = new ProfileViewModel(null, identityUserAction);
                // Whether updates can be checked follows the app controller's auto-update support.
                FakeProfileVm.CanCheckForUpdates = _appUtilsController.AllowAutoUpdateSupport();
            }
        }

        /// <summary>
        /// Fetches the shared onboarding instance on each get instead of holding a reference.
        /// </summary>
        public OnboardingVm OnboardingViewModel => OnboardingVm.Instance();
        public EditorStateManager EditorState { get; }
        /// <summary>
        /// Read through the share manager on each get, so it reflects whatever view model the
        /// manager holds at that moment.
        /// </summary>
        public EditorShareViewModel ShareVm => _shareManager.ViewModel;
        public EditorMenuVm MenuVm { get; }
        public ToolControlsVm ToolsVm { get; }
        public CreateMenuVm CreateMenuVm { get; }
        public InAppMessagingBannerViewModel InAppMessagingBannerVm { get; }
        public IParentWindowWrapper ParentWindow { get; }
        public LibraryConversionBannerViewModel ConversionBannerVm { get; }

        public ProfileViewModel FakeProfileVm { get; }

        /// <summary>
        /// Recomputed on every get with a new IdentityCheck, and a null EditorState counts as not
        /// registered. Nothing is stored, so bindings only re-read it when UpdateRegistrationState
        /// raises its change notification.
        /// </summary>
        public bool IsIdentityAllowed => new IdentityCheck(_appUtilsController, _registryConfig).IsAllowed(EditorState?.IsRegistered ?? false);
        

        /// <summary>
        /// Call after registration changes. Notifications are raised by string name, so a renamed
        /// property would silently stop updating; the menu view model then refreshes its own
        /// registration state.
        /// </summary>
        public void UpdateRegistrationState()
        {
            OnPropertyChanged("CanRegister");
            OnPropertyChanged("IsIdentityAllowed");
            MenuVm.UpdateRegistrationState();
        }

        public bool CloseBlockedByTransferPopupOpen
        {
            get => _closeBlockedByTransferPopupOpen;
            set => SetProperty(ref _closeBlockedByTransferPopupOpen, value);
        }

        public bool MoreToolsPopupIsOpen
        {
            get => _moreToolsPopupIsOpen;
            set => SetProperty(ref _moreToolsPopupIsOpen, value);
        }

        public bool CustomizeToolsPopupIsOpen
        {
            get => _customizeToolsPopupIsOpen;
            set => SetProperty(ref _customizeToolsPopupIsOpen, value);
        }
        
        public bool MoreEditButtonVisibleInTools
        {
            get => _moreEditButtonVisibleInTools;
            set => SetProperty(ref _moreEditButtonVisibleInTools, value);
        }
        
        /// <summary>
        /// Set by CopyAllToClipboardCommand to the result of the most recent copy.
        /// </summary>
        public bool CopiedToClipboard
        {
            get => _copiedToClipboard;
            set => SetProperty(ref _copiedToClipboard, value);
        }

        /// <summary>
        /// Only opens the popup; nothing here sets CustomizeToolsPopupIsOpen back to false.
        /// </summary>
        public RelayCommand ShowCustomizeToolsPanelCommand => _showCustomizeToolsPanelCommand ?? (_showCustomizeToolsPanelCommand = new RelayCommand(()=>
        {
            CustomizeToolsPopupIsOpen = true;
        }));
        
        public ICommand UpdateOnboardingChecklistCommand => _updateOnboardingChecklistCommand ?? (_updateOnboardingChecklistCommand = new RelayCommand(()=>
        {
            // Marks the Share onboarding step complete on the shared instance.
            OnboardingVm.Instance().MarkCompleted(OnboardingType.Share);
        }));
        
        #region Window Management Commands

        /// <summary>
        /// Decided at execution time: a maximized window is restored, and a window in any other
        /// state is maximized.
        /// </summary>
        public RelayCommand MaximizeRestoreCommand => _maximizeRestoreCommand ?? (_maximizeRestoreCommand = new RelayCommand(() =>
        {
            User32.ShowWindow(ParentWindow.Handle,
                ParentWindow.IsMaximized
                    ? ShowWindowCmd.Restore
                    : ShowWindowCmd.Maximize);
        }));

        public RelayCommand MinimizeCommand =>
            _minimizeCommand ?? (_minimizeCommand = new RelayCommand(() => { User32.ShowWindow(ParentWindow.Handle, ShowWindowCmd.ShowMinimized); }));

        public RelayCommand CloseCommand =>
            _closeCommand ?? (_closeCommand = new RelayCommand(() =>
            {
                // SendMessage delivers WM_CLOSE synchronously, so the window's own close handling
                // runs before the command returns, rather than the window being destroyed
                // directly.
                User32.SendMessage(ParentWindow.Handle, WindowMessage.Close, IntPtr.Zero, IntPtr.Zero);
            }));

        public RelayCommand DragWindowCommand =>_dragWindowCommand ?? (_dragWindowCommand = new RelayCommand(() =>
        {
            // Fakes a non-client left-button press on the caption so Windows runs its own move
            // loop, letting a custom title area drag the window.
            User32.SendMessage(ParentWindow.Handle, WindowMessage.NonClientLeftButtonDown, new IntPtr(HitTestCaption), IntPtr.Zero);
        }));

        #endregion
        #region Commands PrintPreview
        /// <summary>
        /// Print and close are built without a can-execute delegate. Every other print-preview
        /// command takes its enabled state from the matching controller method.
        /// </summary>
        public ICommand PrintPreviewPrintCommand => _printPreviewPrintCommand ?? (_printPreviewPrintCommand = 
            new RelayCommand(_topPanelController.PrintPreviewPrint));
        public ICommand PrintPreviewPageSetupCommand => _printPreviewPageSetupCommand ?? (_printPreviewPageSetupCommand = 
            new RelayCommand(_topPanelController.PrintPreviewPageSetup, _topPanelController.PrintPreviewPageSetupEnabled));
        public ICommand PrintPreviewNumPageToggleCommand => _printPreviewNumPageToggleCommand ?? (_printPreviewNumPageToggleCommand = 
            new RelayCommand(_topPanelController.PrintPreviewNumPageToggle, _topPanelController.PrintPreviewNumPageToggleEnabled));
        public ICommand PrintPreviewPrevPageCommand => _printPreviewPrevPageCommand ?? (_printPreviewPrevPageCommand = 
            new RelayCommand(_topPanelController.PrintPreviewPrevPage, _topPanelController.PrintPreviewPrevPageEnabled));
        public ICommand PrintPreviewNextPageCommand => _printPreviewNextPageCommand ?? (_printPreviewNextPageCommand = 
            new RelayCommand(_topPanelController.PrintPreviewNextPage, _topPanelController.PrintPreviewNextPageEnabled));
        public ICommand PrintPreviewZoomInCommand => _printPreviewZoomInCommand ?? (_printPreviewZoomInCommand = 
            new RelayCommand(_topPanelController.PrintPreviewZoomIn, _topPanelController.PrintPreviewZoomInEnabled));
        public ICommand PrintPreviewZoomOutCommand => _printPreviewZoomOutCommand ?? (_printPreviewZoomOutCommand = 
            new RelayCommand(_topPanelController.PrintPreviewZoomOut, _topPanelController.PrintPreviewZoomOutEnabled));
        public ICommand PrintPreviewCloseCommand => _printPreviewCloseCommand ?? (_printPreviewCloseCommand = 
            new RelayCommand(_topPanelController.PrintPreviewClose));

        #endregion Commands PrintPreview
        
        public RelayCommand TrackToolBarEditCommand =>_trackToolBarEditCommand ?? (_trackToolBarEditCommand = new RelayCommand(()=>
        {
            // The null-conditional call makes this a no-op when there is no controller.
            _topPanelController?.CustomizePanelOpened();
        }));

        public RelayCommand CopyAllToClipboardCommand => _copyAllToClipboardCommand ?? (_copyAllToClipboardCommand = new RelayCommand(
             () =>
            {
                // Only an exact true counts as a success. A null controller (null result) or a
                // false return both set CopiedToClipboard to false.
                CopiedToClipboard = _topPanelController?
                .CopyAllToClipboard() == true;
            },
            () =>
            {
                // Enabled only while an image is shown and the menu controller allows Copy All;
                // both are re-evaluated whenever the command's can-execute is queried.
                return EditorState.IsImageView && _editorMenuController.EditCopyAllEnabled();
            })
         );

        public RelayCommand<FrameworkElement> OpenSysmenuCommand =>
            _openSysmenuCommand ?? (_openSysmenuCommand = new RelayCommand<FrameworkElement>((obj) =>
            {
                // Does nothing for a null element, a null handle, or a window that is not visible.
                // The != true test also covers a null ParentWindow, because the null-conditional
                // then yields null.
                if (obj == null || ParentWindow?.Handle == null || ParentWindow?.IsVisible != true)
                {
                    return;
                }

                // The default Point is (0,0), so this gives the element's top-left corner in
                // screen coordinates, and the system menu opens there.
                var pt = obj.PointToScreen(new Point());
                SystemMenuUtils.ShowSystemMenu(ParentWindow.Handle, pt);
            }));

        /// <summary>
        /// Same guards as OpenSysmenuCommand, minus the element check. The point goes to
        /// ShowSystemMenu unchanged, so callers must pass screen coordinates, as the element-based
        /// command does after PointToScreen.
        /// </summary>
        public RelayCommand<Point> OpenSysmenuAtPointCommand =>
            _openSysmenuAtPointCommand ?? (_openSysmenuAtPointCommand = new RelayCommand<Point>(pt =>
            {
                if(ParentWindow?.Handle == null || ParentWindow?.IsVisible != true)
                {
                    return;
                }

                SystemMenuUtils.ShowSystemMenu(ParentWindow.Handle, pt);
            }));

        
    }
}
