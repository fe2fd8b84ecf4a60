/*
 * Whether the drop zone hint keeps showing or is never shown again.
 */
using SnagitCommonDotNet.Configuration;
using CodeGeneration;

namespace EditorDotNet.Options
{
  [GenerateInteropDataObject(StringType.InteropString)]
  public enum DropZoneHintShownState
  {
    KeepShowing,
    Nevermore
  }
}
