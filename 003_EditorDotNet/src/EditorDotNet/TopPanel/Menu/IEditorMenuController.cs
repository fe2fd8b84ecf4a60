/*
 * Menu commands grouped by File, Edit, View and Help regions. Most are parameterless void actions.
 * Many are paired with an ...Enabled method that returns a bool for the action of the same name,
 * so menu items can be enabled or disabled separately from running them. A few commands take
 * arguments: a file path, an ARGB color split into four ints, or the CommandSource that raised the
 * request. Marked for interop controller generation.
 */
using CodeGeneration;

namespace EditorDotNet.TopPanel.Menu
{
    [GenerateInteropController]
    public interface IEditorMenuController
    {
        #region File menu
        void FileNewImage();
        void FileNewCapture();
        void FileNewFromClipboard();

        void FileCreateVideoFromImages();

        void FileOpen();
        /// <summary>
        /// Takes an explicit path, whereas FileOpen above takes no arguments.
        /// </summary>
        void OpenFile(string filePath);
        void FileSave();
        void FileSaveAs();
        void LibraryFileRename();
        void FileDuplicate();
        void FileDeleteActiveFiles();
        void ImportToLibrary();
        void FileConnectMobile();

        /// <summary>
        /// FileConvertImages, FileConnectMobile, FileOpen, FileSaveAs, ImportToLibrary, the buy,
        /// unlock and exit commands and FilePrintQuickPrint-style items are not each given their
        /// own Enabled query below.
        /// </summary>
        void FileConvertImages();
        void FilePrintPrint();
        void FilePrintQuickPrint();
        void FilePrintPrintPreview();
        void FilePrintPageSetup();

        void FileBuyNow();
        void FileUnlock();

        void FileExit();

        /// <summary>
        /// Enabled queries for the File menu; a single FilePrintEnabled stands beside the four
        /// FilePrint... actions.
        /// </summary>
        bool FileCreateVideoFromImagesEnabled();
        bool FileNewFromClipboardEnabled();
        bool FileSaveEnabled();
        bool LibraryFileRenameEnabled();
        bool FileDuplicateEnabled();
        bool FileDeleteActiveFilesEnabled();
        bool FilePrintEnabled();
        #endregion

        #region Edit menu
        void EditCopy();
        void EditUndo();
        void EditUndoAll();
        void EditRedo();
        void EditCut();
        void EditCopyAll();
        void EditPaste();
        void EditDelete();
        void EditSelectAll();
        void EditSelectAllObjects();
        void EditDeselect();
        void EditSelectInverse();
        void EditFlatten();
        void EditFlattenAll();
        void EditAlignLeft();
        void EditAlignCenter();
        void EditAlignRight();
        void EditAlignTop();
        void EditAlignMiddle();
        void EditAlignBottom();
        void EditOrderForward();
        void EditOrderFront();
        void EditOrderBackward();
        void EditOrderBack();
        void EditGroup();
        void EditUngroup();

        void ImageAutoTrim();
        void ImageBlurSensitiveInformation();
        void ImageFlipVertical();
        void ImageFlipHorizontal();
        /// <summary>
        /// Color arrives as four separate ints in alpha, red, green, blue order, matching
        /// SetEditorBackgroundColor in the View region.
        /// </summary>
        void SetCanvasColor(int a, int r, int g, int b);
        /// <summary>
        /// ImageBlurSensitiveInformation, SetCanvasColor and ToggleSnapping have no Enabled
        /// counterpart in the list below.
        /// </summary>
        void ToggleSnapping();

        void VideoPlayPause();
        void VideoNextFrame();
        void VideoPreviousFrame();
        void VideoMute();
        void VideoVolumeUp();
        void VideoVolumeDown();

        //save GIFs
        void SaveAsGIF();
        /// <summary>
        /// SaveFrameAsImage, VideoCut, AddVideos and VideoSaveFromSelection each have an Enabled
        /// query further down, like the video playback commands.
        /// </summary>
        void SaveFrameAsImage();

        void VideoCut();

        void AddVideos();
        void VideoSaveFromSelection();

        /// <summary>
        /// Edit, image and video Enabled queries follow the order of their actions above, one per
        /// action except where noted.
        /// </summary>
        bool EditUndoEnabled();
        bool EditUndoAllEnabled();
        bool EditRedoEnabled();
        bool EditCutEnabled();
        bool EditCopyEnabled();
        bool EditCopyAllEnabled();
        bool EditPasteEnabled();
        bool EditDeleteEnabled();
        bool EditSelectAllEnabled();
        bool EditSelectAllObjectsEnabled();
        bool EditDeselectEnabled();
        bool EditSelectInverseEnabled();
        bool EditFlattenEnabled();
        bool EditFlattenAllEnabled();
        bool EditAlignLeftEnabled();
        bool EditAlignCenterEnabled();
        bool EditAlignRightEnabled();
        bool EditAlignTopEnabled();
        bool EditAlignMiddleEnabled();
        bool EditAlignBottomEnabled();
        bool EditOrderForwardEnabled();
        bool EditOrderFrontEnabled();
        bool EditOrderBackwardEnabled();
        bool EditOrderBackEnabled();
        bool EditGroupEnabled();
        bool EditUngroupEnabled();

        bool ImageAutoTrimEnabled();
        bool ImageFlipVerticalEnabled();
        bool ImageFlipHorizontalEnabled();

        bool VideoPlayPauseEnabled();
        bool VideoNextFrameEnabled();
        bool VideoPreviousFrameEnabled();
        bool VideoMuteEnabled();
        bool VideoVolumeUpEnabled();
        bool VideoVolumeDownEnabled();

        bool SaveAsGIFEnabled();
        bool SaveFrameAsImageEnabled();
        bool VideoCutEnabled();
        bool AddVideosEnabled();
        bool VideoSaveFromSelectionEnabled();

        #endregion

        #region View menu
        /// <summary>
        /// The View and Help regions declare no Enabled queries.
        /// </summary>
        void ViewPixelGrid();
        void SetEditorBackgroundColor(int a, int r, int g, int b);
        /// <summary>
        /// Both view switches take the CommandSource, so the same call can record whether a menu,
        /// toolbar button or tray button asked for it.
        /// </summary>
        void ShowLibrary(CommandSource source);
        void ShowEditor(CommandSource source);
        #endregion

        #region Help menu
        void HelpContents();
        void HelpCheckForUpdates();
        void HelpRegister();
        void HelpShowObsaDexSupport();
        #endregion
    }
}
