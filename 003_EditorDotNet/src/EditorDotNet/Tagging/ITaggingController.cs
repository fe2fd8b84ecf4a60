/*
 * Tags the currently selected library items. It can add one tag, optionally limited by a list of
 * files to include, remove one tag, or write a full tag list, and it can also save items for
 * tagging.
 */
using CodeGeneration;
using System.Collections.Generic;

namespace EditorDotNet.Tagging
{
  [GenerateInterop(GenerateWrappers.Controller, StringType.SystemString)]
  public interface ITaggingController
  {
    void AddTagToCurrentlySelectedLibraryItems(string tag, List<string> filesToIncludeFilter);
    void AddTagToCurrentlySelectedLibraryItems(string tag);
    void RemoveTagFromCurrentlySelectedLibraryItems(string tag);
    void WriteTagsToCurrentlySelectedLibraryItems(List<string> tags);
    void SaveItemsForTagging();
  }
}
