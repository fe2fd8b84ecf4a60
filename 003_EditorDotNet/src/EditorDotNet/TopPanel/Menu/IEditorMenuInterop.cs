/*
 * Calls into the menu side: supplying the recent-files list, opening the custom background color
 * dialog, running OCR with four option flags, and reflecting video play and mute state.
 */
using CodeGeneration;
using System.Collections.Generic;

namespace EditorDotNet.TopPanel.Menu
{
    [GenerateInteropInterface]
    public interface IEditorMenuInterop
    {
        void SetRecentFiles(List<InteropRecentFile> recentFiles);

        void ShowCustomBackgroundColorDialog();

        void DoOcr(bool previewInEditor, bool detectColors, bool copyToClipboard, bool isCaptureOcr);

        void SetVideoIsPlaying(bool isPlaying);
        void SetVideoIsMuted(bool isMuted);
    }
}
