/*
 * Code-behind for a XAML-defined control; the constructor only loads the markup, which defines all
 * layout and bindings.
 */
using EditorDotNet.CombineImages.Models;
using EditorDotNet.CombineImages.ViewModels;

namespace EditorDotNet.CombineImages.Controls
{
    /// <summary>
    /// Interaction logic for CombineClassicControl.xaml
    /// </summary>
    public partial class CombineClassicControl
    {
        public CombineClassicControl()
        {
            InitializeComponent();
        }

    }
}
