using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace EditorDotNet.TopPanel
{
    /// <summary>The editor's top panel (title bar, menu, create button, banner, print preview bar, toolbar row) over its view model.</summary>
    internal partial class TopPanelControls : UserControl
    {
        public TopPanelControls(TopPanelControlsVm model)
        {
            DataContext = model;
            InitializeComponent();

            // Right click on the empty title bar: the window's system menu where the mouse is
            DragArea.MouseRightButtonUp += (s, e) => model.OpenSysmenuAtPointCommand.Execute(DragArea.PointToScreen(e.GetPosition(DragArea)));
            // Using the share controls ticks Share on the onboarding checklist; opening the customize panel is tracked
            ShareControls.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => model.UpdateOnboardingChecklistCommand.Execute(null)));
            CustomizeToolsButton.Click += (s, e) => model.TrackToolBarEditCommand.Execute(null);
        }

        /// <summary>Save and Cancel of the customize popup close it (their commands keep or undo the changes).</summary>
        private void OnCustomizeToolsClosing(object sender, RoutedEventArgs e) => CustomizeToolsPopup.IsOpen = false;
    }
}
