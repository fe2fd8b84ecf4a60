/*
 * Code-behind for the modal language dialog: it loads its XAML, and the OK handler sets
 * DialogResult to true, which closes the modal window and reports acceptance.
 */
using System.Windows;
using SnagitCommonDotNet.Controls;

namespace EditorDotNet.TranslationTargetLanguageDialog
{
    public partial class TranslationTargetLanguageDialog : CommonWindow
    {
        public TranslationTargetLanguageDialog()
        {
            InitializeComponent();
        }

        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
