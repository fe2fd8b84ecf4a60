/*
 * Shows a delete prompt for a number of files and reports the do-not-prompt-again choice.
 */
using CodeGeneration;

namespace EditorDotNet.DeleteFileDialog
{
  [GenerateInteropInterface]
  public interface IDeleteFileDialog
  {
    bool ShowDeleteDialog(int numFiles, bool recyclingBin, bool removeFromLibrary);
    bool DoNotPromptAgain();
  }
}
