/*
 * Builds the navigation panel control around a supplied view model, setting it as data context
 * before the XAML loads.
 */
using System.Windows.Controls;

namespace EditorDotNet.NavigationPanel
{
    /// <summary>
    /// Interaction logic for NavigationPanelControls.xaml
    /// </summary>
    public partial class NavigationPanelControls : UserControl
    {
        public NavigationPanelControls(NavigationPanelControlsVm viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
