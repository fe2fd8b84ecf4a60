using EditorDotNet.Utils;

namespace EditorDotNet.TopPanel
{
    /// <summary>
    /// Groups together all of the methods required of any controller implementing this interface, supporting all
    /// possible operations that can be performed in the editor. This allows specific interactions to be performed
    /// on the object independent of the client that is actually managing the copy of the editor.
    ///
    /// Please note that this interface is meant to replicate the functionality that was previously encapsulated in
    /// the editor menu and its constituents; as such, the naming of the methods closely mimic that structure, and
    /// reflect that at least superficially - however that may not necessarily mean that the same code paths are
    /// followed in the associated callback (for example, to allow reuse across UI elements).
    ///
    /// There are a couple of odd cases in which interop methods are used (most notably in implementation of the
    /// file convert actions, or to move the library in which case it makes sense to call the top panel interop
    /// versions of these methods as they are implemented in the managed applications. Rather than protect against
    /// these application specific nuances, there is an interface for interop as well. Likely this level of nuance
    /// is not necessary, however it is much easier to do than refactor the application managed code to remove this
    /// use case.
    /// </summary>
    public interface IEditorMenuController
    {
        /// <summary>
        /// Opens a new image.
        /// </summary>
        void FileNewImage();

        /// <summary>
        /// Opens the capture window.
        /// </summary>
        void FileNewCapture();

        /// <summary>
        /// Opens a new image from the clipboard.
        /// </summary>
        void FileNewFromClipboard();

        /// <summary>
        /// Opens an existing image from the filesystem.
        /// </summary>
        void FileOpen();

        /// <summary>
        /// Opens an existing image with the provided path.
        /// </summary>
        ///
        /// <param name="filePath">Full pathname of the file.</param>
        void OpenFile(string filePath);

        /// <summary>
        /// Saves the active selected file(s) with the same name.
        /// </summary>
        void FileSave();

        /// <summary>
        /// Saves the active selected file(s) with a specified name.
        /// </summary>
        void FileSaveAs();

        /// <summary>
        /// Duplicates the active selected file(s).
        /// </summary>
        void FileDuplicate();

        /// <summary>
        /// Deletes the active selected file(s).
        /// </summary>
        void FileDeleteActiveFiles();

        /// <summary>
        /// Shows the connect to mobile dialog.
        /// </summary>
        void FileConnectMobile();

        /// <summary>
        /// Performs conversion on a collection of images.
        /// </summary>
        void FileConvertImages();

        /// <summary>
        /// Prints the currently active selected file(s).
        /// </summary>
        void FilePrintPrint();

        /// <summary>
        /// Performs a quick print of the selected file(s).
        /// </summary>
        void FilePrintQuickPrint();

        /// <summary>
        /// Presents a print preview operation over the file(s) selected.
        /// </summary>
        void FilePrintPrintPreview();

        /// <summary>
        /// Performs the page set up operation for the print functionality.
        /// </summary>
        void FilePrintPageSetup();

        /// <summary>
        /// Opens the purchase dialog.
        /// </summary>
        void FileBuyNow();

        /// <summary>
        /// Shows the upgrade prompt.
        /// </summary>
        void FileUnlock();

        /// <summary>
        /// Exits the application.
        /// </summary>
        void FileExit();

        /// <summary>
        /// Copies the selected object.
        /// </summary>
        void EditCopy();

        /// <summary>
        ///  Performs an undo operation in the editor.
        /// </summary>
        void EditUndo();

        /// <summary>
        /// Performs an undo all operation in the editor (until no undo action remains).
        /// </summary>
        void EditUndoAll();

        /// <summary>
        /// Performs a redo operation in the editor.
        /// </summary>
        void EditRedo();

        /// <summary>
        /// Performs a cut operation with the selected objects.
        /// </summary>
        void EditCut();

        /// <summary>
        /// Performs a copy operation with the entire canvas.
        /// </summary>
        void EditCopyAll();

