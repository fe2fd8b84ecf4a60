/*
 * Finds font files and maps them to font family names. Installed font paths come from the system
 * fonts folder, the per-user fonts folder under local application data, and a custom fonts
 * directory resolved from the dependency container. Each file's family names are read by loading
 * the file into a private font collection. Looking up the files for a family loads every installed
 * file in turn. Installing copies a file into a per-family subfolder of the custom directory and
 * then refreshes the font families.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace EditorDotNet.Utils
{
    public class FontFileHelpers : IFontFileHelpers
    {
        /// <summary>
        /// Fixed family names returned as they are by CrossPlatformFontList, without any check that
        /// they are installed.
        /// </summary>
        private readonly IEnumerable<string> _crossPlatformFonts = new List<string>
        {
            "Arial", "Arial Black", "Courier New", "Georgia",
            "Impact", "Times New Roman", "Verdana", "Trebuchet MS", "Roboto", "Roboto Condensed", "Barlow Condensed",
            "Caveat", "Open Sans", "Montserrat", "Noto Serif", "Noto Sans", "Cormorant Infant", "Zilla Slab"
        };

        private readonly IDirectory _directory;
        private readonly IFileAccessor _fileAccessor;
        private readonly IFontUtils _fontUtils;

        public FontFileHelpers(IDirectory directory, IFileAccessor fileAccessor, IFontUtils fontUtils)
        {
            _directory = directory;
            _fileAccessor = fileAccessor;
            _fontUtils = fontUtils;
        }

        public IEnumerable<string> CrossPlatformFontList()
        {
            return _crossPlatformFonts;
        }

        public virtual IEnumerable<string> GetInstalledFontPaths()
        {
            var fontDirectory =
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.Fonts);
            var userFontDirectory =
                Path.Combine(
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                    "Microsoft\\Windows\\Fonts");
            var snagitFontsDirectory =
                TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<ISnagitPaths>()
                    .CustomFontsDirectory;
            // The system and per-user folders are scanned only at top level, but the custom
            // directory is searched recursively because the install method puts each copy in a
            // per-family subfolder.
            var fontPaths = _directory.GetFiles(fontDirectory, "*", SearchOption.TopDirectoryOnly).ToList();
            fontPaths.AddRange(_directory.GetFiles(userFontDirectory, "*", SearchOption.TopDirectoryOnly));
            fontPaths.AddRange(_directory.GetFiles(snagitFontsDirectory, "*", SearchOption.AllDirectories));
            return fontPaths;
        }

        public virtual IEnumerable<string> GetFamiliesForFontFile(string pathToFontFile)
        {
            var families = new List<string>();
            // A missing file gives an empty list rather than an error.
            if (!_fileAccessor.Exists(pathToFontFile))
            {
                return families;
            }

            var privateFontCollection =
                TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<IPrivateFontCollectionWrapper>();
            privateFontCollection.AddFontFile(pathToFontFile);

            // A file that yields no family also gives an empty list.
            if (!privateFontCollection.Families.Any())
            {
                return families;
            }

            families = privateFontCollection.Families.Select(family => family.Name).ToList();

            return families;
        }

        public IEnumerable<string> GetFontFilesForFamily(string fontFamily)
        {
            var fontPaths = new List<string>();
            // Each installed file is loaded to read its families, so 300 installed files mean 300
            // loads per lookup.
            var installedFontFiles = GetInstalledFontPaths();
            foreach (var path in installedFontFiles)
            {
                var families = GetFamiliesForFontFile(path);
                // The family name must match exactly, using the default string comparison, which
                // is case-sensitive.
                if (families.Contains(fontFamily))
                {
                    fontPaths.Add(path);
                }
            }

            return fontPaths;
        }

        public void InstallSnagitOnlyFont(string pathToFontFile)
        {
            var snagitFontsDirectory =
                TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<ISnagitPaths>()
                    .CustomFontsDirectory;
            var families = GetFamiliesForFontFile(pathToFontFile);
            foreach (var family in families)
            {
                // Skips null names, names containing characters that are invalid in a file name
                // (the family becomes a folder name), and families that are already installed. For
                // example, family Foo from a file named foo.ttf is copied to the custom directory
                // as Foo\foo.ttf.
                if (family != null && family.IndexOfAny(Path.GetInvalidFileNameChars()) == -1 &&
                    !_fontUtils.IsFontInstalled(family))
                {
                    var destinationDirectory = Path.Combine(snagitFontsDirectory, family);
                    _directory.CreateDirectoryIfItDoesntExist(destinationDirectory);
                    var destinationFile = Path.Combine(destinationDirectory, Path.GetFileName(pathToFontFile));
                    _fileAccessor.Copy(pathToFontFile, destinationFile);
                }
            }

            // Runs even when no family was copied.
            _fontUtils.UpdateFontFamilies();
        }
    }
}
