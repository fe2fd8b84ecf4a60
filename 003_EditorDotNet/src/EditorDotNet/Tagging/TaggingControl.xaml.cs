using System.Windows.Controls;

namespace EditorDotNet.Tagging
{
    /// <summary>
    /// Interaction logic for TaggingControl.xaml
    /// </summary>
    public partial class TaggingControl : UserControl
    {
        public TaggingControl()
        {
            InitializeComponent();
        }
    }
}
