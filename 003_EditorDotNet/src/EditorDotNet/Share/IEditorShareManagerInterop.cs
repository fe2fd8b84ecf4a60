/*
 * Shows the program output picker, handles the share-link hotkey and reports whether sharing is
 * ongoing.
 */
using CodeGeneration;
using SnagitCommonDotNet.ProgramOutput;

namespace EditorDotNet.Share
{
  [GenerateInterop(GenerateWrappers.Interface)]
  public interface IEditorShareManagerInterop
  {
    ProgramOutputSettings ShowSelectProgramOutputDialog();

    void OnShareLinkHotkey();

    bool IsSharingOngoing();
  }
}
