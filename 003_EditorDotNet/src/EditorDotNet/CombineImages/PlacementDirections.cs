/*
 * Nine placement positions forming a three-by-three grid, listed row by row from the top left.
 */
using CodeGeneration;

namespace EditorDotNet.CombineImages
{
  [GenerateInteropDataObject(StringType.InteropString)]
  public enum PlacementDirections
  {
    TopLeft,
    Top,
    TopRight,
    Left,
    Center,
    Right,
    BottomLeft,
    Bottom,
    BottomRight
  }
}
