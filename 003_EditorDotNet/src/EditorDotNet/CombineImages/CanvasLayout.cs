/*
 * Canvas orientation for combined images: portrait or landscape.
 */
using CodeGeneration;
// ReSharper disable InconsistentNaming

namespace EditorDotNet.CombineImages
{
  [GenerateInteropDataObject(StringType.InteropString)]
  public enum CanvasLayout
  {
    Portrait,
    Landscape
  }
}
