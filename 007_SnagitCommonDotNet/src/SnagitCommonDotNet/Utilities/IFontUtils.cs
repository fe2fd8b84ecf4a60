/*
 * Gives an injectable, per-instance view of the installed fonts. FontUtilsWrapper merges the
 * static system list from FontUtils with one name per subfolder of the custom fonts directory,
 * then removes duplicates and sorts the result. It caches that list until UpdateFontFamilies reads
 * it again. A second wrapper puts System.Drawing's PrivateFontCollection behind an interface and
 * disposes the collection along with itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>The installed font families (system fonts and Snagit-only fonts) behind an interface.</summary>
    public interface IFontUtils
    {
        ReadOnlyCollection<string> AvailableFontFamilies { get; }
        bool IsFontInstalled(string fontFamily);

        /// <summary>Reads the installed families again (after a font was installed).</summary>
        void UpdateFontFamilies();
    }

    public class FontUtilsWrapper : IFontUtils
    {
        private readonly ISnagitPaths _paths;
        private ReadOnlyCollection<string> _families;

        public FontUtilsWrapper(ISnagitPaths paths)
        {
            _paths = paths;
        }

        /// <summary>
        /// Read on first access. A null paths service or a missing custom folder yields only the
        /// system fonts.
        /// </summary>
        public ReadOnlyCollection<string> AvailableFontFamilies => _families ?? (_families = ReadFamilies());

        /// <summary>
        /// The match ignores case under the current culture; for example "arial" matches "Arial".
        /// </summary>
        public bool IsFontInstalled(string fontFamily) =>
            AvailableFontFamilies.Contains(fontFamily, StringComparer.CurrentCultureIgnoreCase);

        /// <summary>
        /// Replaces the cache at once. The system part still comes from FontUtils' cached list, so
        /// only changes in the custom folder show up.
        /// </summary>
        public void UpdateFontFamilies() => _families = ReadFamilies();

        private ReadOnlyCollection<string> ReadFamilies()
        {
            var families = new List<string>(FontUtils.AvailableFontFamilies);
            var customFonts = _paths?.CustomFontsDirectory;
            if (customFonts != null && Directory.Exists(customFonts))
            {
                // Each subfolder's name counts as a family, so CustomFonts\MyFont adds "MyFont".
                // Files lying directly in the folder add nothing.
                families.AddRange(Directory.GetDirectories(customFonts).Select(Path.GetFileName));
            }

            // Uses the same comparer as sorting and IsFontInstalled, so a custom folder named like
            // a system family appears once.
            return families.Distinct(StringComparer.CurrentCultureIgnoreCase)
                           .OrderBy(x => x, StringComparer.CurrentCultureIgnoreCase)
                           .ToList()
                           .AsReadOnly();
        }
    }
}

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>A private font collection (the families in font files), behind an interface.</summary>
    public interface IPrivateFontCollectionWrapper
    {
        void AddFontFile(string path);
        IEnumerable<System.Drawing.FontFamily> Families { get; }
    }

    public class PrivateFontCollectionWrapper : IPrivateFontCollectionWrapper, IDisposable
    {
        /// <summary>
        /// Owned by this wrapper and released only through Dispose.
        /// </summary>
        private readonly PrivateFontCollection _collection = new PrivateFontCollection();

        public void AddFontFile(string path) => _collection.AddFontFile(path);

        public IEnumerable<System.Drawing.FontFamily> Families => _collection.Families;

        public void Dispose() => _collection.Dispose();
    }
}
