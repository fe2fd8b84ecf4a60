/*
 * Mobile server connection state: disconnected, connected or connect error.
 */
using CodeGeneration;

namespace EditorDotNet.Options
{
  [GenerateInteropDataObject(StringType.InteropString)]
  public enum MobileServerStatus
  {
    StatusDisconnected,
    StatusConnected,
    StatusConnectError
  }
}
