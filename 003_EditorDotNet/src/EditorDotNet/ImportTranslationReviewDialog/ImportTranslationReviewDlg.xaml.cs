/*
 * WPF window code-behind whose only work is loading its XAML markup on construction.
 */
using System.Windows;
using SnagitCommonDotNet.Controls;

namespace EditorDotNet.ImportTranslationReviewDialog
{
    public partial class ImportTranslationReviewDlg : Window
    {
        public ImportTranslationReviewDlg()
        {
            InitializeComponent();
        }
    }
}
