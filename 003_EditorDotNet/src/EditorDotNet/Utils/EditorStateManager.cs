/*
 * Holds the editor state that the host pushes across the interop boundary, as properties the WPF
 * views can bind to. The host either sets properties directly or calls the On/Update methods, and
 * every write goes through SetProperty, so PropertyChanged is raised only for real changes.
 * SetAndNotify also raises the computed flags (view kind, CanCombineImages, TagsEnabled,
 * EffectsAreVisible) that read a changed field, since those flags have no setters of their own. A
 * few members call back to the host through the controller or use WPF statics (keyboard focus,
 * popups, command requery). Mouse, canvas, selection and corner values have private setters, so
 * only their Update methods change them.
 */
using System;
using System.Runtime.CompilerServices;
using EditorDotNet.VideoFromImages;
using SnagitCommonDotNet.VideoFromImages;
using ToolsManager;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonViewModel.ViewModel;
using static TechSmith.DependencyInjection.Dependency;

namespace EditorDotNet.Utils
{
    /// <summary>
    /// The editor's state as the host reports it (<see cref="IEditorStateManagerInterop"/>): the current view, the
    /// selection, paging, print preview, the side panel and the colours. The .NET views read its flags and bind to
    /// them; every change raises PropertyChanged (and the flags derived from it).
    /// </summary>
    public class EditorStateManager : ViewModelBase, IEditorStateManagerInterop
    {
        /// <summary>
        /// May be null; every call through it uses ?., so a null controller gives a null data store
        /// path and a rename that does nothing.
        /// </summary>
        private readonly IEditorStateManagerController _controller;

        private bool _comCaptureActive;
        /// <summary>
        /// Starts at NoView, so HasView and IsViewVisible stay false until the host reports a view.
        /// </summary>
        private ViewType _currentView = ViewType.NoView;
        private bool _isMultiPage;
        private bool _mobileTransferInProgress;
        private int _mobileTransferPercentage;
        private bool _isPrintPreview;
        private bool _isPrintPreviewTwoPages;
        private bool _isRegistered;
        private bool _usePassiveLicensing;
        private int _currentPageNum;
        private int _maxPageNum;
        private bool _isShowingPixelGrid;
        private bool _enableQuickstylePopup = true;
        private bool _isVirtualEnvironment;
        private ToolMode _selectionToolMode = ToolMode.Selection;
        private int _numFilesSelected;
        private bool _anySnagxFileSelected;
        private bool _taggableItemsSelected;
        private bool _untaggableItemsSelected;
        private bool _canUndo;
        private bool _canRedo;
        private string _selectedFilePath;
        private bool _selectedFileIsAutoSaved;
        private bool _selectedFileIsModified;
        /// <summary>
        /// Starts with the properties panel showing, so EffectsAreVisible is false at first.
        /// </summary>
        private SidePanelState _sidePanelVisibility = SidePanelState.PropertiesVisible;
        private bool _isMouseOverCanvas;
        private bool _isDrawing;
        private bool _isPlaying;
        private bool _isMuted;
        private bool _isUpgradeUser;
        /// <summary>
        /// On by default, so CanCombineImages is true until a capture or a print preview starts.
        /// </summary>
        private bool _isCombineImagesEnabled = true;
        private bool _scrollingCaptureWarningPopupIsVisible;
        private IntPtr _parentHandle;
        /// <summary>
        /// Opaque white; ToString gives "#FFFFFFFF".
        /// </summary>
        private ArgbColor _canvasColor = new ArgbColor(255, 255, 255, 255);
        /// <summary>
        /// Opaque, with R 35, G 40 and B 47; ToString gives "#FF23282F".
        /// </summary>
        private ArgbColor _editorBackgroundColor = new ArgbColor(255, 35, 40, 47);
        private int _canvasWidth;
        private int _canvasHeight;
        private int _selectionWidth;
        private int _selectionHeight;
        private bool _selectionSizeInProgress;
        private int _cornerRadius;

        public EditorStateManager(IEditorStateManagerController controller)
        {
            _controller = controller;
        }

        /// <summary>Raised when the host asks the .NET children to hide while it captures, and to show again.</summary>
        public event EventHandler<bool> ShowHideChildrenRequested;

        #region IEditorStateManagerInterop properties

        public bool ComCaptureActive
        {
            get => _comCaptureActive;
            // CanCombineImages reads this flag, so it is raised along with it.
            set => SetAndNotify(ref _comCaptureActive, value, new[] { nameof(CanCombineImages) });
        }

