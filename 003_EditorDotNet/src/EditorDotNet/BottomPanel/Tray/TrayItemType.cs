/*
 * Kinds of file a tray item can hold: image, video or animated GIF.
 */
using CodeGeneration;

namespace EditorDotNet.BottomPanel.Tray
{
  [GenerateInteropDataObject(StringType.InteropString)]
  public enum TrayItemType
  {
    Image,
    Video,
    AnimatedGif
  }
}
