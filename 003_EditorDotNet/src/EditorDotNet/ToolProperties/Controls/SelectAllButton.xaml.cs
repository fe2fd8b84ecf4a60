/*
 * Code-behind for a WPF user control whose constructor only loads the control's XAML-defined
 * content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.ToolProperties.Controls
{
    /// <summary>
    /// Interaction logic for SelectAllButton.xaml
    /// </summary>
    public partial class SelectAllButton : UserControl
    {
        public SelectAllButton()
        {
            InitializeComponent();
        }

    }
}
