using System.Windows;

namespace SnagitCommonDotNet.About
{
    /// <summary>
    /// Interaction logic for AboutDialog.xaml
    /// </summary>
    public partial class AboutDialog
    {
        public AboutDialog()
        {
            // Loads the XAML layout; the caller sets DataContext after construction.
            InitializeComponent();
        }
    }
}
