/*
 * Forwards WPF drag events to the shell's COM drop-target helper, which draws the drag image. Each
 * call converts the WPF data object to its COM interface and passes the current screen cursor
 * position. TrayDragDropBehavior calls DragEnter on entry and DragOver while hovering, then
 * DragLeave or Drop when the drag leaves or ends.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Windows;
using TechSmith.Win32;
using IComDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;
using IDataObject = System.Windows.IDataObject;

namespace EditorDotNet.BottomPanel.Tray.DragDrop
{
    internal sealed class ComDragDrop
    {
        private readonly IDropTargetHelper _helper = (IDropTargetHelper)new DragDropHelper();

        public void DragEnter(IDataObject data, DragDropEffects effects)
        {
            var windowsPos = MouseUtils.GetMousePosition();
            // The cursor position is truncated to whole pixels for the native POINT.
            var pos = new POINT((int)windowsPos.X, (int)windowsPos.Y);
            _helper.DragEnter(IntPtr.Zero, (IComDataObject)data, ref pos, (int)effects);
        }
        
        public void DragOver(DragDropEffects effects)
        {
            var windowsPos = MouseUtils.GetMousePosition();
            var pos = new POINT((int)windowsPos.X, (int)windowsPos.Y);
            _helper.DragOver(ref pos, (int)effects);
        }

        public void DragLeave()
        {
            _helper.DragLeave();
        }

        public void Drop(IDataObject data, DragDropEffects effects)
        {
            var windowsPos = MouseUtils.GetMousePosition();
            var pos = new POINT((int)windowsPos.X, (int)windowsPos.Y);
            _helper.Drop((IComDataObject)data, ref pos, (int)effects);
        }
    }
}
