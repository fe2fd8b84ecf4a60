using System.Windows.Controls;

namespace EditorDotNet.TopPanel
{
    /// <summary>The editor's top panel (title bar, menu, create button, banner, print preview bar, toolbar row) over its view model.</summary>
    internal partial class TopPanelControls : UserControl
    {
        public TopPanelControls(TopPanelControlsVm model)
        {
            DataContext = model;
            InitializeComponent();
        }
    }
}
