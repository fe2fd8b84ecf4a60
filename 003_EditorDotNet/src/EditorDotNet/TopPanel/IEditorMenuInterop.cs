using System.Collections.Generic;
using EditorDotNet.Utils;

namespace EditorDotNet.TopPanel
{
    /// <summary>
    /// Groups together the methods for interop required for the editor actions that a client can call to perform
    /// actions in the editor menu.
    /// </summary>
    public interface IEditorMenuInterop
    {
        /// <summary>
        /// Sets the recent files.
        /// </summary>
        ///
        /// <param name="recentFiles"> The recent files. </param>
        void SetRecentFiles(List<InteropRecentFile> recentFiles);

        /// <summary>
        /// Shows the custom background color dialog.
        /// </summary>
        void ShowCustomBackgroundColorDialog();

        /// <summary>
        /// Performs OCR.
        /// </summary>
        ///
        /// <param name="copyToClipboard"> True to copy to clipboard. </param>
        void DoOcr(bool copyToClipboard);

        /// <summary>
        /// Queries whether the undo stack should be updated.
        /// </summary>
        ///
        /// <returns>True if it should be, false if not.</returns>
        bool ShouldUpdateUndoStack();

        /// <summary>
        /// Updates the undo stack.
        /// </summary>
        ///
        /// <param name="stack">              The stack. </param>
        /// <param name="currentOperationIndex"> Zero-based index of the current operation. </param>
        void UpdateUndoStack(List<UndoStackEntry> stack, int currentOperationIndex);
    }
}
