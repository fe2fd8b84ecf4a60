/*
 * Debug menu contracts. The interop side answers whether the undo stack should be updated and
 * receives the stack with the current operation index. IDebugMenu adds its view model, and the
 * controller triggers undo-stack updates, a painter exception, a redaction test and HDR capture.
 */
using TechSmith.Hyde.Common;
using CodeGeneration;
using System.Collections.Generic;

namespace EditorDotNet.TopPanel.Menu.Debug
{
    [GenerateInteropInterface]
    public interface IDebugMenuInterop
    {
        bool ShouldUpdateUndoStack();
        void UpdateUndoStack(List<UndoStackEntry> stack, int currentOperationIndex);
    }

    public interface IDebugMenu : IDebugMenuInterop
    {
        DebugMenuViewModel ViewModel { get; }
    }

    [GenerateInteropController]
    public interface IDebugMenuController
    {
        void UpdateUndoStack();
        void SimulatePainterException();

        string SmartRedactTest(string input);

        void OpenHdrCapture();
    }
}
