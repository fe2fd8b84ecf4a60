using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Markup;

namespace EditorDotNet
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class EditorApp : Application
    {
        public EditorApp()
        {
            InitializeComponent();
        }
    }
}
