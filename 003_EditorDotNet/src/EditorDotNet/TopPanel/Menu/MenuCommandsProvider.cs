/*
 * Exposes the editor's menu actions as bindable command objects for the file, edit, image, video,
 * view and help entries. Most commands are built the first time their property is read, cached in
 * a backing field, and pass execution to the injected IEditorMenuController. Their enablement
 * checks combine controller queries with the current view reported by EditorStateManager (image,
 * video or library). Some commands go to other services instead: OCR, importers, stamps,
 * templates, combine images, the canvas color dialog, onboarding, offline activation and identity
 * purchase. The constructor also registers the rotate and OCR commands with the shared
 * ToolBarCommandManager, so those toolbar buttons reuse this provider's behavior.
 */
using System;
using System.Windows.Input;
using TrackerBird = SnagitCommonDotNet.Trackerbird;
using WPFCommonViewModel.Command;
using System.Drawing.Imaging;
using System.Windows.Media;
using System.Windows;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;
using TechSmith.DependencyInjection;
using ToolsManager;
using Utils = SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.OCR;
using EditorDotNet.PictureEditor.UnmanagedInterop;
using TechSmith.Logging;
using EditorDotNet.TopPanel;
using SnagitFeature.EditorDotNet.SensitiveInformation;
using SnagitCommonDotNet.IdentityIntegration;
using Networking;
using EditorDotNet.Share;
using EditorDotNet.CombineImages;
using EditorDotNet.Utils;
using System.IO;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.OfflineActivation;
using SnagitCommonDotNet.FeatureSwitch;
using EditorDotNet.TopPanel.WindowMenu;

namespace EditorDotNet.TopPanel.Menu
{
    [CodeGeneration.Classification.DependencyResolution(typeof(MenuCommandsProvider))]
    internal sealed class MenuCommandsProvider
    {
        /// <summary>
        /// Target of most execute calls in this class and of many enablement queries.
        /// </summary>
        readonly IEditorMenuController _controller;
        readonly IOcr _ocr;
        /// <summary>
        /// Shared view state whose IsImageView, IsVideoView and IsLibraryView flags gate many
        /// commands. A command whose predicate checks one of these flags stays off in the other
        /// views, even where the controller alone would allow it.
        /// </summary>
        readonly EditorStateManager _editorState;
        readonly IImporter _importer;
        readonly ICanvasColorDialog _canvasColorDialog;
        readonly ToolsManager.IToolSwitcher _toolSwitcher;
        readonly Onboarding.OnboardingVm _onboardingVm;
        readonly ICombineImagesController _combineImages;
        /// <summary>
        /// Used by commands that record a usage event before they act. In each case the event is
        /// sent ahead of the controller call.
        /// </summary>
        readonly TrackerBird.ITrackerbirdController _trackerbird;
        /// <summary>
        /// Supplies the window handle that owns the rotate dialog and the background color dialog.
        /// </summary>
        readonly IParentWindowWrapper _parentWindowWrapper;
        readonly IOrganizeStamps _organizeStamps;
        /// <summary>
        /// Assigned in the constructor from a new TemplateImporter rather than from a parameter, so
        /// it is the one collaborator here that the container does not supply.
        /// </summary>
        readonly ITemplateImporter _templateImporter;
        readonly ITemplateController _templateController;
        /// <summary>
        /// Used together with _registrationManager and _messageBoxFactory only by
        /// HelpDeactivateOffline.
        /// </summary>
        readonly IOfflineActivation _offlineActivation;
        readonly IRegistrationManager _registrationManager;
        readonly IFeatureSwitch _featureSwitch;
        readonly IMessageBoxFactory _messageBoxFactory;
        readonly IRedirect _redirect;
        /// <summary>
        /// Read with a null-conditional call in FileBuyNowCommand, so that command tolerates a null
        /// identity service.
        /// </summary>
        readonly IIdentityService _identityService;

        /// <summary>
        /// Stores the injected services and creates the template importer itself. It then registers
        /// two toolbar commands with the ToolBarCommandManager singleton.
        /// </summary>
        public MenuCommandsProvider(
            IEditorMenuController controller,
            IOcr ocr,
            EditorStateManager editorState,
            IImporter importer,
            ICanvasColorDialog canvasColorDialog,
            ToolsManager.IToolSwitcher toolSwitcher,
            Onboarding.OnboardingVm onboardingVm,
            ICombineImagesController combineImages,
            TrackerBird.ITrackerbirdController trackerbirdController,
            IParentWindowWrapper parentWindowWrapper,
            IOrganizeStamps organizeStamps,
            ITemplateController templateController,
            IOfflineActivation offlineActivation,
            IRegistrationManager registrationManager,
            IFeatureSwitch featureSwitch,
            IMessageBoxFactory messageBoxFactory,
            IRedirect redirect,
            IIdentityService identityService)
        {
            _controller = controller;
            _ocr = ocr;
            _editorState = editorState;
            _importer = importer;
            _canvasColorDialog = canvasColorDialog;
            _toolSwitcher = toolSwitcher;
            _onboardingVm = onboardingVm;
            _combineImages = combineImages;
            _trackerbird = trackerbirdController;
            _parentWindowWrapper = parentWindowWrapper;
            _organizeStamps = organizeStamps;
            // No parameter supplies this importer; it is constructed here on each provider
            // construction.
            _templateImporter = new TemplateImporter();
            _templateController = templateController;
            _offlineActivation = offlineActivation;
            _registrationManager = registrationManager;
            _featureSwitch = featureSwitch;
            _messageBoxFactory = messageBoxFactory;
            _redirect = redirect;
            _identityService = identityService;

            // Each execution builds a fresh RotateImageDialog and view model. The effects
            // controller is resolved from the container at click time, not at construction, and
            // the dialog is shown modally with the parent window handle as owner.
            ToolBarCommandManager.Instance().SetCommand(ToolBarCommandType.RotateImage, new RelayCommand(() =>
                new RotateImage.RotateImageDialog { DataContext = new RotateImage.RotateImageVm(Dependency.DependencyContainer.Resolve<Effects.IEffectsController>()) }.ShowDialog(_parentWindowWrapper.Handle)));
            // Reading EditOcrCommand here creates and caches it. The toolbar OCR button and the
            // Edit menu OCR entry therefore share one command instance and the same image-view
            // enablement rule.
            ToolBarCommandManager.Instance().SetCommand(ToolBarCommandType.Ocr, EditOcrCommand);
        }

