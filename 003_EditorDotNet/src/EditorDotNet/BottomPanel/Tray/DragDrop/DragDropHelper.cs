using System.Runtime.InteropServices;

namespace EditorDotNet.BottomPanel.Tray.DragDrop
{
  // The shell's drag image helper (CLSID_DragDropHelper); it implements IDropTargetHelper.
  // http://msdn.microsoft.com/en-us/library/windows/desktop/bb762034(v=vs.85).aspx
  [ComImport, Guid("4657278A-411B-11D2-839A-00C04FD918D0")]
  internal class DragDropHelper
  {
  }
}
