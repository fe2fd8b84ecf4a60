/*
 * Code-behind for a dialog window that only loads its markup components.
 */
using System.Windows.Controls;
using SnagitCommonDotNet.Controls;
using SnagitCommonDotNet.Utilities;

namespace EditorDotNet.Simplify
{
    public partial class DeleteColorPaletteDialog : CommonWindow
    {
        public DeleteColorPaletteDialog()
        {
            InitializeComponent();
        }
    }
}