        /// <summary>
        /// Evaluated on every read, so it reflects the feature switch's current answer rather than
        /// the answer at construction time.
        /// </summary>
        public bool IsDebugMenuEnabled => _featureSwitch.IsFeatureEnabled(SwitchedFeature.FEATURE_DEBUG_MENU);

        #region File Commands

        /// <summary>
        /// Backing field that stays null until FileNewImageCommand is first read. The command
        /// properties below follow this create-once pattern, with either an explicit null check or
        /// the ?? form, so every binding of a property receives the same instance.
        /// </summary>
        RelayCommand _fileNewImageCommand;

        public RelayCommand FileNewImageCommand
        {
            get
            {
                if (_fileNewImageCommand == null)
                {
                    // No enablement predicate is supplied, unlike the commands below that consult
                    // the controller.
                    _fileNewImageCommand = new RelayCommand(() => _controller.FileNewImage());
                }
                return _fileNewImageCommand;
            }
        }

        RelayCommand _fileNewCaptureCommand;

        public RelayCommand FileNewCaptureCommand
        {
            get
            {
                if (_fileNewCaptureCommand == null)
                {
                    // Like FileNewImageCommand, this gets no enablement predicate; only the action
                    // is given.
                    _fileNewCaptureCommand = new RelayCommand(() => _controller.FileNewCapture());
                }
                return _fileNewCaptureCommand;
            }
        }

        RelayCommand _fileNewVideoFromImagesCommand;

        public RelayCommand FileNewVideoFromImagesCommand
        {
            get
            {
                if (_fileNewVideoFromImagesCommand == null)
                {
                    // The enablement method is passed as a method group, so it is called each time
                    // the delegate is invoked rather than read once here.
                    _fileNewVideoFromImagesCommand = new RelayCommand(() =>
                    {
                        // The event is picked from the view at click time:
                        // SaveVideoFromImagesLibraryMenu in library view,
                        // SaveVideoFromImagesFileMenu in any other view.
                        _trackerbird.TrackEventUnderGroup(TrackerBird.TrackerGroup.Library, _editorState.IsLibraryView ? TrackerBird.TrackerEvent.SaveVideoFromImagesLibraryMenu : TrackerBird.TrackerEvent.SaveVideoFromImagesFileMenu);
                        _controller.FileCreateVideoFromImages();
                    },
                    _controller.FileCreateVideoFromImagesEnabled);
                }
                return _fileNewVideoFromImagesCommand;
            }
        }

        /// <summary>
        /// Cache for the top panel view model, filled on first use by the property below.
        /// </summary>
        TopPanelControlsVm _topPanelControlsVm;
        /// <summary>
        /// Resolved from the container on first use instead of being injected. If Resolve returns
        /// null, the field stays null and the next read tries again.
        /// </summary>
        TopPanelControlsVm TopPanelControlsVm =>
            _topPanelControlsVm = _topPanelControlsVm ?? Dependency.DependencyContainer.Resolve<TopPanelControlsVm>();

        RelayCommand _createButtonNewVideoFromImagesCommand;

        public RelayCommand CreateButtonNewVideoFromImagesCommand
        {
            get
            {
                // Does the same work as FileNewVideoFromImagesCommand but is reached from the
                // Create button. It logs a left-button event (library or editor variant by view)
                // and closes the create popup before starting.
                return _createButtonNewVideoFromImagesCommand ?? (_createButtonNewVideoFromImagesCommand = new RelayCommand(() =>
                   {
                       _trackerbird.TrackEventUnderGroup(TrackerBird.TrackerGroup.Library, _editorState.IsLibraryView ? TrackerBird.TrackerEvent.SaveVideoFromImagesLibraryLeftButton : TrackerBird.TrackerEvent.SaveVideoFromImagesEditorLeftButton);
                       // Guards against the container returning no view model; in that case the
                       // popup flag is left untouched and the work still starts.
                       if (TopPanelControlsVm != null)
                       {
                           // The popup is closed before the controller call, so it is already
                           // dismissed when the video-from-images work begins.
                           TopPanelControlsVm.CreateMenuVm.IsCreatePopupOpen = false;
                       }
                       _controller.FileCreateVideoFromImages();

                   }, _controller.FileCreateVideoFromImagesEnabled));
            }
        }



        RelayCommand _fileNewFromClipboardCommand;

        public RelayCommand FileNewFromClipboardCommand
        {
            get
            {
                if (_fileNewFromClipboardCommand == null)
                {
                    // Enablement depends only on FileNewFromClipboardEnabled, with no view check,
                    // so it applies in library view too.
                    _fileNewFromClipboardCommand = new RelayCommand(() => _controller.FileNewFromClipboard(), () => _controller.FileNewFromClipboardEnabled());
                }
                return _fileNewFromClipboardCommand;
            }
        }

