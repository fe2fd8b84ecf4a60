/*
 * Callback taking lists of file paths and names, plus an importer id.
 */
namespace SnagitCommonDotNet.Outputs
{
    public interface IImportController
    {
        void ImportComplete(StringListContainer filePaths, StringListContainer fileNames, string importerId);
    }
}