        public ViewType CurrentView
        {
            get => _currentView;
            // Every flag that reads CurrentView is listed here; a new flag that reads it must be
            // added to this list, or bindings to it will go stale.
            set => SetAndNotify(ref _currentView, value, new[] { nameof(IsImageView), nameof(IsVideoView), nameof(IsLibraryView), nameof(HasView), nameof(IsViewVisible) });
        }

        public bool IsMultiPage
        {
            get => _isMultiPage;
            set => SetProperty(ref _isMultiPage, value);
        }

        public bool MobileTransferInProgress
        {
            get => _mobileTransferInProgress;
            set => SetProperty(ref _mobileTransferInProgress, value);
        }

        public int MobileTransferPercentage
        {
            get => _mobileTransferPercentage;
            set => SetProperty(ref _mobileTransferPercentage, value);
        }

        public bool IsPrintPreview
        {
            get => _isPrintPreview;
            // CanCombineImages depends on print preview as well.
            set => SetAndNotify(ref _isPrintPreview, value, new[] { nameof(CanCombineImages) });
        }

        public bool IsPrintPreviewTwoPages
        {
            get => _isPrintPreviewTwoPages;
            set => SetProperty(ref _isPrintPreviewTwoPages, value);
        }

        public bool IsRegistered
        {
            get => _isRegistered;
            set => SetProperty(ref _isRegistered, value);
        }

        public bool UsePassiveLicensing
        {
            get => _usePassiveLicensing;
            set => SetProperty(ref _usePassiveLicensing, value);
        }

        public int CurrentPageNum
        {
            get => _currentPageNum;
            set => SetProperty(ref _currentPageNum, value);
        }

        public int MaxPageNum
        {
            get => _maxPageNum;
            set => SetProperty(ref _maxPageNum, value);
        }

        public bool IsShowingPixelGrid
        {
            get => _isShowingPixelGrid;
            set => SetProperty(ref _isShowingPixelGrid, value);
        }

        public bool EnableQuickstylePopup
        {
            get => _enableQuickstylePopup;
            set => SetProperty(ref _enableQuickstylePopup, value);
        }

        public bool IsVirtualEnvironment
        {
            get => _isVirtualEnvironment;
            set => SetProperty(ref _isVirtualEnvironment, value);
        }

        public ToolMode SelectionToolMode
        {
            get => _selectionToolMode;
            set => SetProperty(ref _selectionToolMode, value);
        }

        public int NumFilesSelected
        {
            get => _numFilesSelected;
            set => SetProperty(ref _numFilesSelected, value);
        }

        public bool AnySnagxFileSelected
        {
            get => _anySnagxFileSelected;
            set => SetProperty(ref _anySnagxFileSelected, value);
        }

        public bool TaggableItemsSelected
        {
            get => _taggableItemsSelected;
            // TagsEnabled combines this flag with UntaggableItemsSelected, so it is raised when
            // either one changes.
            set => SetAndNotify(ref _taggableItemsSelected, value, new[] { nameof(TagsEnabled) });
        }

        public bool UntaggableItemsSelected
        {
            get => _untaggableItemsSelected;
            set => SetAndNotify(ref _untaggableItemsSelected, value, new[] { nameof(TagsEnabled) });
        }

        public bool CanUndo
        {
            get => _canUndo;
            set => SetProperty(ref _canUndo, value);
        }

        public bool CanRedo
        {
            get => _canRedo;
            set => SetProperty(ref _canRedo, value);
        }

        public string SelectedFilePath
        {
            get => _selectedFilePath;
            set => SetProperty(ref _selectedFilePath, value);
        }

        public bool SelectedFileIsAutoSaved
        {
            get => _selectedFileIsAutoSaved;
            set => SetProperty(ref _selectedFileIsAutoSaved, value);
        }

        public bool SelectedFileIsModified
        {
            get => _selectedFileIsModified;
            set => SetProperty(ref _selectedFileIsModified, value);
        }

        public SidePanelState SidePanelVisibility
        {
            get => _sidePanelVisibility;
            // EffectsAreVisible is computed from this value.
            set => SetAndNotify(ref _sidePanelVisibility, value, new[] { nameof(EffectsAreVisible) });
        }

        /// <summary>Where the host keeps its data store (the library's database and metadata).</summary>
        public string DataStorePath => _controller?.GetDataStorePath();

        #endregion

        #region Flags and values the .NET views read

