/*
 * WPF control for the bottom panel; the view model becomes its DataContext before its XAML loads.
 */
using System.Windows.Controls;
using EditorDotNet.BottomPanel.Footer;
using EditorDotNet.BottomPanel.Tray;

namespace EditorDotNet.BottomPanel;

internal partial class BottomPanelControls : UserControl
{
    public BottomPanelControls(BottomPanelControlsVm viewModel)
    {
        DataContext = viewModel;
        InitializeComponent();
    }
}
