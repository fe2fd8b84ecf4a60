/*
 * Joins the footer's interop contract with read-only access to its FooterViewModel.
 */
using EditorDotNet;
using EditorDotNet.BottomPanel;

namespace EditorDotNet.BottomPanel.Footer
{
    internal interface IFooter : IFooterInterop
    {
        FooterViewModel Model { get; }
    }
}
