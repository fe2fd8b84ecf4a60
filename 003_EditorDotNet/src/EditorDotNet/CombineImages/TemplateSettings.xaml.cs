using SnagitCommonDotNet.Controls;
using System.Windows;
using System.Windows.Controls;
using TechSmith.DependencyInjection;

namespace EditorDotNet.CombineImages
{
    /// <summary>
    /// Interaction logic for TemplateSettings.xaml
    /// </summary>
    public partial class TemplateSettings : CommonWindow
    {
        public TemplateSettings()
        {
            InitializeComponent();
        }

        // Save: the command stores the choice; the dialog then closes with a result (CombineImagesDialogVm reads it).
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
