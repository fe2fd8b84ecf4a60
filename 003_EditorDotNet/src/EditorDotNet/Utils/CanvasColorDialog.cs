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
            var current = _editorState.CanvasColor;
            using (var dialog = new System.Windows.Forms.ColorDialog { FullOpen = true, Color = System.Drawing.Color.FromArgb(current.A, current.R, current.G, current.B) })
            {
                if (dialog.ShowDialog(new System.Windows.Forms.NativeWindow().AssignedTo(_parentWindow.Handle)) == System.Windows.Forms.DialogResult.OK)
                {
                    var c = dialog.Color;
                    _controller.SetCanvasColor(255, c.R, c.G, c.B);
                }
            }
        }
    }

    internal static class NativeWindowExtensions
    {
        /// <summary>A window wrapper over a native handle (the owner of a Windows Forms dialog).</summary>
        public static System.Windows.Forms.IWin32Window AssignedTo(this System.Windows.Forms.NativeWindow window, System.IntPtr handle)
        {
            if (handle != System.IntPtr.Zero)
            {
                window.AssignHandle(handle);
            }

            return window;
        }
    }
}
