/*
 * Font file queries that return string sequences: a cross-platform font list, installed font
 * paths, the families in a file and the files for a family, plus installing a font file.
 */
using System.Collections.Generic;

namespace EditorDotNet.Utils
{
    public interface IFontFileHelpers
    {
        IEnumerable<string> CrossPlatformFontList();
        IEnumerable<string> GetInstalledFontPaths();
        IEnumerable<string> GetFamiliesForFontFile(string pathToFontFile);
        IEnumerable<string> GetFontFilesForFamily(string fontFamily);
        void InstallSnagitOnlyFont(string pathToFontFile);
    }
}
