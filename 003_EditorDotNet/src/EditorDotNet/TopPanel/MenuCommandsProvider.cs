/*
 * Exposes the editor's menu actions as WPF commands, each pairing an execute delegate with an
 * optional can-execute predicate. Most commands forward to the injected menu controller; others go
 * to the translation controller, OCR, the importer, the canvas color dialog, the tool switcher or
 * the onboarding view model. Many predicates combine the controller's own enabled check with the
 * current view reported by EditorStateManager (image, video or library), so a command turns off
 * when its view is not active. Each property builds its command on first read and caches it in a
 * backing field, so later reads return the same instance. The provider also keeps a reference to
 * the undo stack window it opens, and IsUndoStackVisible reads that window.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using EditorDotNet.OCR;
using EditorDotNet.Share;
using EditorDotNet.ToolsManager;
using EditorDotNet.Translation;
using EditorDotNet.Utils;
using global::ToolsManager;
using WPFCommonViewModel.Command;

namespace EditorDotNet.TopPanel
{
    /// <summary>
    /// Collaborators are fixed at construction and commands are built from them on demand, so one
    /// instance serves every binding to a given property. A null collaborator is not rejected here;
    /// it fails only when a command that uses it is first created or executed.
    /// </summary>
    public class MenuCommandsProvider
    {
        /// <summary>
        /// Target of most execute and enabled delegates below; method groups bind to this instance
        /// when each command is first created.
        /// </summary>
        private readonly IEditorMenuController _controller;
        private readonly ITranslationController _translationController;
        private readonly IOcr _ocr;
        /// <summary>
        /// Queried at every can-execute evaluation rather than captured, so commands follow view
        /// changes without being rebuilt.
        /// </summary>
        private readonly EditorStateManager _editorState;
        private readonly IImporter _importer;
        private readonly ICanvasColorDialog _canvasColorDialog;
        private readonly IToolSwitcher _toolSwitcher;
        private readonly OnboardingVm _onboardingVm;

        /// <summary>
        /// Null until ShowUndoStackCommand first runs, then replaced by a new window on each run;
        /// only the latest window is tracked.
        /// </summary>
        private UndoStackWindow _undoStackWindow;

        /// <summary>
        /// Backing caches for the command properties; each starts null and is filled by the first
        /// read of its property.
        /// </summary>
        private RelayCommand _fileNewImageCommand;
        private RelayCommand _fileNewCaptureCommand;
        private RelayCommand _fileNewFromClipboardCommand;
        private RelayCommand _fileOpenCommand;
        private RelayCommand<InteropRecentFile> _openRecentFileCommand;
        private RelayCommand _fileSaveCommand;
        private RelayCommand _fileSaveAsCommand;
        private RelayCommand _fileDuplicateCommand;
        private RelayCommand _deleteActiveFilesCommand;
        private RelayCommand _importTranslationCommand;
        private RelayCommand _translateItemsCommand;
        private ICommand _fileImportFromGoogleDriveCommand;
        private ICommand _fileImportFromOneDriveCommand;
        private RelayCommand _fileConnectMobileCommand;
        private RelayCommand _fileConvertImagesCommand;
        private RelayCommand _filePrintPrintCommand;
        private RelayCommand _filePrintQuickPrintCommand;
        private RelayCommand _filePrintPrintPreviewCommand;
        private RelayCommand _filePrintPageSetupCommand;
        private RelayCommand _fileBuyNowCommand;
        private RelayCommand _fileUnlockCommand;
        private RelayCommand _fileExitCommand;
        private RelayCommand _editUndoCommand;
        private RelayCommand _editUndoAllCommand;
        private RelayCommand _editRedoCommand;
        private RelayCommand _editCutCommand;
        private RelayCommand _editCopyCommand;
        private RelayCommand _editCopyAllCommand;
        private RelayCommand _editOcrCommand;
        private RelayCommand _editPasteCommand;
        private RelayCommand _editDeleteCommand;
        private RelayCommand _editSelectAllCommand;
        private RelayCommand _editSelectAllObjectsCommand;
        private RelayCommand _editDeselectCommand;
        private RelayCommand _editSelectInverseCommand;
        private RelayCommand _editFlattenCommand;
        private RelayCommand _editFlattenAllCommand;
        private RelayCommand _editAlignLeftCommand;
        private RelayCommand _editAlignCenterCommand;
        private RelayCommand _editAlignRightCommand;
        private RelayCommand _editAlignTopCommand;
        private RelayCommand _editAlignMiddleCommand;
        private RelayCommand _editAlignBottomCommand;
        private RelayCommand _editOrderForwardCommand;
        private RelayCommand _editOrderFrontCommand;
        private RelayCommand _editOrderBackwardCommand;
        private RelayCommand _editOrderBackCommand;
        private RelayCommand _editGroupCommand;
        private RelayCommand _editUngroupCommand;
        private RelayCommand<ToolMode> _toolSwitchCommand;
        private RelayCommand _imageAutoTrimCommand;
        private RelayCommand _imageFlipHorizontalCommand;
        private RelayCommand _imageFlipVerticalCommand;
        private RelayCommand _imageCanvasColorCommand;
        private RelayCommand _showHidePixelGridCommand;
        private RelayCommand<Color> _setBackgroundColorCommand;
        private RelayCommand _toggleLibraryCommand;
        private RelayCommand _toggleTrayPinnedCommand;
        private RelayCommand _openBackgroundColorDialogCommand;
        private RelayCommand _helpContentsCommand;
        private RelayCommand _checkForUpdatesCommand;
        private RelayCommand _helpRegisterCommand;
        private RelayCommand<int> _showOnboardingPopupCommand;
        private RelayCommand<UndoStackVm> _showUndoStackCommand;

        /// <summary>
        /// Only stores references; no command is created until its property is read.
        /// </summary>
        public MenuCommandsProvider(IEditorMenuController controller,
            ITranslationController translationController, 
            IOcr ocr, 
            EditorStateManager editorState, 
            IImporter importer, 
            ICanvasColorDialog canvasColorDialog, 
            IToolSwitcher toolSwitcher,
            OnboardingVm onboardingVm)
        {
            _controller = controller;
            _translationController = translationController;
            _ocr = ocr;
            _editorState = editorState;
            _importer = importer;
            _canvasColorDialog = canvasColorDialog;
            _toolSwitcher = toolSwitcher;
            _onboardingVm = onboardingVm;
        }

        /// <summary>
        /// False before any undo stack window has been shown, and false whenever the most recently
        /// created window reports it is not loaded.
        /// </summary>
        public bool IsUndoStackVisible()
        {
            return _undoStackWindow != null && _undoStackWindow.IsLoaded;
        }
        
        /// <summary>
        /// The `??` form returns the cached command or creates one, stores it, and returns the
        /// value of that assignment, so creation happens at most once per property in sequential
        /// use.
        /// </summary>
        public RelayCommand FileNewImageCommand => _fileNewImageCommand ?? (_fileNewImageCommand = 
            new RelayCommand(_controller.FileNewImage));

        public RelayCommand FileNewCaptureCommand => _fileNewCaptureCommand ?? (_fileNewCaptureCommand =
            new RelayCommand(_controller.FileNewCapture));

        public RelayCommand FileNewFromClipboardCommand => _fileNewFromClipboardCommand ?? (_fileNewFromClipboardCommand =
            new RelayCommand(_controller.FileNewFromClipboard, _controller.FileNewFromClipboardEnabled));

        public RelayCommand FileOpenCommand => _fileOpenCommand ?? (_fileOpenCommand = 
            new RelayCommand(_controller.FileOpen));

        /// <summary>
        /// The parameter supplies the path handed to OpenFile; this command has no can-execute
        /// predicate, so it is always enabled.
        /// </summary>
        public RelayCommand<InteropRecentFile> OpenRecentFileCommand => _openRecentFileCommand ?? 
            (_openRecentFileCommand = new RelayCommand<InteropRecentFile>(
                recentFile => { _controller.OpenFile(recentFile.FilePath); }));

        public RelayCommand FileSaveCommand => _fileSaveCommand ?? (_fileSaveCommand =
            new RelayCommand(_controller.FileSave, _controller.FileSaveEnabled));

        /// <summary>
        /// Shares FileSaveEnabled with FileSaveCommand, so Save and Save As are always enabled or
        /// disabled together.
        /// </summary>
        public RelayCommand FileSaveAsCommand => _fileSaveAsCommand ?? (_fileSaveAsCommand =
            new RelayCommand(_controller.FileSaveAs, _controller.FileSaveEnabled));

        /// <summary>
        /// The view check runs first; because `&amp;&amp;` short-circuits, FileDuplicateEnabled is
        /// not consulted unless an image or video view is active.
        /// </summary>
        public RelayCommand FileDuplicateCommand => _fileDuplicateCommand ?? (_fileDuplicateCommand =
            new RelayCommand(_controller.FileDuplicate, () => (_editorState.IsImageView || _editorState.IsVideoView) && _controller.FileDuplicateEnabled()));

        public RelayCommand DeleteActiveFilesCommand => _deleteActiveFilesCommand ?? (_deleteActiveFilesCommand =
            new RelayCommand(_controller.FileDeleteActiveFiles, _controller.FileDeleteActiveFilesEnabled));

        /// <summary>
        /// Calls the static Importer.ImportXliff, not the injected importer, and is always enabled.
        /// </summary>
        public RelayCommand ImportTranslationCommand => _importTranslationCommand ?? (_importTranslationCommand =
            new RelayCommand(Importer.ImportXliff));

        /// <summary>
        /// Both execution and enablement are decided entirely by the translation controller.
        /// </summary>
        public RelayCommand TranslateItemsCommand => _translateItemsCommand ?? (_translateItemsCommand =
            new RelayCommand(_translationController.TranslateItems, _translationController.TranslateItemsEnabled));

        /// <summary>
        /// Async command with no predicate; the cancellation token the command passes in is not
        /// forwarded to the Google Drive import call.
        /// </summary>
        public ICommand FileImportFromGoogleDriveCommand => _fileImportFromGoogleDriveCommand ?? (_fileImportFromGoogleDriveCommand =
            new AsyncCommand(async token => { await _importer.ImportFromGoogleDriveAsync(); }));

        /// <summary>
        /// Same shape as the Google Drive command; the token is likewise not passed to the OneDrive
        /// import.
        /// </summary>
        public ICommand FileImportFromOneDriveCommand => _fileImportFromOneDriveCommand ??
                                                         (_fileImportFromOneDriveCommand =
                                                             new AsyncCommand(
                                                                 async token =>
                                                                 {
                                                                     await _importer.ImportFromOneDriveAsync();
                                                                 }));

        public RelayCommand FileConnectMobileCommand => _fileConnectMobileCommand ?? (_fileConnectMobileCommand =
                                                            new RelayCommand(_controller.FileConnectMobile));

        public RelayCommand FileConvertImagesCommand => _fileConvertImagesCommand ?? (_fileConvertImagesCommand =
                                                            new RelayCommand(_controller.FileConvertImages));

        /// <summary>
        /// Print, quick print and page setup share FilePrintEnabled, so they switch on and off
        /// together.
        /// </summary>
        public RelayCommand FilePrintPrintCommand => _filePrintPrintCommand ?? (_filePrintPrintCommand =
            new RelayCommand(_controller.FilePrintPrint, _controller.FilePrintEnabled));

        public RelayCommand FilePrintQuickPrintCommand => _filePrintQuickPrintCommand ?? (_filePrintQuickPrintCommand =
            new RelayCommand(_controller.FilePrintQuickPrint, _controller.FilePrintEnabled));

        /// <summary>
        /// Unlike the other print commands, preview ignores FilePrintEnabled and depends only on
        /// the image view being active.
        /// </summary>
        public RelayCommand FilePrintPrintPreviewCommand => _filePrintPrintPreviewCommand ?? (_filePrintPrintPreviewCommand =
            new RelayCommand(_controller.FilePrintPrintPreview, () => _editorState.IsImageView));

        public RelayCommand FilePrintPageSetupCommand => _filePrintPageSetupCommand ?? (_filePrintPageSetupCommand =
            new RelayCommand(_controller.FilePrintPageSetup, _controller.FilePrintEnabled));

        public RelayCommand FileBuyNowCommand => _fileBuyNowCommand ?? (_fileBuyNowCommand =
            new RelayCommand(_controller.FileBuyNow));

        public RelayCommand FileUnlockCommand => _fileUnlockCommand ?? (_fileUnlockCommand =
            new RelayCommand(_controller.FileUnlock));

        public RelayCommand FileExitCommand => _fileExitCommand ?? (_fileExitCommand =
            new RelayCommand(_controller.FileExit));

        /// <summary>
        /// Undo, undo-all and redo require an image or video view plus the controller's check; undo
        /// and redo test the controller first, undo-all tests the view first, which changes only
        /// evaluation order, not the result.
        /// </summary>
        public RelayCommand EditUndoCommand => _editUndoCommand ?? (_editUndoCommand =
            new RelayCommand(_controller.EditUndo, () =>
                    _controller.EditUndoEnabled() && (_editorState.IsVideoView || _editorState.IsImageView)));

        public RelayCommand EditUndoAllCommand => _editUndoAllCommand ?? (_editUndoAllCommand =
            new RelayCommand(_controller.EditUndoAll, () =>
                (_editorState.IsVideoView || _editorState.IsImageView) && _controller.EditUndoAllEnabled()));

        public RelayCommand EditRedoCommand => _editRedoCommand ?? (_editRedoCommand =
            new RelayCommand(_controller.EditRedo, () =>
                _controller.EditRedoEnabled() && (_editorState.IsVideoView || _editorState.IsImageView)));

        /// <summary>
        /// Clipboard commands are limited to the image view; the controller check runs only when
        /// that view is active.
        /// </summary>
        public RelayCommand EditCutCommand => _editCutCommand ?? (_editCutCommand =
            new RelayCommand(_controller.EditCut, () => _editorState.IsImageView && _controller.EditCutEnabled()));

        public RelayCommand EditCopyCommand => _editCopyCommand ?? (_editCopyCommand =
            new RelayCommand(_controller.EditCopy, () => _editorState.IsImageView && _controller.EditCopyEnabled()));

        public RelayCommand EditCopyAllCommand => _editCopyAllCommand ?? (_editCopyAllCommand =
            new RelayCommand(_controller.EditCopyAll, () => _editorState.IsImageView && _controller.EditCopyAllEnabled()));

        /// <summary>
        /// The menu path always passes false, so OCR from this command never requests clipboard
        /// copying; callers wanting the clipboard variant use DoOcr directly.
        /// </summary>
        public RelayCommand EditOcrCommand => _editOcrCommand ?? (_editOcrCommand =
            new RelayCommand(() => DoOcr(false), () => _editorState.IsImageView));

        /// <summary>
        /// Public entry point shared by the menu command and other callers; the flag is passed
        /// straight through to the OCR service.
        /// </summary>
        public void DoOcr(bool copyToClipboard)
        {
            _ocr.DoOcr(copyToClipboard);
        }

        public RelayCommand EditPasteCommand => _editPasteCommand ?? (_editPasteCommand =
            new RelayCommand(_controller.EditPaste, () => _editorState.IsImageView && _controller.EditPasteEnabled()));

        public RelayCommand EditDeleteCommand => _editDeleteCommand ?? (_editDeleteCommand =
            new RelayCommand(_controller.EditDelete, () => _editorState.IsImageView && _controller.EditDeleteEnabled()));

        /// <summary>
        /// The only selection command also allowed in the library view; the remaining selection
        /// commands require the image view.
        /// </summary>
        public RelayCommand EditSelectAllCommand => _editSelectAllCommand ?? (_editSelectAllCommand =
            new RelayCommand(_controller.EditSelectAll, () =>
                (_editorState.IsImageView || _editorState.IsLibraryView) && _controller.EditSelectAllEnabled()));

        public RelayCommand EditSelectAllObjectsCommand => _editSelectAllObjectsCommand ?? (_editSelectAllObjectsCommand =
            new RelayCommand(_controller.EditSelectAllObjects, () =>
                _editorState.IsImageView && _controller.EditSelectAllObjectsEnabled()));

        public RelayCommand EditDeselectCommand => _editDeselectCommand ?? (_editDeselectCommand =
            new RelayCommand(_controller.EditDeselect, () => _editorState.IsImageView && _controller.EditDeselectEnabled()));

        public RelayCommand EditSelectInverseCommand => _editSelectInverseCommand ?? (_editSelectInverseCommand =
            new RelayCommand(_controller.EditSelectInverse, () =>
                _editorState.IsImageView && _controller.EditSelectInverseEnabled()));

        public RelayCommand EditFlattenCommand => _editFlattenCommand ?? (_editFlattenCommand =
            new RelayCommand(_controller.EditFlatten, () => _editorState.IsImageView && _controller.EditFlattenEnabled()));

        public RelayCommand EditFlattenAllCommand => _editFlattenAllCommand ?? (_editFlattenAllCommand =
            new RelayCommand(_controller.EditFlattenAll, () => _editorState.IsImageView && _controller.EditFlattenAllEnabled()));

        /// <summary>
        /// The align and order commands carry no view check; whether they are enabled rests solely
        /// on the controller's predicates.
        /// </summary>
        public RelayCommand EditAlignLeftCommand => _editAlignLeftCommand ?? (_editAlignLeftCommand =
            new RelayCommand(_controller.EditAlignLeft, _controller.EditAlignLeftEnabled));

        public RelayCommand EditAlignCenterCommand => _editAlignCenterCommand ?? (_editAlignCenterCommand =
            new RelayCommand(_controller.EditAlignCenter, _controller.EditAlignCenterEnabled));

        public RelayCommand EditAlignRightCommand => _editAlignRightCommand ?? (_editAlignRightCommand =
            new RelayCommand(_controller.EditAlignRight, _controller.EditAlignRightEnabled));

        public RelayCommand EditAlignTopCommand => _editAlignTopCommand ?? (_editAlignTopCommand =
            new RelayCommand(_controller.EditAlignTop, _controller.EditAlignTopEnabled));

        public RelayCommand EditAlignMiddleCommand => _editAlignMiddleCommand ?? (_editAlignMiddleCommand =
            new RelayCommand(_controller.EditAlignMiddle, _controller.EditAlignMiddleEnabled));

        public RelayCommand EditAlignBottomCommand => _editAlignBottomCommand ?? (_editAlignBottomCommand =
            new RelayCommand(_controller.EditAlignBottom, _controller.EditAlignBottomEnabled));

        /// <summary>
        /// Forward and backward step one level, front and back jump to the extremes, each with its
        /// own controller predicate.
        /// </summary>
        public RelayCommand EditOrderForwardCommand => _editOrderForwardCommand ?? (_editOrderForwardCommand =
            new RelayCommand(_controller.EditOrderForward, _controller.EditOrderForwardEnabled));

        public RelayCommand EditOrderFrontCommand => _editOrderFrontCommand ?? (_editOrderFrontCommand =
            new RelayCommand(_controller.EditOrderFront, _controller.EditOrderFrontEnabled));

        public RelayCommand EditOrderBackwardCommand => _editOrderBackwardCommand ?? (_editOrderBackwardCommand =
            new RelayCommand(_controller.EditOrderBackward, _controller.EditOrderBackwardEnabled));

        public RelayCommand EditOrderBackCommand => _editOrderBackCommand ?? (_editOrderBackCommand =
            new RelayCommand(_controller.EditOrderBack, _controller.EditOrderBackEnabled));

        /// <summary>
        /// Grouping, like flattening, is limited to the image view before the controller is asked.
        /// </summary>
        public RelayCommand EditGroupCommand => _editGroupCommand ?? (_editGroupCommand =
            new RelayCommand(_controller.EditGroup, () => _editorState.IsImageView && _controller.EditGroupEnabled()));

        public RelayCommand EditUngroupCommand => _editUngroupCommand ?? (_editUngroupCommand =
            new RelayCommand(_controller.EditUngroup, () => _editorState.IsImageView && _controller.EditUngroupEnabled()));

        /// <summary>
        /// Forwards the bound tool mode with both extra flags set to true; no predicate, so
        /// switching is always enabled.
        /// </summary>
        public RelayCommand<ToolMode> ToolSwitchCommand => _toolSwitchCommand ?? (_toolSwitchCommand =
            new RelayCommand<ToolMode>(mode => { _toolSwitcher.SwitchToToolMode(mode, true, true); }));

        public RelayCommand ImageAutoTrimCommand => _imageAutoTrimCommand ?? (_imageAutoTrimCommand =
            new RelayCommand(_controller.ImageAutoTrim, _controller.ImageAutoTrimEnabled));

        public RelayCommand ImageFlipHorizontalCommand => _imageFlipHorizontalCommand ?? (_imageFlipHorizontalCommand =
            new RelayCommand(_controller.ImageFlipHorizontal, _controller.ImageFlipHorizontalEnabled));

        public RelayCommand ImageFlipVerticalCommand => _imageFlipVerticalCommand ?? (_imageFlipVerticalCommand =
            new RelayCommand(_controller.ImageFlipVertical, _controller.ImageFlipVerticalEnabled));

        /// <summary>
        /// Always enabled; opening the dialog is left entirely to the canvas color dialog service.
        /// </summary>
        public RelayCommand ImageCanvasColorCommand => _imageCanvasColorCommand ?? (_imageCanvasColorCommand =
            new RelayCommand(_canvasColorDialog.ShowDialog));

        /// <summary>
        /// The pixel grid toggle only needs the image view; the controller is not asked for an
        /// enabled state.
        /// </summary>
        public RelayCommand ShowHidePixelGridCommand => _showHidePixelGridCommand ?? (_showHidePixelGridCommand =
             new RelayCommand(_controller.ViewPixelGrid, () => _editorState.IsImageView));

        /// <summary>
        /// Splits the WPF Color into its four byte channels; for example opaque red arrives as
        /// A=255, R=255, G=0, B=0 in that order.
        /// </summary>
        public RelayCommand<Color> SetBackgroundColorCommand => _setBackgroundColorCommand ?? (_setBackgroundColorCommand =
            new RelayCommand<Color>(color =>
                _controller.SetEditorBackgroundColor(color.A, color.R, color.G, color.B)));

        public RelayCommand ToggleLibraryCommand => _toggleLibraryCommand ?? (_toggleLibraryCommand =
            new RelayCommand(_controller.ToggleLibrary));

        public RelayCommand ToggleTrayPinnedCommand => _toggleTrayPinnedCommand ?? (_toggleTrayPinnedCommand =
            new RelayCommand(_controller.ToggleTrayPinned));

        /// <summary>
        /// Delegates to the public method below so other callers can open the same dialog without
        /// going through the command.
        /// </summary>
        public RelayCommand OpenBackgroundColorDialogCommand => _openBackgroundColorDialogCommand ?? (_openBackgroundColorDialogCommand =
            new RelayCommand(ShowCustomBackgroundColorDialog));

        /// <summary>
        /// Opens the dialog over the editor's parent handle, starting from the current background
        /// color, and hands it the controller's setter as the callback for applying a chosen color.
        /// </summary>
        public void ShowCustomBackgroundColorDialog()
        {
            _editorState.OpenBackgroundColorDialog(_editorState.ParentHandle,
                _controller.SetEditorBackgroundColor, _editorState.EditorBackgroundColor);
        }

        /// <summary>
        /// Help, update check and registration simply forward to the controller and are always
        /// enabled.
        /// </summary>
        public RelayCommand HelpContentsCommand => _helpContentsCommand ?? (_helpContentsCommand =
            new RelayCommand(_controller.HelpContents));

        public RelayCommand CheckForUpdatesCommand => _checkForUpdatesCommand ?? (_checkForUpdatesCommand =
            new RelayCommand(_controller.HelpCheckForUpdates));

        public RelayCommand HelpRegisterCommand => _helpRegisterCommand ?? (_helpRegisterCommand =
            new RelayCommand(_controller.HelpRegister));

        /// <summary>
        /// The bound integer selects the onboarding tab; it is set before the popup opens so the
        /// popup shows that tab when it appears.
        /// </summary>
        public RelayCommand<int> ShowOnboardingPopupCommand => _showOnboardingPopupCommand ?? (_showOnboardingPopupCommand =
            new RelayCommand<int>(tabIndex =>
            {
                _onboardingVm.ActiveTab = tabIndex;
                _onboardingVm.IsPopupOpen = true;
            }));

        /// <summary>
        /// Builds a new window on every invocation, with the passed view model as its DataContext;
        /// the previous window reference is overwritten, not closed.
        /// </summary>
        public RelayCommand<UndoStackVm> ShowUndoStackCommand => _showUndoStackCommand ?? (_showUndoStackCommand =
            new RelayCommand<UndoStackVm>(undoStack =>
            {
                _undoStackWindow = new UndoStackWindow() { DataContext = undoStack };
                // Shown relative to the editor's parent handle so the window is placed with the
                // editor window.
                SnagitCommonDotNet.Utilities.ExtensionMethods.Show(_undoStackWindow, _editorState.ParentHandle);
                // Runs after the window is shown, so the controller refreshes the undo stack while
                // the new window is already displayed.
                _controller.UpdateUndoStack();
            }));
    }
}
