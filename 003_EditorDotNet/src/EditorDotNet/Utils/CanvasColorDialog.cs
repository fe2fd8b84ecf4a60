/*
 * The canvas colour starts from the editor state's current colour, goes into the system colour
 * dialog owned by the host window's handle, and a picked colour goes to the menu controller;
 * cancelling changes nothing. The extension below wraps a native handle so it can own a Windows
 * Forms dialog.
 */
using EditorDotNet.TopPanel.Menu;
using SnagitCommonDotNet.Utilities;

namespace EditorDotNet.Utils
{
    /// <summary>The Image menu's canvas colour: picks a colour and gives it to the host.</summary>
    public interface ICanvasColorDialog
    {
        void ShowDialog();
    }

    internal sealed class CanvasColorDialog : ICanvasColorDialog
    {
        private readonly IEditorMenuController _controller;
        private readonly EditorStateManager _editorState;
        private readonly IParentWindowWrapper _parentWindow;

        public CanvasColorDialog(IEditorMenuController controller, EditorStateManager editorState, IParentWindowWrapper parentWindow)
        {
            _controller = controller;
            _editorState = editorState;
            _parentWindow = parentWindow;
        }

        public void ShowDialog()
        {
            if (new ColorDialog().ShowColorDialog(null, null, _parentWindow.Handle, _editorState.CanvasColor, false, out var c))
            {
                // Alpha is passed as 255, an opaque canvas; the dialog was asked without alpha, so
                // only the picked R, G and B matter.
                _controller.SetCanvasColor(255, c.R, c.G, c.B);
            }
        }
    }

    internal static class NativeWindowExtensions
    {
        /// <summary>A window wrapper over a native handle (the owner of a Windows Forms dialog).</summary>
        public static System.Windows.Forms.IWin32Window AssignedTo(this System.Windows.Forms.NativeWindow window, System.IntPtr handle)
        {
            // A zero handle is left unassigned, so the wrapper is returned with no window attached
            // to it.
            if (handle != System.IntPtr.Zero)
            {
                window.AssignHandle(handle);
            }

            return window;
        }
    }
}