        RelayCommand _fileOpenCommand;

        public RelayCommand FileOpenCommand
        {
            get
            {
                if (_fileOpenCommand == null)
                {
                    // Opens through the controller with no enablement predicate.
                    _fileOpenCommand = new RelayCommand(() => { _controller.FileOpen(); });
                }
                return _fileOpenCommand;
            }
        }

        RelayCommand _fileCreateImageFromTemplateCommand;

        public RelayCommand FileCreateImageFromTemplateCommand
        {
            get
            {
                // Routed to the combine-images controller rather than the menu controller.
                return _fileCreateImageFromTemplateCommand ?? (_fileCreateImageFromTemplateCommand = new RelayCommand(() => { _combineImages.CombineNewFromTemplate(); }));
            }
        }

        RelayCommand<InteropRecentFile> _openRecentFileCommand;
        public RelayCommand<InteropRecentFile> OpenRecentFileCommand
        {
            get
            {
                // The command parameter must be an InteropRecentFile, and only its FilePath is
                // passed on. A null parameter fails when FilePath is read.
                return _openRecentFileCommand ?? (_openRecentFileCommand = new RelayCommand<InteropRecentFile>((InteropRecentFile recentFile) => _controller.OpenFile(recentFile.FilePath)));
            }
        }

        RelayCommand _fileSaveCommand;

        public RelayCommand FileSaveCommand
        {
            get
            {
                if (_fileSaveCommand == null)
                {
                    // Save and Save As share FileSaveEnabled, so they always enable and disable
                    // together.
                    _fileSaveCommand = new RelayCommand(() => _controller.FileSave(), () => _controller.FileSaveEnabled());
                }
                return _fileSaveCommand;
            }
        }

        RelayCommand _fileSaveAsCommand;

        public RelayCommand FileSaveAsCommand
        {
            get
            {
                if (_fileSaveAsCommand == null)
                {
                    _fileSaveAsCommand = new RelayCommand(() => _controller.FileSaveAs(), () => _controller.FileSaveEnabled());
                }
                return _fileSaveAsCommand;
            }
        }

        RelayCommand _fileRenameCommand;

        public RelayCommand FileRenameCommand
        {
            get
            {
                // In library view the rename is handed to the controller and the lambda returns.
                // In any other view the editor state renames the path held in SelectedFilePath.
                return _fileRenameCommand ?? (_fileRenameCommand = new RelayCommand(() =>
                {
                    // Enablement mirrors this branch: library view needs LibraryFileRenameEnabled,
                    // and image or video view needs exactly one selected file. For example,
                    // NumFilesSelected of 2 in image view disables it, and 1 enables it.
                    if (_editorState.IsLibraryView)
                    {
                        _controller.LibraryFileRename();
                        return;
                    };

                    _editorState.RenameSelected(_editorState.SelectedFilePath);
                }, () => (_editorState.IsLibraryView && _controller.LibraryFileRenameEnabled()) || ((_editorState.IsImageView || _editorState.IsVideoView) && _editorState.NumFilesSelected == 1)));
            }
        }

        RelayCommand _fileDuplicateCommand;

        public RelayCommand FileDuplicateCommand
        {
            get
            {
                // The view check runs first, so in library view the controller's
                // FileDuplicateEnabled is never asked.
                return _fileDuplicateCommand ?? (_fileDuplicateCommand = new RelayCommand(() => _controller.FileDuplicate(),
                     () => (_editorState.IsImageView || _editorState.IsVideoView) && _controller.FileDuplicateEnabled()));
            }
        }

        RelayCommand _deleteActiveFilesCommand;

        public RelayCommand DeleteActiveFilesCommand
        {
            get
            {
                if (_deleteActiveFilesCommand == null)
                {
                    // Enablement comes only from the controller, with no view check in this class.
                    _deleteActiveFilesCommand = new RelayCommand(() => { _controller.FileDeleteActiveFiles(); }, () => { return _controller.FileDeleteActiveFilesEnabled(); });
                }
                return _deleteActiveFilesCommand;
            }
        }

        ICommand _fileImportTemplatesCommand;

        public ICommand FileImportTemplatesCommand
        {
            get
            {
                // The injected template controller is handed to the importer on each execution.
                return _fileImportTemplatesCommand ?? (_fileImportTemplatesCommand = new RelayCommand(() => { _templateImporter.ImportTemplates(_templateController); }));
            }
        }

        ICommand _fileImportStampsCommand;

        public ICommand FileImportStampsCommand
        {
            get
            {
                // AddStamp is bound as a method group on the stamps service, so execution calls it
                // directly with no enablement predicate.
                return _fileImportStampsCommand ?? (_fileImportStampsCommand = new RelayCommand((_organizeStamps.AddStamp)));
            }
        }

        ICommand _fileImportFromOneDriveCommand;

        public ICommand FileImportFromOneDriveCommand
        {
            get
            {
                // AsyncCommand awaits the OneDrive import. CanImportFromOneDrive decides whether
                // the command is enabled.
                return _fileImportFromOneDriveCommand ?? (_fileImportFromOneDriveCommand = new AsyncCommand(async token =>
                {
                    await _importer.ImportFromOneDriveAsync();
                }, () => _importer.CanImportFromOneDrive()));
            }
        }

        ICommand _fileImportToLibraryCommand;

        public ICommand FileImportToLibraryCommand
        {
            get
            {
                // Library import goes through the controller with no enablement predicate.
                return _fileImportToLibraryCommand ?? (_fileImportToLibraryCommand = new RelayCommand(() => _controller.ImportToLibrary()));
            }
        }

