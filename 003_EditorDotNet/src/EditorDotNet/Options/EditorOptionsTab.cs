/*
 * Tabs of the editor options, from General through Experiments.
 */
using CodeGeneration;

namespace EditorDotNet.Options
{
  [GenerateInteropDataObject(StringType.InteropString)]
  public enum EditorOptionsTab
  {
    General,
    Editor,
    Outputs,
    Library,
    Advanced,
    Experiments
  }
}
