/*
 * Code-behind for a user control that only loads its XAML content.
 */
using System.Windows.Controls;

namespace RecorderUI
{
    public partial class InitializingControls : UserControl
    {
        public InitializingControls()
        {
            InitializeComponent();
        }
    }
}
