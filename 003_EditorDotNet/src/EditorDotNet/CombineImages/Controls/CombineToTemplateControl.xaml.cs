/*
 * Code-behind for a WPF control whose only logic is a constructor that loads its markup-defined
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using EditorDotNet.ViewModels;

namespace EditorDotNet.CombineImages.Controls
{
    /// <summary>
    /// Interaction logic for CombineToTemplateControl.xaml
    /// </summary>
    public partial class CombineToTemplateControl
    {
        public CombineToTemplateControl()
        {
            // Builds the elements declared in markup; named child elements stay null until this
            // call runs.
            InitializeComponent();
        }
    }
}