        /// <summary>
        /// Performs a paste operation with the clipboard contents.
        /// </summary>
        void EditPaste();

        /// <summary>
        /// Performs a delete operation with the currently selected objects.
        /// </summary>
        void EditDelete();

        /// <summary>
        /// Selects all objects in the editor (image and any layers).
        /// </summary>
        void EditSelectAll();

        /// <summary>
        /// Selects all objects (including layers).
        /// </summary>
        void EditSelectAllObjects();

        /// <summary>
        /// Unselects any object currently selected.
        /// </summary>
        void EditDeselect();

        /// <summary>
        /// Performs a select inverse operation in the editor.
        /// </summary>
        void EditSelectInverse();

        /// <summary>
        /// Performs an unattach operation in the editor.
        /// </summary>
        void EditFlatten();

        /// <summary>
        /// Performs a full unattach operation in the editor.
        /// </summary>
        void EditFlattenAll();

        /// <summary>
        /// Aligns the left edges of the selected objects to the left-most object
        /// </summary>
        void EditAlignLeft();

        /// <summary>
        /// Aligns the horizontal centers of the selected objects
        /// </summary>
        void EditAlignCenter();

        /// <summary>
        /// Aligns the right edges of the selected objects to the right-most object
        /// </summary>
        void EditAlignRight();

        /// <summary>
        /// Aligns the top edges of the selected objects
        /// </summary>
        void EditAlignTop();

        /// <summary>
        /// Aligns the vertical center of the selected objects
        /// </summary>
        void EditAlignMiddle();

        /// <summary>
        /// Aligns the bottom edges of the selected objects
        /// </summary>
        void EditAlignBottom();

        /// <summary>
        /// Moves objects one position forward
        /// </summary>
        void EditOrderForward();

        /// <summary>
        /// Moves objects all the way to the front
        /// </summary>
        void EditOrderFront();

        /// <summary>
        /// Moves objects one position backward
        /// </summary>
        void EditOrderBackward();

        /// <summary>
        /// Moves objects all the way to the back. Should be disabled if 'Prevent moving below canvas' option enabled
        /// </summary>
        void EditOrderBack();

        /// <summary>
        /// Merges the selected objects into an editable group
        /// </summary>
        void EditGroup();

        /// <summary>
        /// Breaks apart an editable group into its constituent objects
        /// </summary>
        void EditUngroup();

        /// <summary>
        /// Trims whitespace from the canvas
        /// </summary>
        void ImageAutoTrim();

        /// <summary>
        /// Flips the image vertically
        /// </summary>
        void ImageFlipVertical();

        /// <summary>
        /// Flips the image horizontally
        /// </summary>
        void ImageFlipHorizontal();

        /// <summary>
        /// Pops up an editor color picker, and sets the background color to the specified value
        /// </summary>
        /// <param name="a">Alpha value of the new color</param>
        /// <param name="r">Red value of the new color</param>
        /// <param name="g">Green value of the new color</param>
        /// <param name="b">Blue value of the new color</param>
        void SetCanvasColor(int a, int r, int g, int b);

        /// <summary>
        /// Shows or hides the pixel grid in the editor
        /// </summary>
        void ViewPixelGrid();

        /// <summary>
        /// Sets the editorBackgroundColor to the given color
        /// </summary>
        void SetEditorBackgroundColor(int a, int r, int g, int b);

        /// <summary>
        /// Toggles the library in the editor
        /// </summary>
        void ToggleLibrary();

        /// <summary>
        /// Toggles the tray pinned in the editor
        /// </summary>
        void ToggleTrayPinned();

        /// <summary>
        /// Shows the help contents
        /// </summary>
        void HelpContents();

        /// <summary>
        /// Checks online for updates to the Snagit software
        /// </summary>
        void HelpCheckForUpdates();

        /// <summary>
        /// Shows the registration page in Snagit
        /// </summary>
        void HelpRegister();

        /// <summary>
        /// Updates the undo stack for the current editor session.
        /// </summary>
        void UpdateUndoStack();

