using CodeGeneration;
using Panels;

namespace EditorDotNet.SidePanel
{
    /// <summary>The host's side of the side panel (tool properties / effects): told when the panel's size changes.</summary>
    [GenerateInteropController]
    public interface ISidePanelController : IPanelController
    {
    }
}
