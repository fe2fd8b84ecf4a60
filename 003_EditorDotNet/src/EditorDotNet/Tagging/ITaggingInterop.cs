/*
 * Pushes tag lists in: the current item's tags and the full set of tags.
 */
using CodeGeneration;
using System.Collections.Generic;

namespace EditorDotNet.Tagging
{
  [GenerateInterop(GenerateWrappers.Interface, StringType.SystemString)]
  public interface ITaggingInterop
  {
    void UpdateTags(List<string> tags);
    void UpdateAllTags(List<string> tags);
  }
}
