using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>Folder operations that report failure instead of throwing (SafeDirectory), so tests can replace them.</summary>
    public interface IDirectory
    {
        bool Move(string source, string destination);
        bool Copy(string source, string destination);
        bool CreateDirectoryIfItDoesntExists(string directoryPath);
        bool DeleteIfExists(string directoryPath);
        bool Exists(string directoryPath);
        bool CanWriteToDirectory(string directoryPath);
        IEnumerable<string> Enumerate(string path, string pattern);
        IEnumerable<string> GetDirectories(string path);
        IEnumerable<string> GetFiles(string path, string searchPattern);
    }

    public static class DirectoryExtensions
    {
        /// <summary>The spelling the editor uses.</summary>
        public static bool CreateDirectoryIfItDoesntExist(this IDirectory directory, string directoryPath) =>
            directory.CreateDirectoryIfItDoesntExists(directoryPath);
    }
}
