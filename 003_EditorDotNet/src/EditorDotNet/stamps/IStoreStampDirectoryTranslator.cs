/*
 * Tells whether a directory is in the stock stamp directory or the store stamp directory.
 */
namespace EditorDotNet.Stamps
{
  public interface IStoreStampDirectoryTranslator
  {
    bool IsInStockStampDirectory(string directory);
    bool IsInStoreStampDirectory(string directory);
  }
}
