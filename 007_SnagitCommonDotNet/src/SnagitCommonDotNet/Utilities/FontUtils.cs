/*
 * Keeps two process-wide font lists for the font combo box, each built on first access and cached
 * in a static field. One holds the distinct names of the installed system families, sorted. The
 * other is a recent-fonts list limited to MaxRecentFonts entries, loaded from and saved to a text
 * file in the user settings folder. Loading and saving do nothing when no paths service can be
 * resolved.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Media;
using SnagitCommonDotNet.Controls;
using TechSmith.DependencyInjection;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>The font lists of the font combo box: the installed families and the recently used ones (kept in a file).</summary>
    public static class FontUtils
    {
        private const int MaxRecentFonts = 8;
        private const string RecentFontsFileName = "RecentFonts.txt";
        private static ObservableMruList<string> _recentFontFamilies;
        private static ReadOnlyCollection<string> _availableFontFamilies;

        /// <summary>The font the app's own UI is drawn in.</summary>
        public static FontFamily MainAppFontFamily { get; } = new FontFamily("Segoe UI");

        /// <summary>
        /// Loaded on first read, and later reads share that one instance. Changes made through it
        /// are what SaveRecentFonts writes back.
        /// </summary>
        public static ObservableMruList<string> RecentFontFamilies =>
            _recentFontFamilies ?? (_recentFontFamilies = LoadRecentFonts());

        /// <summary>
        /// Built once per process and never rebuilt, so fonts installed later are missing here.
        /// FontUtilsWrapper.ReadFamilies starts from this same cached list.
        /// </summary>
        public static ReadOnlyCollection<string> AvailableFontFamilies =>
            _availableFontFamilies ?? (_availableFontFamilies = Fonts.SystemFontFamilies
                .Select(x => x.Source)
                .Distinct()
                .OrderBy(x => x, StringComparer.CurrentCultureIgnoreCase)
                .ToList()
                .AsReadOnly());

        public static void SaveRecentFonts()
        {
            var path = RecentFontsFilePath;
            if (path == null)
            {
                return;
            }
            try
            {
                // The settings folder may not exist yet. Write failures (IO or access) are
                // swallowed, so the recent list is simply not kept on disk.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllLines(path, RecentFontFamilies);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        private static ObservableMruList<string> LoadRecentFonts()
        {
            var list = new ObservableMruList<string>(MaxRecentFonts, StringComparer.OrdinalIgnoreCase);
            var path = RecentFontsFilePath;
            if (path != null && File.Exists(path))
            {
                // Blank lines are skipped, and the rest are added last line first, so the file's
                // first line is the last one added.
                foreach (var font in File.ReadAllLines(path).Where(x => !string.IsNullOrWhiteSpace(x)).Reverse())
                {
                    list.Add(font.Trim());
                }
            }
            return list;
        }

        /// <summary>
        /// Resolved on every access. It is null when no dependency container is set, which makes
        /// loading return an empty list and saving return at once.
        /// </summary>
        private static string RecentFontsFilePath
        {
            get
            {
                var paths = Dependency.DependencyContainer?.Resolve<ISnagitPaths>();
                return paths == null ? null : Path.Combine(paths.UserSettingsDirectory, RecentFontsFileName);
            }
        }
    }
}
