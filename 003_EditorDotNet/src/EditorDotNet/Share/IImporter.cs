/*
 * Imports from OneDrive asynchronously, with a check for whether that can happen now.
 */
using System.Threading.Tasks;

namespace EditorDotNet.Share
{
  public interface IImporter
  {
    Task ImportFromOneDriveAsync();

    bool CanImportFromOneDrive();
  }
}
