/*
 * Outcome of combining videos: completed, cancelled or error.
 */
namespace EditorDotNet.CombineVideos
{
  public enum CombineVideosStatus
  {
    Completed,
    Cancelled,
    Error
  }
}
