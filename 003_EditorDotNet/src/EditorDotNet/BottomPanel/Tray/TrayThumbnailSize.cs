/*
 * Thumbnail sizes are numbered in reverse, so Large is 0 and Small is 2.
 */
namespace EditorDotNet.BottomPanel.Tray
{
  public enum TrayThumbnailSize
  {
    Small = 2,
    Medium = 1,
    Large = 0
  }
}