        /// <summary>
        /// These flags are computed with no backing field; their change notifications come only
        /// from the CurrentView setter.
        /// </summary>
        public bool IsImageView => CurrentView == ViewType.ImageView;
        public bool IsVideoView => CurrentView == ViewType.VideoView;
        public bool IsLibraryView => CurrentView == ViewType.LibraryView;

        /// <summary>A document (image or video) is open in the canvas.</summary>
        public bool HasView => IsImageView || IsVideoView;

        /// <summary>The editor shows one of its views (a document or the library).</summary>
        public bool IsViewVisible => CurrentView != ViewType.NoView;

        public bool EffectsAreVisible => SidePanelVisibility == SidePanelState.EffectsVisible;

        /// <summary>Tags can be edited: the selection holds taggable files only.</summary>
        public bool TagsEnabled => TaggableItemsSelected && !UntaggableItemsSelected;

        public bool IsCombineImagesEnabled
        {
            get => _isCombineImagesEnabled;
            // The third input of CanCombineImages, along with ComCaptureActive and IsPrintPreview.
            set => SetAndNotify(ref _isCombineImagesEnabled, value, new[] { nameof(CanCombineImages) });
        }

        /// <summary>Combining images is offered now: the feature is on and no capture or print preview is running.</summary>
        public bool CanCombineImages => IsCombineImagesEnabled && !ComCaptureActive && !IsPrintPreview;

        public bool IsPlaying
        {
            get => _isPlaying;
            set => SetProperty(ref _isPlaying, value);
        }

        public bool IsMuted
        {
            get => _isMuted;
            set => SetProperty(ref _isMuted, value);
        }

        public bool IsUpgradeUser
        {
            get => _isUpgradeUser;
            set => SetProperty(ref _isUpgradeUser, value);
        }

        public bool ScrollingCaptureWarningPopupIsVisible
        {
            get => _scrollingCaptureWarningPopupIsVisible;
            set => SetProperty(ref _scrollingCaptureWarningPopupIsVisible, value);
        }

        public bool IsMouseOverCanvas
        {
            get => _isMouseOverCanvas;
            // Written only by UpdateMouseState.
            private set => SetProperty(ref _isMouseOverCanvas, value);
        }

        public bool IsDrawing
        {
            get => _isDrawing;
            private set => SetProperty(ref _isDrawing, value);
        }

        /// <summary>The host's editor window, owner of the .NET dialogs.</summary>
        public IntPtr ParentHandle
        {
            get => _parentHandle;
            set => SetProperty(ref _parentHandle, value);
        }

        public ArgbColor CanvasColor
        {
            get => _canvasColor;
            set => SetProperty(ref _canvasColor, value);
        }

        public ArgbColor EditorBackgroundColor
        {
            get => _editorBackgroundColor;
            set => SetProperty(ref _editorBackgroundColor, value);
        }

        public int CanvasWidth
        {
            get => _canvasWidth;
            // Written only by UpdateCanvasSize, together with the height.
            private set => SetProperty(ref _canvasWidth, value);
        }

        public int CanvasHeight
        {
            get => _canvasHeight;
            private set => SetProperty(ref _canvasHeight, value);
        }

        public int SelectionWidth
        {
            get => _selectionWidth;
            private set => SetProperty(ref _selectionWidth, value);
        }

        public int SelectionHeight
        {
            get => _selectionHeight;
            private set => SetProperty(ref _selectionHeight, value);
        }

        public bool SelectionSizeInProgress
        {
            get => _selectionSizeInProgress;
            private set => SetProperty(ref _selectionSizeInProgress, value);
        }

        public int CornerRadius
        {
            get => _cornerRadius;
            private set => SetProperty(ref _cornerRadius, value);
        }

        /// <summary>The video-from-images mode of the editor (the one IEditorVideoFromImagesInterop the host drives).</summary>
        public VideoFromImagesViewModel VideoFromImages => DependencyContainer?.Resolve<IEditorVideoFromImagesInterop>() as VideoFromImagesViewModel;

        #endregion

        #region IEditorStateManagerInterop methods

        public void OnImageOpening(string filePath)
        {
            // The opened file becomes the selected one, and later closing and modified calls are
            // compared against it.
            SelectedFilePath = filePath;
        }

        public void OnImageClosing(string filePath)
        {
            // Paths are compared ignoring case; closing any other file leaves the selection and
            // its modified flag alone.
            if (string.Equals(SelectedFilePath, filePath, StringComparison.OrdinalIgnoreCase))
            {
                SelectedFilePath = null;
                SelectedFileIsModified = false;
            }
        }

