/*
 * Code-behind for a user control whose content comes entirely from its XAML.
 */
using System.Windows.Controls;

namespace RecorderUI
{
    public partial class RecordingDialogControls : UserControl
    {
        public RecordingDialogControls()
        {
            InitializeComponent();
        }
    }
}