        RelayCommand _fileConnectMobileCommand;

        public RelayCommand FileConnectMobileCommand
        {
            get
            {
                return _fileConnectMobileCommand ?? (_fileConnectMobileCommand = new RelayCommand(() => _controller.FileConnectMobile()));
            }
        }

        RelayCommand _fileConvertImagesCommand;

        public RelayCommand FileConvertImagesCommand
        {
            get
            {
                return _fileConvertImagesCommand ?? (_fileConvertImagesCommand = new RelayCommand(() => { _controller.FileConvertImages(); }));
            }
        }

        RelayCommand _filePrintPrintCommand;

        public RelayCommand FilePrintPrintCommand
        {
            get
            {
                if (_filePrintPrintCommand == null)
                {
                    // Print, Quick Print and Page Setup share FilePrintEnabled. Print Preview
                    // below uses the image-view flag instead.
                    _filePrintPrintCommand = new RelayCommand(() => { _controller.FilePrintPrint(); },
                            () => { return _controller.FilePrintEnabled(); });
                }
                return _filePrintPrintCommand;
            }
        }

        RelayCommand _filePrintQuickPrintCommand;

        public RelayCommand FilePrintQuickPrintCommand
        {
            get
            {
                if (_filePrintQuickPrintCommand == null)
                {
                    _filePrintQuickPrintCommand = new RelayCommand(() => { _controller.FilePrintQuickPrint(); },
                            () => { return _controller.FilePrintEnabled(); });
                }
                return _filePrintQuickPrintCommand;
            }
        }

        RelayCommand _filePrintPrintPreviewCommand;

        public RelayCommand FilePrintPrintPreviewCommand
        {
            get
            {
                // Enabled only in image view, regardless of what FilePrintEnabled reports.
                return _filePrintPrintPreviewCommand ?? (_filePrintPrintPreviewCommand = new RelayCommand(() => _controller.FilePrintPrintPreview(), () => _editorState.IsImageView));
            }
        }

        RelayCommand _filePrintPageSetupCommand;

        public RelayCommand FilePrintPageSetupCommand
        {
            get
            {
                if (_filePrintPageSetupCommand == null)
                {
                    _filePrintPageSetupCommand = new RelayCommand(() => { _controller.FilePrintPageSetup(); },
                        () => { return _controller.FilePrintEnabled(); });
                }
                return _filePrintPageSetupCommand;
            }
        }

        RelayCommand _fileBuyNowCommand;

        public RelayCommand FileBuyNowCommand
        {
            get
            {
                // The null-conditional call makes this command do nothing when no identity service
                // was supplied.
                return _fileBuyNowCommand ?? (_fileBuyNowCommand = new RelayCommand(() => { _identityService?.Purchase(); }));
            }
        }

        RelayCommand _fileUnlockCommand;

        public RelayCommand FileUnlockCommand
        {
            get
            {
                return _fileUnlockCommand ?? (_fileUnlockCommand = new RelayCommand(() => _controller.FileUnlock()));
            }
        }

        RelayCommand _fileExitCommand;

        public RelayCommand FileExitCommand
        {
            get
            {
                return _fileExitCommand ?? (_fileExitCommand = new RelayCommand(() => _controller.FileExit()));
            }
        }
        #endregion

        #region Edit Commands

        /// <summary>
        /// In the edit section, undo, undo all and redo need image or video view plus the
        /// controller's answer. Cut, copy, paste, delete and most selection commands need image
        /// view only.
        /// </summary>
        RelayCommand _editUndoCommand;

        public RelayCommand EditUndoCommand
        {
            get
            {
                // Here the controller is asked first and the view second. In EditUndoAllCommand
                // the view check comes first and skips the controller call outside image and video
                // views.
                return _editUndoCommand ?? (_editUndoCommand = new RelayCommand(() => _controller.EditUndo(),
                     () => _controller.EditUndoEnabled() && (_editorState.IsVideoView || _editorState.IsImageView)));
            }
        }

        RelayCommand _editUndoAllCommand;

        public RelayCommand EditUndoAllCommand
        {
            get
            {
                return _editUndoAllCommand ?? (_editUndoAllCommand = new RelayCommand(() => _controller.EditUndoAll(),
                     () => (_editorState.IsVideoView || _editorState.IsImageView) && _controller.EditUndoAllEnabled()));
            }
        }

        RelayCommand _editRedoCommand;

        public RelayCommand EditRedoCommand
        {
            get
            {
                // Same rule as undo: redo is off in library view even if the controller has
                // something to redo.
                return _editRedoCommand ?? (_editRedoCommand = new RelayCommand(() => _controller.EditRedo(),
                     () => _controller.EditRedoEnabled() && (_editorState.IsVideoView || _editorState.IsImageView)));
            }
        }

        RelayCommand _editCutCommand;

        public RelayCommand EditCutCommand
        {
            get
            {
                // Cut, copy and copy-all check image view first, so the controller is consulted
                // only while an image is shown.
                return _editCutCommand ?? (_editCutCommand = new RelayCommand(() => _controller.EditCut(), () => _editorState.IsImageView && _controller.EditCutEnabled()));
            }
        }

        RelayCommand _editCopyCommand;

        public RelayCommand EditCopyCommand
        {
            get
            {
                return _editCopyCommand ?? (_editCopyCommand = new RelayCommand(() => _controller.EditCopy(), () => _editorState.IsImageView && _controller.EditCopyEnabled()));
            }
        }

        RelayCommand _editCopyAllCommand;

