/*
 * Tab item whose constructor loads its content from the paired XAML markup.
 */
using System.Windows.Controls;

namespace EditorDotNet.Options
{
    public partial class ExperimentsOptionsTabItem : TabItem
    {
        public ExperimentsOptionsTabItem()
        {
            InitializeComponent();
        }
    }
}
