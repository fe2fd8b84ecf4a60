using System.Windows;
using TechSmith.WPF;

namespace Dropbox.Windows
{
    /// <summary>
    /// Asks for the upload's file name and folder; the view model's commands close it (through DropboxOutput.UploadSettingsWindow).
    /// </summary>
    public partial class UploadSettingsDialog : Window
    {
        public UploadSettingsDialog(UploadSettingsVm viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
