/*
 * GIF optimization presets, with Custom for user-chosen settings.
 */
using CodeGeneration;

namespace EditorDotNet.CreateGifDialog
{
  [GenerateInteropDataObject(StringType.InteropString)]
  public enum GifOptimizeType
  {
    ScreenVideo,
    HighMotionVideo,
    ReducedFileSize,
    Custom,
  }
}
