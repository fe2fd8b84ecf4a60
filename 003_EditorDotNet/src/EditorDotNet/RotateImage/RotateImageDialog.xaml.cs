using SnagitCommonDotNet.Controls;

namespace EditorDotNet.RotateImage
{
    /// <summary>
    /// Interaction logic for RotateImageDialog.xaml
    /// </summary>
    public partial class RotateImageDialog : CommonWindow
    {
        public RotateImageDialog()
        {
            InitializeComponent();
        }
    }
}
