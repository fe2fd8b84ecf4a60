/*
 * Sort keys: date modified, date created, file name or size.
 */
namespace EditorDotNet.CombineVideos
{
  public enum SortingField
  {
    DateModified,
    DateCreated,
    FileName,
    Size
  }
}
