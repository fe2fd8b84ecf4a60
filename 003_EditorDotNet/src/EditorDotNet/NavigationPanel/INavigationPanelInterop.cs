/*
 * Adds to the panel interop calls that bracket deferred updates and that select the all, tag or
 * app category or refresh the current one.
 */
using CodeGeneration;
using Panels;

namespace EditorDotNet.NavigationPanel
{
  [GenerateInterop(GenerateWrappers.Interface, StringType.SystemString)]
  public interface INavigationPanelInterop : IPanelInterop
  {
    void BeginDeferUpdate();
    void EndDeferUpdate();
    void SelectAllCategory();
    void SelectTagCategory(string tag);
    void SelectAppCategory(string app);
    void RefreshCurrentCategory();
  }
}
