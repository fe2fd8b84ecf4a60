/*
 * Editor state shared between two sides, both marked for interop generation. The interop interface
 * exposes mostly read-write properties for view, paging, licensing, selection, undo, the selected
 * file and side panel state. It also takes notifications about images opening, closing or being
 * modified, and pushes UI updates such as selection size, corner radius, canvas color and size.
 * The controller interface offers actions back: deactivating rich edit, fetching the data store
 * path, renaming the selection, switching to the editor view, reading the snapping setting and
 * saving all modified files with revert.
 */
using CodeGeneration;
using global::ToolsManager;

namespace EditorDotNet.Utils
{
    #region interface IEditorStateManagerInterop
    [GenerateInteropInterface]
    public interface IEditorStateManagerInterop
    {
        #region Properties
        bool ComCaptureActive { get; set; }
        ViewType CurrentView { get; set; }
        bool IsMultiPage { get; set; }
        bool MobileTransferInProgress { get; set; }
        int MobileTransferPercentage { get; set; }
        bool IsPrintPreview { get; set; }
        bool IsPrintPreviewTwoPages { get; set; }
        bool IsRegistered { get; set; }
        bool UsePassiveLicensing { get; set; }
        int CurrentPageNum { get; set; }
        int MaxPageNum { get; set; }
        bool IsShowingPixelGrid { get; set; }
        bool EnableQuickstylePopup { get; set; }
        bool IsVirtualEnvironment { get; set; }

        /// <summary>
        /// Uses ToolMode from the ToolsManager namespace.
        /// </summary>
        ToolMode SelectionToolMode { get; set; }

        /// <summary>
        /// The number of files selected.
        /// </summary>
        /// <remarks>
        /// This will be 0 for Image view.
        /// </remarks>
        int NumFilesSelected { get; set; }

        bool AnySnagxFileSelected { get; set; }
        /// <summary>
        /// Both selection flags here are write-only, so the other side can set them but has no
        /// getter to read them back.
        /// </summary>
        bool TaggableItemsSelected { set; }
        bool UntaggableItemsSelected { set; }

        bool CanUndo { get; set; }
        bool CanRedo { get; set; }

        string SelectedFilePath { get; set; }
        bool SelectedFileIsAutoSaved { get; set; }
        bool SelectedFileIsModified { get; set; }

        SidePanelState SidePanelVisibility { get; set; }

        /// <summary>
        /// Read-only here; the controller also exposes GetDataStorePath.
        /// </summary>
        string DataStorePath { get; }
        #endregion

        /// <summary>
        /// Image lifecycle notifications are keyed by file path.
        /// </summary>
        void OnImageOpening(string filePath);
        void OnImageClosing(string filePath);
        void OnImageModified(string filePath);

        void SaveState();

        bool TextBoxHasFocus();

        void UpdateMouseState(bool bMouseOverCanvas, bool bIsDrawing);
        bool CloseActivePopup();
        void UpdateSelectionSize(int w, int h, bool bInProgress);
        void UpdateCornerRadius(int radius, bool bInProgress);
        void ShowHideChildrenOnCapture(bool bShow);
        /// <summary>
        /// Returns a string from the dialog; the controller's RenameSelected takes the path
        /// instead.
        /// </summary>
        string ShowRenameSelectedDialog(string selectedFilePath);
        void CommandManagerInvalidateRequerySuggested();
        /// <summary>
        /// Both color updates pass alpha, red, green, blue as separate ints, in that order.
        /// </summary>
        void UpdateCanvasColor(int a, int r, int g, int b);
        void UpdateCanvasSize(int w, int h);
        void UpdateEditorBackgroundColor(int a, int r, int g, int b);
    }
    #endregion

    #region interface IEditorStateManagerController
    [GenerateInteropController]
    public interface IEditorStateManagerController
    {
        void DeactivateRichEdit();

        string GetDataStorePath();

        void RenameSelected(string selectedFilePath);
        void SwitchToEditorView();
        bool GetIsSnappingEnabled();
        bool SaveAllModifiedWithRevert();
    }
    #endregion
}
