/*
 * Installs templates from the given file path and then shows the dialog.
 */
using CodeGeneration;

namespace EditorDotNet.CombineImages
{
  [GenerateInteropController]
  public interface ITemplateController
  {
    void InstallTemplatesAndShowDialog(string snagtzFilePath);
  }
}
