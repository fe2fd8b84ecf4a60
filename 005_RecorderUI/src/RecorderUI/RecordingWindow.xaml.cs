/*
 * Code-behind for the recording window, which only loads its XAML.
 */
using System.Windows;

namespace RecorderUI
{
    public partial class RecordingWindow : Window
    {
        public RecordingWindow()
        {
            InitializeComponent();
        }
    }
}