        public RelayCommand EditCopyAllCommand
        {
            get
            {
                return _editCopyAllCommand ?? (_editCopyAllCommand = new RelayCommand(() => _controller.EditCopyAll(), () => _editorState.IsImageView && _controller.EditCopyAllEnabled()));
            }
        }

        RelayCommand _editOcrCommand;

        public RelayCommand EditOcrCommand
        {
            get
            {
                // Runs OCR with preview in the editor and color detection on, without copying to
                // the clipboard and not as capture OCR. It is enabled only in image view, and the
                // constructor registers this same instance with the toolbar.
                return _editOcrCommand ?? (_editOcrCommand = new RelayCommand(() => DoOcr(true, true, false, false),
                        () => _editorState.IsImageView));
            }
        }

        /// <summary>
        /// Forwards the four flags unchanged to IOcr. EditOcrCommand is one caller, using a fixed
        /// combination.
        /// </summary>
        public void DoOcr(bool previewInEditor, bool detectColors, bool copyToClipboard, bool isCaptureOcr)
        {
            _ocr.DoOcr(previewInEditor, detectColors, copyToClipboard, isCaptureOcr);
        }

        RelayCommand _editPasteCommand;

        public RelayCommand EditPasteCommand
        {
            get
            {
                // Paste and delete need image view before the controller is asked.
                return _editPasteCommand ?? (_editPasteCommand = new RelayCommand(() => _controller.EditPaste(),
                     () => _editorState.IsImageView && _controller.EditPasteEnabled()));
            }
        }

        RelayCommand _editDeleteCommand;

        public RelayCommand EditDeleteCommand
        {
            get
            {
                return _editDeleteCommand ?? (_editDeleteCommand = new RelayCommand(() => _controller.EditDelete(),
                     () => _editorState.IsImageView && _controller.EditDeleteEnabled()));
            }
        }

        RelayCommand _editSelectAllCommand;

        public RelayCommand EditSelectAllCommand
        {
            get
            {
                // Select All is the one selection command also allowed in library view; the others
                // below require image view.
                return _editSelectAllCommand ?? (_editSelectAllCommand = new RelayCommand(() => _controller.EditSelectAll(), () => (_editorState.IsImageView || _editorState.IsLibraryView) && _controller.EditSelectAllEnabled()));
            }
        }

        RelayCommand _editSelectAllObjectsCommand;

        public RelayCommand EditSelectAllObjectsCommand
        {
            get
            {
                return _editSelectAllObjectsCommand ?? (_editSelectAllObjectsCommand = new RelayCommand(() => _controller.EditSelectAllObjects(), () => _editorState.IsImageView && _controller.EditSelectAllObjectsEnabled()));
            }
        }

        RelayCommand _editDeselectCommand;

        public RelayCommand EditDeselectCommand
        {
            get
            {
                return _editDeselectCommand ?? (_editDeselectCommand = new RelayCommand(() => _controller.EditDeselect(), () => _editorState.IsImageView && _controller.EditDeselectEnabled()));
            }
        }

        RelayCommand _editSelectInverseCommand;

        public RelayCommand EditSelectInverseCommand
        {
            get
            {
                return _editSelectInverseCommand ?? (_editSelectInverseCommand = new RelayCommand(() => _controller.EditSelectInverse(), () => _editorState.IsImageView && _controller.EditSelectInverseEnabled()));
            }
        }

        RelayCommand _editFlattenCommand;

        public RelayCommand EditFlattenCommand
        {
            get
            {
                return _editFlattenCommand ?? (_editFlattenCommand = new RelayCommand(() => _controller.EditFlatten(), () => _editorState.IsImageView && _controller.EditFlattenEnabled()));
            }
        }

        RelayCommand _editFlattenAllCommand;

        public RelayCommand EditFlattenAllCommand
        {
            get
            {
                return _editFlattenAllCommand ?? (_editFlattenAllCommand = new RelayCommand(() => _controller.EditFlattenAll(), () => _editorState.IsImageView && _controller.EditFlattenAllEnabled()));
            }
        }

        RelayCommand _imageCombineImagesCommand;

        public RelayCommand ImageCombineImagesCommand
        {
            get
            {
                // Combining images goes to the combine-images controller with no enablement
                // predicate.
                return _imageCombineImagesCommand ?? (_imageCombineImagesCommand = new RelayCommand(() => { _combineImages.DetermineCombineImageDisplay(); }));
            }
        }

        RelayCommand _editAlignLeftCommand;

        public RelayCommand EditAlignLeftCommand
        {
            get
            {
                // The align commands take enablement from the controller alone, with no view check
                // in this class.
                if (_editAlignLeftCommand == null)
                {
                    _editAlignLeftCommand = new RelayCommand(() => { _controller.EditAlignLeft(); },
                        () => { return _controller.EditAlignLeftEnabled(); });
                }
                return _editAlignLeftCommand;
            }
        }

        RelayCommand _editAlignCenterCommand;

        public RelayCommand EditAlignCenterCommand
        {
            get
            {
                if (_editAlignCenterCommand == null)
                {
                    _editAlignCenterCommand = new RelayCommand(() => { _controller.EditAlignCenter(); },
                        () => { return _controller.EditAlignCenterEnabled(); });
                }
                return _editAlignCenterCommand;
            }
        }

        RelayCommand _editAlignRightCommand;

        public RelayCommand EditAlignRightCommand
        {
            get
            {
                if (_editAlignRightCommand == null)
                {
                    _editAlignRightCommand = new RelayCommand(() => { _controller.EditAlignRight(); },
                        () => { return _controller.EditAlignRightEnabled(); });
                }
                return _editAlignRightCommand;
            }
        }

        RelayCommand _editAlignTopCommand;

