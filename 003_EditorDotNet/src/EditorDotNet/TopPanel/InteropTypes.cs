/*
 * Plain data carrier pairing a recent document's title with its file path.
 */
using CodeGeneration;

namespace EditorDotNet.TopPanel
{
  [GenerateInteropDataObject(default(StringType))]
  public class InteropRecentFile
  {
    public InteropRecentFile() { }
    public string DocumentTitle { get; set; }
    public string FilePath { get; set; }
  }
}
