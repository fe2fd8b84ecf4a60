/*
 * Code-behind for the popup's XAML content; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace EditorDotNet.CombineImages.Controls
{
    /// <summary>
    /// Interaction logic for MoreSectionPopupControl.xaml
    /// </summary>
    public partial class MoreSectionPopupControl
    {
        public MoreSectionPopupControl()
        {
            InitializeComponent();
        }
    }
}
