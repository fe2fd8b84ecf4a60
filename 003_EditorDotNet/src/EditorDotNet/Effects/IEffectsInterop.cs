/*
 * Loads the given list of quick effects into the gallery.
 */
using System.Collections.Generic;
using CodeGeneration;

namespace EditorDotNet.Effects
{
  [GenerateInteropInterface]
  public interface IEffectsInterop
  {
    void LoadQuickEffectsGallery(List<InteropQuickEffect> quickEffectsGallery);
  }
}
