/*
 * Pairs enabled queries for cut, copy, paste, undo and redo with matching handlers that each
 * return a bool.
 */
using TechSmith.Hyde.Common;
using CodeGeneration;

namespace EditorDotNet.Utils
{
    [GenerateInteropInterface]
    public interface IWindowCommandManagerInterop
    {
        bool EditCutEnabled();
        bool EditCopyEnabled();
        bool EditPasteEnabled();
        bool EditUndoEnabled();
        bool EditRedoEnabled();

        bool OnEditCut();
        bool OnEditCopy();
        bool OnEditPaste();
        bool OnEditUndo();
        bool OnEditRedo();
    }
}
