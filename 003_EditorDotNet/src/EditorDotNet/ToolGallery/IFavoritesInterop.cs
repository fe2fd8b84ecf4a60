/*
 * Loads favorites defaults for Vfi and restores them after Vfi.
 */
using CodeGeneration;

namespace EditorDotNet.ToolGallery
{
  [GenerateInteropInterface()]
  public interface IFavoritesInterop
  {
    void LoadDefaultsForVfi();
    void RestoreAfterVfi();
  }
}
