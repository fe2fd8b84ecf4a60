/*
 * Code-behind for the section-picking control that AddSectionPopup hosts.
 */
using System.Windows.Controls;

namespace EditorDotNet.CombineImages;

#nullable enable
public partial class AddSectionPopupFloaty : UserControl
{
    public AddSectionPopupFloaty()
    {
        InitializeComponent();
    }
}