        public RelayCommand EditAlignTopCommand
        {
            get
            {
                if (_editAlignTopCommand == null)
                {
                    _editAlignTopCommand = new RelayCommand(() => { _controller.EditAlignTop(); },
                        () => { return _controller.EditAlignTopEnabled(); });
                }
                return _editAlignTopCommand;
            }
        }

        RelayCommand _editAlignMiddleCommand;

        public RelayCommand EditAlignMiddleCommand
        {
            get
            {
                if (_editAlignMiddleCommand == null)
                {
                    _editAlignMiddleCommand = new RelayCommand(() => { _controller.EditAlignMiddle(); },
                        () => { return _controller.EditAlignMiddleEnabled(); });
                }
                return _editAlignMiddleCommand;
            }
        }

        RelayCommand _editAlignBottomCommand;

        public RelayCommand EditAlignBottomCommand
        {
            get
            {
                if (_editAlignBottomCommand == null)
                {
                    _editAlignBottomCommand = new RelayCommand(() => _controller.EditAlignBottom(),
                        () => { return _controller.EditAlignBottomEnabled(); });
                }
                return _editAlignBottomCommand;
            }
        }

        RelayCommand _editOrderForwardCommand;

        public RelayCommand EditOrderForwardCommand
        {
            get
            {
                if (_editOrderForwardCommand == null)
                {
                    // The ordering commands also rely only on the controller for enablement.
                    _editOrderForwardCommand = new RelayCommand(() => _controller.EditOrderForward(), () => _controller.EditOrderForwardEnabled());
                }
                return _editOrderForwardCommand;
            }
        }

        RelayCommand _editOrderFrontCommand;

        public RelayCommand EditOrderFrontCommand
        {
            get
            {
                if (_editOrderFrontCommand == null)
                {
                    _editOrderFrontCommand = new RelayCommand(() => _controller.EditOrderFront(), () => _controller.EditOrderFrontEnabled());
                }
                return _editOrderFrontCommand;
            }
        }

        RelayCommand _editOrderBackwardCommand;

        public RelayCommand EditOrderBackwardCommand
        {
            get
            {
                if (_editOrderBackwardCommand == null)
                {
                    _editOrderBackwardCommand = new RelayCommand(() => _controller.EditOrderBackward(), () => _controller.EditOrderBackwardEnabled());
                }
                return _editOrderBackwardCommand;
            }
        }

        RelayCommand _editOrderBackCommand;

        public RelayCommand EditOrderBackCommand
        {
            get
            {
                if (_editOrderBackCommand == null)
                {
                    _editOrderBackCommand = new RelayCommand(() => _controller.EditOrderBack(), () => _controller.EditOrderBackEnabled());
                }
                return _editOrderBackCommand;
            }
        }

        RelayCommand _editGroupCommand;

        public RelayCommand EditGroupCommand
        {
            get
            {
                // Grouping and ungrouping require image view before the controller is asked.
                return _editGroupCommand ?? (_editGroupCommand = new RelayCommand(() => _controller.EditGroup(), () => _editorState.IsImageView && _controller.EditGroupEnabled()));
            }
        }

        RelayCommand _editUngroupCommand;

        public RelayCommand EditUngroupCommand
        {
            get
            {
                return _editUngroupCommand ?? (_editUngroupCommand = new RelayCommand(() => _controller.EditUngroup(), () => _editorState.IsImageView && _controller.EditUngroupEnabled()));
            }
        }

        RelayCommand<ToolMode> _toolSwitchCommand;

        public RelayCommand<ToolMode> ToolSwitchCommand
        {
            get
            {
                // The ToolMode arrives as the command parameter and is passed to the tool switcher
                // with both flags set to true.
                return _toolSwitchCommand ?? (_toolSwitchCommand = new RelayCommand<ToolMode>((ToolMode mode) => _toolSwitcher.SwitchToToolMode(mode, true, true)));
            }
        }

        RelayCommand _imageAutoTrimCommand;

        public RelayCommand ImageAutoTrimCommand
        {
            get
            {
                if (_imageAutoTrimCommand == null)
                {
                    // Auto trim takes enablement from the controller alone.
                    _imageAutoTrimCommand = new RelayCommand(() => _controller.ImageAutoTrim(), () => _controller.ImageAutoTrimEnabled());
                }
                return _imageAutoTrimCommand;
            }
        }

        RelayCommand _blurSensitiveInformationCommand;

        public RelayCommand BlurSensitiveInformationCommand
        {
            get
            {
                // The tracking event is recorded before the blur starts, and no enablement
                // predicate is supplied.
                return _blurSensitiveInformationCommand ?? (_blurSensitiveInformationCommand = new RelayCommand(() =>
                    {
                        _trackerbird.TrackEventUnderGroup(TrackerBird.TrackerGroup.BlurSensitiveInfoSnagitEditor, TrackerBird.TrackerEvent.BlurSensitiveInfoMenuItemClick);
                        _controller.ImageBlurSensitiveInformation();
                    }));
            }
        }

        RelayCommand _imageFlipHorizontalCommand;

        public RelayCommand ImageFlipHorizontalCommand
        {
            get
            {
                if (_imageFlipHorizontalCommand == null)
                {
                    // The flip commands have no view check and rely on the controller alone.
                    _imageFlipHorizontalCommand = new RelayCommand(() => { _controller.ImageFlipHorizontal(); }, () => { return _controller.ImageFlipHorizontalEnabled(); });
                }
                return _imageFlipHorizontalCommand;
            }
        }

        RelayCommand _imageFlipVerticalCommand;

