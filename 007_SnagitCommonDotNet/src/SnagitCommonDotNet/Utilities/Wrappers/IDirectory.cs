using System.Collections.Generic;
using System.IO;
using System.Linq;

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

        /// <summary>The files matching <paramref name="searchPattern"/>, in subfolders too when asked; none when the folder is missing.</summary>
        public static IEnumerable<string> GetFiles(this IDirectory directory, string path, string searchPattern, SearchOption option)
        {
            if (option == SearchOption.TopDirectoryOnly)
            {
                return directory.GetFiles(path, searchPattern);
            }

            if (string.IsNullOrEmpty(path) || !directory.Exists(path))
            {
                return Enumerable.Empty<string>();
            }

            return directory.GetFiles(path, searchPattern)
                            .Concat(directory.GetDirectories(path).SelectMany(d => directory.GetFiles(d, searchPattern, option)));
        }

        /// <summary>The files of a folder (none when it does not exist).</summary>
        public static IEnumerable<FileInfo> GetFileInfo(this IDirectory directory, string path) =>
            directory.Exists(path) ? new DirectoryInfo(path).GetFiles() : Enumerable.Empty<FileInfo>();
    }
}
