/*
 * Extends the panel interop contract with a single SetFocus call.
 */
using Panels;

namespace EditorDotNet.SidePanel
{
  [CodeGeneration.GenerateInteropInterface]
  public interface ISidePanelInterop : IPanelInterop
  {
    void SetFocus();
  }
}
