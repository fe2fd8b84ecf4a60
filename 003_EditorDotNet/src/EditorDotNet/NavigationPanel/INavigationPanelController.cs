using CodeGeneration;
using Panels;

namespace EditorDotNet.NavigationPanel
{
  /// <summary>The host's side of the library navigation panel (the panel container it sizes).</summary>
  [GenerateInteropController]
  public interface INavigationPanelController : IPanelController
  {
  }
}
