using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.SidePanel
{
    /// <summary>The side panel's view: the tool properties panel and the effects panel, one shown at a time.</summary>
    public partial class SidePanelControls : UserControl
    {
        public SidePanelControls()
        {
            InitializeComponent();
        }

        /// <summary>Moves the keyboard focus into the panel that is showing.</summary>
        public void SetFocus()
        {
            if (EffectsPanel.Visibility == Visibility.Visible)
            {
                EffectsPanel.SetFocus();
            }
            else
            {
                PropertiesPanel.SetFocus();
            }
        }
    }
}
