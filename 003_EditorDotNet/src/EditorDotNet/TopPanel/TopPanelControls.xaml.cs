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

        /// <summary>Save and Cancel of the customize popup close it (their commands keep or undo the changes).</summary>
        private void OnCustomizeToolsClosing(object sender, System.Windows.RoutedEventArgs e) => CustomizeToolsPopup.IsOpen = false;
    }
}