        public void OnImageModified(string filePath)
        {
            // Changes to a file other than the selected one are ignored.
            if (string.Equals(SelectedFilePath, filePath, StringComparison.OrdinalIgnoreCase))
            {
                SelectedFileIsModified = true;
            }
        }

        /// <summary>The host saves its state; the .NET side keeps none of its own between sessions here.</summary>
        public void SaveState()
        {
        }

        /// <summary>A .NET text box has the keyboard, so the host leaves the keys to it.</summary>
        public bool TextBoxHasFocus()
        {
            // TextBoxBase covers both TextBox and RichTextBox; any other focused element, or none,
            // gives false.
            return System.Windows.Input.Keyboard.FocusedElement is System.Windows.Controls.Primitives.TextBoxBase;
        }

        public void UpdateMouseState(bool bMouseOverCanvas, bool bIsDrawing)
        {
            // Each value raises PropertyChanged on its own, and only if it changed.
            IsMouseOverCanvas = bMouseOverCanvas;
            IsDrawing = bIsDrawing;
        }

        /// <summary>Closes the open .NET popup that Escape would close; true when there was one.</summary>
        public bool CloseActivePopup()
        {
            return EscapeClosesPopupBehavior.CloseActivePopup();
        }

        public void UpdateSelectionSize(int w, int h, bool bInProgress)
        {
            // Three separate notifications, so a binding can see the new width before the height
            // arrives.
            SelectionWidth = w;
            SelectionHeight = h;
            SelectionSizeInProgress = bInProgress;
        }

        public void UpdateCornerRadius(int radius, bool bInProgress)
        {
            CornerRadius = radius;
        }

        public void ShowHideChildrenOnCapture(bool bShow)
        {
            // False asks subscribers to hide and true asks them to show again; with no subscribers
            // nothing happens.
            ShowHideChildrenRequested?.Invoke(this, bShow);
        }

        /// <summary>The host asks for a new name for the selected file: the new path, or the same path when the user cancels.</summary>
        public string ShowRenameSelectedDialog(string selectedFilePath)
        {
            // ParentHandle becomes the dialog's owner; it is zero until the host sets it.
            return RenameTrayItem.RenameItemDialogPresenter.Show(selectedFilePath, ParentHandle);
        }

        public void CommandManagerInvalidateRequerySuggested()
        {
            // Makes WPF raise CommandManager.RequerySuggested, so commands that listen to it
            // re-check CanExecute after host changes that raise no property.
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        public void UpdateCanvasColor(int a, int r, int g, int b)
        {
            // The int-to-byte casts keep only the low 8 bits (C# is unchecked by default): 255
            // stays 255, while 256 would become 0.
            CanvasColor = new ArgbColor((byte)a, (byte)r, (byte)g, (byte)b);
        }

        public void UpdateCanvasSize(int w, int h)
        {
            CanvasWidth = w;
            // Width and height notify separately, one after the other.
            CanvasHeight = h;
        }

        public void UpdateEditorBackgroundColor(int a, int r, int g, int b)
        {
            EditorBackgroundColor = new ArgbColor((byte)a, (byte)r, (byte)g, (byte)b);
        }

        #endregion

        /// <summary>Renames the file at <paramref name="filePath"/> through the host (which shows its rename UI).</summary>
        public void RenameSelected(string filePath)
        {
            // With no controller, nothing happens.
            _controller?.RenameSelected(filePath);
        }

        /// <summary>Switches the side panel to the effects.</summary>
        public void ShowEffectsPanel()
        {
            // Goes through the setter, so EffectsAreVisible is raised as well.
            SidePanelVisibility = SidePanelState.EffectsVisible;
        }

        /// <summary>
        /// CallerMemberName fills in the calling setter's name, for example "IsPrintPreview".
        /// </summary>
        private void SetAndNotify<T>(ref T field, T value, string[] derived, [CallerMemberName] string propertyName = null)
        {
            // When SetProperty reports no change, the derived names are not raised either.
            if (!SetProperty(ref field, value, propertyName))
            {
                return;
            }

            // Example: when IsPrintPreview goes from false to true, PropertyChanged is raised for
            // IsPrintPreview and then for CanCombineImages.
            foreach (var name in derived)
            {
                OnPropertyChanged(name);
            }
        }
    }
}
