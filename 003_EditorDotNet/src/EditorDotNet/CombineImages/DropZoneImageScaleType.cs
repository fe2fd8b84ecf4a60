/*
 * How an image is scaled into a drop zone. JSON uses a tolerant string enum converter that is
 * given FillEntireDropZone as its argument.
 */
using CodeGeneration;
using SnagitCommonDotNet.Utilities;

namespace EditorDotNet.CombineImages
{
  [GenerateInteropDataObject(StringType.InteropString)]
  [Newtonsoft.Json.JsonConverter(
    typeof(TolerantStringEnumConverter),
    DropZoneImageScaleType.FillEntireDropZone)]
  public enum DropZoneImageScaleType
  {
    FitEntireImage,
    FillEntireDropZone
  }
}
