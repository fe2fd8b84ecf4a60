using System;
using System.IO;
using System.Linq;

namespace Library
{
    public static class LibraryUtils
    {
        /// <summary>The kinds of file the library keeps (captures it saved itself).</summary>
        public static readonly string[] LibraryExtensions = { ".snagx", ".snag", ".snagproj", ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".tif", ".tiff", ".mp4" };

        /// <summary>True for files of a kind the library keeps (its moves carry them along).</summary>
        public static bool IsLibraryFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            var extension = Path.GetExtension(filePath);
            return LibraryExtensions.Any(e => e.Equals(extension, StringComparison.OrdinalIgnoreCase));
        }
    }
}
