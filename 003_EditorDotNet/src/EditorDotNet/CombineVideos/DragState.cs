/*
 * Drag states: none, preparing, or tied to the tray or the library.
 */
namespace EditorDotNet.CombineVideos
{
  public enum DragState
  {
    None,
    Preparing,
    Tray,
    Library
  }
}
