/*
 * Code-behind for a XAML-defined control; the constructor only loads its markup and adds no
 * behavior.
 */
using System.Windows.Controls;

namespace EditorDotNet.CombineImages.Controls
{
    /// <summary>
    /// Interaction logic for CombinePropertiesControl.xaml
    /// </summary>
    public partial class CombinePropertiesControl
    {
        public CombinePropertiesControl()
        {
            InitializeComponent();
        }
    }
}
