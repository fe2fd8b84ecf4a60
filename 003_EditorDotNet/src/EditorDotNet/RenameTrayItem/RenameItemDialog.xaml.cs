/*
 * Builds the rename window from XAML, then moves keyboard focus into the name text box.
 */
using System.Windows.Controls;
using SnagitCommonDotNet.Controls;

namespace EditorDotNet.RenameTrayItem
{
    public partial class RenameItemDialog : CommonWindow
    {
        public RenameItemDialog()
        {
            InitializeComponent();
            RenameTextBox.Focus();
        }
    }
}
