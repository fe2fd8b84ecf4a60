/*
 * Declares the tray's drag-and-drop operations. They check file types, track whether a drag is
 * over the tray, handle drops from the tray or from outside at an index, and start a drag.
 */
using CodeGeneration;
using System.Collections.Generic;
namespace EditorDotNet.BottomPanel.Tray
{
  [GenerateInterop(GenerateWrappers.Controller)]
  public interface ITrayDragDropController
  {
    bool ContainsValidFileTypesForDragDrop(List<string> filePaths);
    void SetDraggingOverTray(bool draggingOverTray);
    void OnDropFromTray(int index);
    void OnDropFromOutsideEditor(List<string> filePaths, int index);
    void DoDragDrop(List<TrayItemInterop> items);
  }
}
