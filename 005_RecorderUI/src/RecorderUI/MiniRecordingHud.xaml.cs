/*
 * Code-behind for a user control that does nothing but load its XAML.
 */
using System.Windows.Controls;

namespace RecorderUI
{
    public partial class MiniRecordingHud : UserControl
    {
        public MiniRecordingHud()
        {
            InitializeComponent();
        }
    }
}