        public RelayCommand ImageFlipVerticalCommand
        {
            get
            {
                if (_imageFlipVerticalCommand == null)
                {
                    _imageFlipVerticalCommand = new RelayCommand(() => { _controller.ImageFlipVertical(); }, () => { return _controller.ImageFlipVerticalEnabled(); });
                }
                return _imageFlipVerticalCommand;
            }
        }

        RelayCommand _imageCanvasColorCommand;

        public RelayCommand ImageCanvasColorCommand
        {
            get
            {
                // Opens the canvas color dialog through its interface, enabled only in image view.
                return _imageCanvasColorCommand ?? (_imageCanvasColorCommand = new RelayCommand(() =>
                {
                    _canvasColorDialog.ShowDialog();
                }, () => _editorState.IsImageView));
            }
        }

        RelayCommand _toggleSnappingCommand;

        public RelayCommand ToggleSnappingCommand
        {
            get
            {
                // Snapping is toggled through the controller but gated by the image-view flag.
                return _toggleSnappingCommand ?? (_toggleSnappingCommand = new RelayCommand(() => _controller.ToggleSnapping(), () => _editorState.IsImageView));
            }
        }

        #endregion

        #region Video Command

        /// <summary>
        /// In the video section, each command passes both execution and enablement to the
        /// controller, with no view check here.
        /// </summary>
        RelayCommand _playVideoCommand;

        public RelayCommand PlayVideoCommand
        {
            get
            {
                if (_playVideoCommand == null)
                {
                    _playVideoCommand = new RelayCommand(() => _controller.VideoPlayPause(),
                                                            () => _controller.VideoPlayPauseEnabled());
                }
                return _playVideoCommand;
            }
        }

        RelayCommand _nextFrameCommand;

        public RelayCommand NextFrameCommand
        {
            get
            {
                if (_nextFrameCommand == null)
                {
                    _nextFrameCommand = new RelayCommand(() => _controller.VideoNextFrame(),
                                                            () => _controller.VideoNextFrameEnabled());
                }
                return _nextFrameCommand;
            }
        }

        RelayCommand _previousFrameCommand;

        public RelayCommand PreviousFrameCommand
        {
            get
            {
                if (_previousFrameCommand == null)
                {
                    _previousFrameCommand = new RelayCommand(() => _controller.VideoPreviousFrame(),
                                                                () => _controller.VideoPreviousFrameEnabled());
                }
                return _previousFrameCommand;
            }
        }

        RelayCommand _videoMuteCommand;

        public RelayCommand VideoMuteCommand
        {
            get
            {
                if (_videoMuteCommand == null)
                {
                    _videoMuteCommand = new RelayCommand(() => _controller.VideoMute(),
                                                            () => _controller.VideoMuteEnabled());
                }
                return _videoMuteCommand;
            }
        }

        RelayCommand _volumeUpCommand;

        public RelayCommand VolumeUpCommand
        {
            get
            {
                if (_volumeUpCommand == null)
                {
                    _volumeUpCommand = new RelayCommand(() => _controller.VideoVolumeUp(),
                                                           () => _controller.VideoVolumeUpEnabled());
                }
                return _volumeUpCommand;
            }
        }

        RelayCommand _volumeDownCommand;

        public RelayCommand VolumeDownCommand
        {
            get
            {
                if (_volumeDownCommand == null)
                {
                    _volumeDownCommand = new RelayCommand(() => _controller.VideoVolumeDown(),
                                                            () => _controller.VideoVolumeDownEnabled());
                }
                return _volumeDownCommand;
            }
        }

        RelayCommand _saveAsGIFCommand;

        public RelayCommand SaveAsGIFCommand
        {
            get
            {
                if (_saveAsGIFCommand == null)
                {
                    // Enablement comes from SaveAsGIFEnabled rather than from a view flag.
                    _saveAsGIFCommand = new RelayCommand(() => _controller.SaveAsGIF(),
                                                            () => _controller.SaveAsGIFEnabled());
                }
                return _saveAsGIFCommand;
            }
        }

        RelayCommand _saveFrameAsImageCommand;

        public RelayCommand SaveFrameAsImageCommand
        {
            get
            {
                if (_saveFrameAsImageCommand == null)
                {
                    _saveFrameAsImageCommand = new RelayCommand(() => _controller.SaveFrameAsImage(),
                                                                   () => _controller.SaveFrameAsImageEnabled());
                }
                return _saveFrameAsImageCommand;
            }
        }

        RelayCommand _videoNewFromSelectionCommand;

        public RelayCommand VideoNewFromSelectionCommand
        {
            get
            {
                if (_videoNewFromSelectionCommand == null)
                {
                    // The new-video-from-selection entry maps to VideoSaveFromSelection on the
                    // controller.
                    _videoNewFromSelectionCommand = new RelayCommand(() => _controller.VideoSaveFromSelection(),
                                                                        () => _controller.VideoSaveFromSelectionEnabled());
                }
                return _videoNewFromSelectionCommand;
            }
        }

        RelayCommand _videoCutCommand;

        public RelayCommand VideoCutCommand
        {
            get
            {
                if (_videoCutCommand == null)
                {
                    _videoCutCommand = new RelayCommand(() => _controller.VideoCut(),
                                                           () => _controller.VideoCutEnabled());
                }
                return _videoCutCommand;
            }
        }

        RelayCommand _addVideosCommand;

