/*
 * Code-behind for the dialog that edits program outputs; the caller sets its DataContext.
 */
using System.Windows;

namespace SnagitCommonDotNet.ProgramOutput
{
    public partial class ManageProgramsWindow : Window
    {
        public ManageProgramsWindow()
        {
            InitializeComponent();
        }
    }
}
