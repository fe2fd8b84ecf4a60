/*
 * Code-behind for the program picker window; ProgramOutputManager sets its DataContext and shows
 * it.
 */
using System.Windows;

namespace SnagitCommonDotNet.ProgramOutput
{
    public partial class SelectProgramOutputWindow : Window
    {
        public SelectProgramOutputWindow()
        {
            InitializeComponent();
        }
    }
}
