/*
 * Confirmation window for removing an output, with a prompt formatted from the output name and a
 * system question icon exposed for binding. Each of the three buttons records its choice in Result
 * and then closes the window, so callers read Result once the window has closed. Closing it any
 * other way leaves Result at the enum's default value.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using SnagitCommonDotNetRes;
using System.Drawing;
using System.Windows.Media.Imaging;

namespace SnagitCommonDotNet.Outputs.Dialogs
{
    /// <summary>
    /// Interaction logic for UninstallOutputDialog.xaml
    /// </summary>
    public partial class UninstallOutputDialog : Window
    {
        /// <summary>
        /// Built once per dialog instance from the handle of the Windows question icon, with the
        /// icon's own size.
        /// </summary>
        public ImageSource QuestionIcon { get; } = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Question.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

        public UninstallOutputDialog(string outputName)
        {
            InitializeComponent();

            AreYouSureTextBlock.Text = string.Format(SnagitCommonDotNetRes.Resources.OptionsOutputsUninstallPrompt, outputName);
        }

        public UninstallOutputDialogResult Result { get; private set; }

        void OnRemoveAndRestartClicked(object sender, RoutedEventArgs e)
        {
            Result = UninstallOutputDialogResult.UninstallAndRestart;
            Close();
        }

        void OnRemoveClicked(object sender, RoutedEventArgs e)
        {
            Result = UninstallOutputDialogResult.Uninstall;
            Close();
        }

        void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            Result = UninstallOutputDialogResult.Cancel;
            Close();
        }
    }
}
