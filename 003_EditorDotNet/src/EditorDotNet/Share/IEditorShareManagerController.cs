/*
 * Share operations: finishing or cancelling a capture preset, opening the file type dialog and
 * share help, and listing document info for a plugin ID.
 */
using CodeGeneration;
using SnagitCommonDotNet.Outputs;
using System.Collections.Generic;

namespace EditorDotNet.Share
{
  [GenerateInterop(GenerateWrappers.Controller, StringType.SystemString)]
  public interface IEditorShareManagerController
  {
    void FinishCapturePreset();

    void CancelFinishCapturePreset();

    void ShowFileTypeDialog();

    void HelpShare();

    List<DocumentInfo> GetDocumentInfo(string pluginId);
  }
}
