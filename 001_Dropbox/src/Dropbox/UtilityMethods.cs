using System.IO;
using System.Linq;

namespace Dropbox
{
    public static class UtilityMethods
    {
        private static readonly char[] InvalidCharacters = { '\\', '/', ':', '?', '*', '<', '>', '"', '|' };

        /// <summary>The name a file is uploaded under: its name without folder or extension, less the characters Dropbox names may not hold.</summary>
        public static string GetUploadFileName(string filePath)
        {
            var name = Path.GetFileNameWithoutExtension(filePath ?? "");
            return new string(name.Where(c => !InvalidCharacters.Contains(c)).ToArray()).Trim();
        }
    }
}
