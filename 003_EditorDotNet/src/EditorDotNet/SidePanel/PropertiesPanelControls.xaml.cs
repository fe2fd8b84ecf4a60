/*
 * Code-behind for the properties panel that loads its markup and picks a focus target.
 */
using System.Windows.Controls;
using WPFCommonViewModel.Command;
using System.Windows;

namespace EditorDotNet.SidePanel
{
    public partial class PropertiesPanelControls : UserControl
    {
        public PropertiesPanelControls()
        {
            InitializeComponent();
        }

        public void SetFocus()
        {
            // A zero row height means the gallery is collapsed, so focus goes to the help button;
            // it also falls through when the gallery does not take focus.
            if (QuickStylesRowDef.ActualHeight > 0)
            {
                if (QuickStylesGallery?.SetFocus() == true)
                {
                    return;
                }
            }
            HelpButton?.Focus();
        }
    }
}
