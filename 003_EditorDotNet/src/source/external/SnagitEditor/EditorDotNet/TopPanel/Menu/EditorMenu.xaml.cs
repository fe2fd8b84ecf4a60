using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.TopPanel.Menu
{
    public partial class EditorMenu
    {
        
        public EditorMenu()
        {
            InitializeComponent();
        }
    }
}
