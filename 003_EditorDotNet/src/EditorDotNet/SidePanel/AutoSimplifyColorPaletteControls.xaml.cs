/*
 * Code-behind for a side panel user control; the constructor only loads the components defined in
 * its markup, and it keeps no state.
 */
using System.Windows;
using System.Windows.Controls;
using EditorDotNet.Simplify;
using EditorDotNet.Utils;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.SidePanel
{
    public partial class AutoSimplifyColorPaletteControls : UserControl
    {
       
        public AutoSimplifyColorPaletteControls()
        {
            InitializeComponent();
        }
    }
}
