using System.Windows.Controls;

namespace EditorDotNet.CombineImages.Controls
{
    /// <summary>
    /// UI control for displaying available template sections
    /// </summary>
    public partial class AddSectionPopupFloaty : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddSectionPopupFloaty"/> class.
        /// </summary>
        public AddSectionPopupFloaty()
        {
            // Loads the XAML layout. Its bindings resolve against the AddSectionPopupVm that
            // AddSectionPopup sets as DataContext.
            InitializeComponent();
        }
    }
}
