using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public static class DirectorySearchExtensions
    {
        /// <summary>The files matching the pattern, in the folder only or in its subfolders too; none when the folder is absent.</summary>
        public static IEnumerable<string> GetFiles(this IDirectory directory, string path, string searchPattern, SearchOption searchOption)
        {
            if (searchOption == SearchOption.TopDirectoryOnly)
            {
                return directory.GetFiles(path, searchPattern) ?? Enumerable.Empty<string>();
            }

            return directory.Exists(path) ? Directory.GetFiles(path, searchPattern, searchOption) : Enumerable.Empty<string>();
        }
    }
}
