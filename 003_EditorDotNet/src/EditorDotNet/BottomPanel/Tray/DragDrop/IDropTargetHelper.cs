/*
 * Declares the Windows shell drag-image helper as an imported COM interface, so a drop target can
 * pass it the same window handle, data object, cursor point and effect it receives.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using TechSmith.Win32;

namespace EditorDotNet.BottomPanel.Tray.DragDrop
{
  // http://msdn.microsoft.com/en-us/library/windows/desktop/bb759925(v=vs.85).aspx
  [ComVisible(true), ComImport, Guid("4657278B-411B-11D2-839A-00C04FD918D0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  internal interface IDropTargetHelper
  {
    /// <summary>
    /// Keep members in this order, because an IUnknown-based imported interface is called by vtable
    /// slot, not by name.
    /// </summary>
    void DragEnter(
      [In] nint hwndTarget,
      [In] [MarshalAs(UnmanagedType.Interface)] IDataObject dataObject,
      [In] ref POINT pt,
      [In] int effect);

    void DragLeave();

    void DragOver(
      [In] ref POINT pt,
      [In] int effect);

    void Drop(
      [In] [MarshalAs(UnmanagedType.Interface)] IDataObject dataObject,
      [In] ref POINT pt,
      [In] int effect);

    void Show(
      [In] bool show);
  }
}
