using System.IO;

namespace SnagitCommonDotNet.Utilities
{
    public static class PathExtensions
    {
        /// <summary>The path with its last part (file or folder name) replaced: "C:\a\b".ReplaceLeaf("c") is "C:\a\c".</summary>
        public static string ReplaceLeaf(this string path, string newLeaf)
        {
            var parent = Path.GetDirectoryName(path.TrimBackslash());
            return string.IsNullOrEmpty(parent) ? newLeaf : Path.Combine(parent, newLeaf);
        }
    }
}
