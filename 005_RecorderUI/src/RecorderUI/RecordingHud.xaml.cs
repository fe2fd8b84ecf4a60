/*
 * Code-behind for a user control that just loads its XAML.
 */
using System.Windows.Controls;

namespace RecorderUI
{
    public partial class RecordingHud : UserControl
    {
        public RecordingHud()
        {
            InitializeComponent();
        }
    }
}
