/*
 * Units for document size: pixels, inches, centimeters or percent.
 */
using CodeGeneration;

namespace EditorDotNet.DocumentSize
{
  [GenerateInteropDataObject(StringType.InteropString)]
  public enum SizeUnits
  {
    Pixels,
    Inches,
    Centimeters,
    Percent
  }
}
