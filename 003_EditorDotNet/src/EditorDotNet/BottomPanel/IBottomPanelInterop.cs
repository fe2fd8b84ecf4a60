using CodeGeneration;
using Panels;

namespace EditorDotNet.BottomPanel
{
  /// <summary>The bottom panel (footer and tray in one child window) as the host calls it; the footer's own calls are IFooterInterop.</summary>
  [GenerateInteropInterface]
  public interface IBottomPanelInterop : IPanelInterop
  {
  }
}
