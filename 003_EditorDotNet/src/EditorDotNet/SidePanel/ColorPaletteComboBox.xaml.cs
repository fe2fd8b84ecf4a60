/*
 * Code-behind for a combo box user control; it only loads its markup components.
 */
using System.Windows.Controls;
using SnagitCommonDotNet.Utilities;
using System.Windows;

namespace EditorDotNet.SidePanel
{
    public partial class ColorPaletteComboBox : UserControl
    {
        public ColorPaletteComboBox()
        {
            InitializeComponent();
        }
    }
}