        /// <summary>
        /// Gets a value indicating whether the new image from clipboard menu item should be enabled.
        /// </summary>
        ///
        /// <returns>True if it should be, false if it shouldn't.</returns>
        bool FileNewFromClipboardEnabled();

        /// <summary>
        /// Gets a value indicating whether the save menu item should be enabled. This generally reflects if the
        /// open document has changed since its last save - though the implementation here avoids using
        /// IsDocumentSaved directly since IsDocumentSaved could be false if the open document is unchanged but
        /// haven't been saved yet.
        /// </summary>
        ///
        /// <returns> True if it should be enabled, false if not. </returns>
        bool FileSaveEnabled();

        /// <summary>
        /// Gets a value indicating whether the duplicate menu item should be enabled.
        /// </summary>
        ///
        /// <returns> True if it should be, false if it should not. </returns>
        bool FileDuplicateEnabled();

        /// <summary>
        /// This should check if any of the selected files is an animation, or if no files are selected.
        /// </summary>
        ///
        /// <returns>True if the delete item should be enabled.</returns>
        bool FileDeleteActiveFilesEnabled();

        /// <summary>
        /// Tells whether the print menu item should be enabled.
        /// </summary>
        ///
        /// <returns>TRUE if the print menu item should be enabled, FALSE if not.</returns>
        bool FilePrintEnabled();

        /// <summary>
        /// Determines if undo menu item is enabled by checking the undo available value in the undo manager
        /// </summary>
        ///
        /// <returns>
        /// TRUE if the undo item should be enabled.
        /// </returns>
        bool EditUndoEnabled();

        /// <summary>
        /// Determines if the undo all menu item is enabled by checking the undo available value in the undo manager.
        /// </summary>
        ///
        /// <returns> True if the undo all item should be enabled. </returns>
        bool EditUndoAllEnabled();

        /// <summary>
        /// Determines if the redo menu item is enabled by checking the redo available value in the undo manager.
        /// </summary>
        ///
        /// <returns> True if the redo item should be enabled. </returns>
        bool EditRedoEnabled();

        /// <summary>
        /// Determines if the cut item should be enabled.  This is when we can copy, and there are
        /// objects selected.
        /// </summary>
        ///
        /// <returns> TRUE if the cut menu item should be enabled. </returns>
        bool EditCutEnabled();

        /// <summary>
        /// Determines if the copy menu item should be enabled.  This is when there are objects selected.
        /// </summary>
        ///
        /// <returns> TRUE if the copy item should be enabled. </returns>
        bool EditCopyEnabled();

        /// <summary>
        /// This item should be on if there is an active filename, or if there are objects selected in the editor.
        /// </summary>
        ///
        /// <returns> True if the copy all item should be enabled. </returns>
        bool EditCopyAllEnabled();

        /// <summary>
        /// Determines if the paste item should be enabled.  This always should be on.
        /// </summary>
        ///
        /// <returns> TRUE if the paste item should be enabled. </returns>
        bool EditPasteEnabled();

        /// <summary>
        /// Determines if the delete item should be enabled. This is when there are objects selected.
        /// </summary>
        ///
        /// <returns> TRUE if the delete item should be enabled. </returns>
        bool EditDeleteEnabled();

        /// <summary>
        /// This item should be on if we have a bitmap in the editor that we can select.
        /// </summary>
        ///
        /// <returns> True if the select all item should be enabled. </returns>
        bool EditSelectAllEnabled();

        /// <summary>
        /// This item should be on if there is an object to select.
        /// </summary>
        ///
        /// <returns> True if the select all item should be enabled. </returns>
        bool EditSelectAllObjectsEnabled();

        /// <summary>
        /// This item should be on if there are objects selected in the editor.
        /// </summary>
        ///
        /// <returns> True if the deselect all item should be enabled. </returns>
        bool EditDeselectEnabled();

        /// <summary>
        /// Determines if the select inverse item should be enabled.  This is when there are objects selected.
        /// </summary>
        ///
        /// <returns> TRUE if the select inverse item should be enabled. </returns>
        bool EditSelectInverseEnabled();

