/*
 * Unit for GIF scale values: pixels or percent.
 */
using CodeGeneration;

namespace EditorDotNet.CreateGifDialog
{
  [GenerateInteropDataObject(StringType.InteropString)]
  public enum GifScaleUnitType
  {
    Pixels,
    Percent
  }
}
