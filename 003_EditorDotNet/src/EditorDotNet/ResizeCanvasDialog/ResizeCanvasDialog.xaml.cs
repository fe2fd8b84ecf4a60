/*
 * Code-behind for the canvas resize window; its constructor only builds the window from its XAML
 * markup.
 */
using SnagitCommonDotNet.Controls;

namespace EditorDotNet.ResizeCanvasDialog
{
    /// <summary>
    /// Interaction logic for ResizeCanvasDialog.xaml
    /// </summary>
    public partial class ResizeCanvasDialog : CommonWindow
    {
        public ResizeCanvasDialog()
        {
            InitializeComponent();
        }
    }
}
