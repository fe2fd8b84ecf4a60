/*
 * Window shown after an output plugin is installed, whose constructor switches its text and
 * buttons between a plain confirmation and a restart prompt. The output becomes the DataContext
 * before InitializeComponent, so bindings such as OutputIcon can see it when the markup loads.
 * Only the restart-now button sets DialogResult to true; the other button is marked as cancel, so
 * leaving through it or Escape gives false when the window is shown modally.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SnagitCommonDotNet.Outputs.Utilities;
using TechSmith.ExtensibilityFramework.Plugins.Output;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.Outputs.Dialogs
{
    public partial class OutputInstalledDialog : Window
    {
        /// <summary>
        /// Casts the DataContext, so any value other than a TechSmithOutput or null throws; a null
        /// output or a missing icon file gives null.
        /// </summary>
        public BitmapSource OutputIcon => TechSmithOutputUtils.GetIconForOutput((TechSmithOutput)DataContext);
        
        public OutputInstalledDialog(TechSmithOutput output, bool promptForRestart)
        {
            DataContext = output;
            
            InitializeComponent();

            // In restart mode, Enter triggers restart-now, while the second button is relabelled
            // as restart later and still cancels.
            if (promptForRestart)
            {
                WindowTitle.Text = SnagitCommonDotNetRes.Resources.OutputUpdateWindowTitle;
                WindowDescription.Text = SnagitCommonDotNetRes.Resources.OutputUpdateWindowDescription;
                RestartNowButton.Visibility = Visibility.Visible;
                RestartLaterOkButton.Content = SnagitCommonDotNetRes.Resources.OutputUpdateRestartLater;
                RestartNowButton.IsDefault = true;
                RestartLaterOkButton.IsCancel = true;
            }
            else
            {
                WindowTitle.Text = SnagitCommonDotNetRes.Resources.OutputInstalledWindowTitle;
                RestartNowButton.Visibility = Visibility.Collapsed;
                RestartLaterOkButton.Content = SnagitCommonDotNetRes.Resources.Ok;
                RestartLaterOkButton.IsDefault = true;
                RestartLaterOkButton.IsCancel = true;
            }
        }

        void OnRestartNowClicked(object sender, RoutedEventArgs e) => DialogResult = true;
    }
}