        public RelayCommand AddVideosCommand
        {
            get
            {
                // Uses the same lazy caching, written as an assignment with ??. The field is
                // assigned on every read but keeps its first instance, and tracking is recorded
                // before AddVideos runs.
                return _addVideosCommand = _addVideosCommand ?? new RelayCommand(() =>
                {
                    _trackerbird.TrackEventUnderGroup(TrackerBird.TrackerGroup.VideoMenu, TrackerBird.TrackerEvent.VideoMenuAddVideoClips);
                    _controller.AddVideos();
                    _controller.AddVideosEnabled();
                });
            }
        }

        #endregion

        #region View Commands

        RelayCommand _showHidePixelGridCommand;

        public RelayCommand ShowHidePixelGridCommand
        {
            get
            {
                // The pixel grid toggle is enabled only in image view.
                return _showHidePixelGridCommand ?? (_showHidePixelGridCommand = new RelayCommand(() => _controller.ViewPixelGrid(), () => _editorState.IsImageView));
            }
        }

        RelayCommand<System.Windows.Media.Color> _setBackgroundColorCommand;

        public RelayCommand<System.Windows.Media.Color> SetBackgroundColorCommand
        {
            get
            {
                // The color parameter is split into its alpha, red, green and blue bytes. For
                // example, a color of #80FF0000 reaches the controller as 128, 255, 0, 0.
                return _setBackgroundColorCommand ?? (_setBackgroundColorCommand = new RelayCommand<System.Windows.Media.Color>((System.Windows.Media.Color color) => _controller.SetEditorBackgroundColor(color.A, color.R, color.G, color.B)));
            }
        }

        ICommand _showLibraryCommand;

        public ICommand ShowLibraryCommand
        {
            get
            {
                // ShowLibrary and ShowEditor are bound as method groups that take a CommandSource,
                // so the binding must supply that value as the command parameter.
                return _showLibraryCommand ?? (_showLibraryCommand = new RelayCommand<CommandSource>(_controller.ShowLibrary));
            }
        }

        ICommand _showEditorCommand;

        public ICommand ShowEditorCommand
        {
            get
            {
                return _showEditorCommand ?? (_showEditorCommand = new RelayCommand<CommandSource>(_controller.ShowEditor));
            }
        }

        RelayCommand _openBackgroundColorDialogCommand;

        public RelayCommand OpenBackgroundColorDialogCommand
        {
            get
            {
                // Bound to the public method below, which can also be called directly.
                return _openBackgroundColorDialogCommand ?? (_openBackgroundColorDialogCommand = new RelayCommand(ShowCustomBackgroundColorDialog));
            }
        }

        /// <summary>
        /// Seeds the dialog with the current EditorBackgroundColor and makes the parent window
        /// handle its owner.
        /// </summary>
        public void ShowCustomBackgroundColorDialog()
        {
            ColorDialog dialog = new ColorDialog();
            // The background changes only when ShowColorDialog returns true, so a cancelled dialog
            // leaves it as it was. Here Color is the System.Windows.Media type, and its channels
            // are passed in the same order as in SetBackgroundColorCommand.
            if (dialog.ShowColorDialog(Resources.BackgroundColor, Resources.BackgroundLabel, _parentWindowWrapper.Handle, _editorState.EditorBackgroundColor, false, out Color selectedColor))
            {
                _controller.SetEditorBackgroundColor(selectedColor.A, selectedColor.R, selectedColor.G, selectedColor.B);
            }
        }
        #endregion

        #region Help Commands

        RelayCommand _helpRegisterCommand;

        public RelayCommand HelpRegisterCommand
        {
            get
            {
                return _helpRegisterCommand ?? (_helpRegisterCommand = new RelayCommand(() =>
                {
                    // Registration goes through the controller with no enablement predicate.
                    _controller.HelpRegister();
                }));
            }
        }

        RelayCommand _helpShowObsaDexSupportCommand;

        public RelayCommand HelpShowObsaDexSupportCommand
        {
            get
            {
                return _helpShowObsaDexSupportCommand ?? (_helpShowObsaDexSupportCommand = new RelayCommand(() =>
                 {
                     _controller.HelpShowObsaDexSupport();
                 }));
            }
        }

        RelayCommand<int> _showLearningCenterCommand;

        public RelayCommand<int> ShowLearningCenterCommand
        {
            get
            {
                // tabIndex selects an entry from LearningCenterTabs, so it must be a valid index
                // into that collection.
                return _showLearningCenterCommand ?? (_showLearningCenterCommand = new RelayCommand<int>(tabIndex =>
                {
                    // The tab is assigned before ShowLearningCenter is called, so the selection is
                    // already in place when that call runs.
                    _onboardingVm.SelectedTab = _onboardingVm.LearningCenterTabs[tabIndex];
                    _onboardingVm.ShowLearningCenter(false);
                }));
            }
        }

        RelayCommand _helpDeactivateOfflineCommand;

        public RelayCommand HelpDeactivateOfflineCommand
        {
            get
            {
                // Bound to the public HelpDeactivateOffline method below.
                return _helpDeactivateOfflineCommand ?? (_helpDeactivateOfflineCommand = new RelayCommand(HelpDeactivateOffline));
            }
        }

        /// <summary>
        /// Acts only when the offline deactivation dialog returns true; a false result leaves
        /// everything unchanged.
        /// </summary>
        public void HelpDeactivateOffline()
        {
            if (_offlineActivation.ShowOfflineDeactivationDialog())
            {
                ((IMessageBoxFactoryInterop)_messageBoxFactory).ShowMessageBox(MessageBoxType.OfflineActivationDeactivationSucceeded, false);
                // Runs after the success message has been shown. The cast on the line above throws
                // InvalidCastException if the injected factory does not implement
                // IMessageBoxFactoryInterop.
                _registrationManager.ShutdownSnagit();
            }
        }
        #endregion
    }
}