        /// <summary>
        /// Determines if the flatten item is enabled.
        /// </summary>
        ///
        /// <returns> TRUE if the flatten item should be enabled. </returns>
        bool EditFlattenEnabled();

        /// <summary>
        /// Determines if the flatten all menu item is enabled.
        /// </summary>
        ///
        /// <returns> True if the unattach all item should be enabled. </returns>
        bool EditFlattenAllEnabled();

        /// <summary>
        /// Determines if the menu item for aligning left edges is enabled.
        /// </summary>
        ///
        /// <returns>TRUE if the align left item should be enabled.</returns>
        bool EditAlignLeftEnabled();

        /// <summary>
        /// Determines if the menu item for aligning horizontal centers is enabled
        /// </summary>
        ///
        /// <returns>TRUE if the align center item should be enabled</returns>
        bool EditAlignCenterEnabled();

        /// <summary>
        /// Determines if the menu item for aligning right edges is enabled
        /// </summary>
        ///
        /// <returns>TRUE if the align right item should be enabled</returns>
        bool EditAlignRightEnabled();

        /// <summary>
        /// Determines if the menu item for aligning top edges is enabled.
        /// </summary>
        ///
        /// <returns>TRUE if the align top item should be enabled</returns>
        bool EditAlignTopEnabled();

        /// <summary>
        /// Determines if the menu item for aligning vertical centers is enabled
        /// </summary>
        ///
        /// <returns>TRUE if the align middle item should be enabled</returns>
        bool EditAlignMiddleEnabled();

        /// <summary>
        /// Determines if the menu item for aligning bottom edges is enabled.
        /// </summary>
        ///
        /// <returns>TRUE if the align bottom item should be enabled</returns>
        bool EditAlignBottomEnabled();

        /// <summary>
        /// Determines if the menu item for moving things up is enabled
        /// </summary>
        ///
        /// <returns>TRUE if the order forward item should be enabled</returns>
        bool EditOrderForwardEnabled();

        /// <summary>
        /// Determines if the menu item for moving things to the front is enabled
        /// </summary>
        ///
        /// <returns>TRUE if the order front item should be enabled</returns>
        bool EditOrderFrontEnabled();

        /// <summary>
        /// Determines if the menu item for moving things down is enabled
        /// </summary>
        ///
        /// <returns>TRUE if the order backward item should be enabled</returns>
        bool EditOrderBackwardEnabled();

        /// <summary>
        /// Determines if the menu item for moving things to the back is enabled
        /// </summary>
        ///
        /// <returns>TRUE if the order back item should be enabled</returns>
        bool EditOrderBackEnabled();

        /// <summary>
        /// Determines if the menu item for grouping objects is enabled
        /// </summary>
        ///
        /// <returns>TRUE if the group item should be enabled</returns>
        bool EditGroupEnabled();

        /// <summary>
        /// Determines if the menu item for ungrouping objects is enabled
        /// </summary>
        ///
        /// <returns>TRUE if the ungroup item should be enabled</returns>
        bool EditUngroupEnabled();

        /// <summary>
        /// Determines if the trim canvas menu item is enabled.
        /// </summary>
        ///
        /// <returns>
        /// True if we currently have a rectangular image in the editor OR if the 'Prevent moving below canvas option
        /// is disabled (since pushing the object off the canvas means a trim would be successful). False otherwise.
        /// </returns>
        bool ImageAutoTrimEnabled();

        /// <summary>
        /// Determines if the menu item for flipping vertically is enabled
        /// </summary>
        ///
        /// <returns>TRUE if we currently have a rectangular image in the editor</returns>
        bool ImageFlipVerticalEnabled();

        /// <summary>
        /// Determines if the menu item for flipping horizontally is enabled.
        /// </summary>
        ///
        /// <returns>TRUE if we currently have a rectangular image in the editor.</returns>
        bool ImageFlipHorizontalEnabled();
    }
}
