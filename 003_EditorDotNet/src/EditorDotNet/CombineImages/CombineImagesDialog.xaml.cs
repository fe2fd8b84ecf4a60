using SnagitCommonDotNet.Controls;

namespace EditorDotNet.CombineImages
{
    /// <summary>
    /// The combine-images dialog: the template gallery, then the reorder page (classic or template); its data context
    /// is a CombineImagesDialogVm.
    /// </summary>
    public partial class CombineImagesDialog : CommonWindow
    {
        public CombineImagesDialog()
        {
            InitializeComponent();
        }
    }
}
