/*
 * Code-behind for a swatches user control; it only loads its markup components.
 */
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.SidePanel
{
    public partial class ColorPaletteComboBoxSwatches : System.Windows.Controls.UserControl
    {
        public ColorPaletteComboBoxSwatches()
        {
            InitializeComponent();
        }
    }
}
