/*
 * Holds a fact attribute that skips tests under Mono, and tests for the stamp gallery,
 * package-info translation, stamp search, the settings serializer and theme font installation.
 * Most tests work on real files under a per-instance temp folder, which Dispose removes. The
 * gallery is built over stock, custom and store folders. A fake controller receives one call per
 * package loaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using EditorDotNet;
using EditorDotNet.Stamps;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>A fact that needs PresentationCore (PaintPropertiesVm holds WPF colours): skipped under Mono.</summary>
    public sealed class WpfFactAttribute : FactAttribute
    {
        public WpfFactAttribute()
        {
            // Under Mono the Mono.Runtime type exists. Setting Skip makes xUnit report the test as
            // skipped instead of running it.
            if (Type.GetType("Mono.Runtime") != null)
            {
                Skip = "needs PresentationCore (PaintPropertiesVm), absent under Mono";
            }
        }
    }

    /// <summary>Stamps, settings files, and the rules under tools/themes (PaintPropertiesVm itself needs WPF).</summary>
    [Collection(EditorContainerCollection.Name)]
    public class ToolsStampsThemesTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own root folder.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "SnagitTests", Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // DirectoryNotFoundException derives from IOException, so a root that was never
            // created, or a locked file, does not fail the test during cleanup.
            try { Directory.Delete(_root, true); } catch (IOException) { }
        }

        /// <summary>
        /// Joins the parts under _root, creates the folder if needed and returns its path.
        /// </summary>
        private string Dir(params string[] parts)
        {
            var path = Path.Combine(new[] { _root }.Concat(parts).ToArray());
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Writes packageinfo.json with the folder name as PackageId, the category in "en" and "de"
        /// ("x"), and each stamp with an English-only keyword. It also writes a placeholder file
        /// per stamp, so "ok.png" gets the keyword "ok sign".
        /// </summary>
        private static void Package(string folder, string category, params string[] stamps)
        {
            // Doubled braces are literal braces in the interpolated JSON.
            var items = string.Join(",", stamps.Select(s => $"{{\"Filename\":\"{s}\",\"Keywords\":{{\"en\":\"{Path.GetFileNameWithoutExtension(s)} sign\"}}}}"));
            File.WriteAllText(Path.Combine(folder, "packageinfo.json"),
                $"{{\"PackageId\":\"{Path.GetFileName(folder)}\",\"Category\":{{\"en\":\"{category}\",\"de\":\"x\"}},\"Stamps\":[{items}]}}");
            foreach (var stamp in stamps)
            {
                File.WriteAllText(Path.Combine(folder, stamp), "png");
            }
        }

        private StampGalleryManager Gallery(out HostFake host)
        {
            var container = EditorTestHost.Start();
            var stock = Dir("stock");
            var custom = Dir("custom");
            var store = Dir("store");
            // Maps the three stamp-folder queries to the temp folders. The culture is always "en".
            var gallery = HostFake.Of<IToolGalleryController>(out host, (m, a) =>
                m.Name == "GetStockStampDir" ? stock : m.Name == "GetCustomStampDir" ? custom : m.Name == "GetStoreStampDir" ? (object)store : null);
            var culture = HostFake.Of<ICultureRetriever>(out _, (m, a) => new CultureInfo("en"));
            return new StampGalleryManager(gallery, new StampSearcher(), culture, container.Resolve<IDirectory>(), container.Resolve<IFileAccessor>());
        }

        [WpfFact]
        public void StampCategoriesComeFromPackageInfoAndFolders()
        {
            // Two packages share the Arrows category, one in stock and one in store. The broken
            // package holds invalid JSON. The custom Mine folder has a png, a text file and a Sub
            // folder.
            Package(Dir("stock", "business"), "Business", "ok.png", "stop.png");
            Package(Dir("store", "arrows2"), "Arrows", "left.png");
            Package(Dir("stock", "arrows"), "Arrows", "up.png");
            Dir("stock", "broken");
            File.WriteAllText(Path.Combine(_root, "stock", "broken", "packageinfo.json"), "not json");
            Dir("custom", "Mine", "Sub");
            File.WriteAllText(Path.Combine(_root, "custom", "Mine", "a.png"), "png");
            File.WriteAllText(Path.Combine(_root, "custom", "Mine", "notes.txt"), "x");

            var manager = Gallery(out var host);

            // Categories come out sorted by name, and the broken package adds none.
            Assert.Equal(new[] { "Arrows", "Business" }, manager.StockStampList.Children.Select(c => c.Name));
            var arrows = manager.StockStampList.Children[0];
            // The Arrows category merges both packages, with the stock package first.
            Assert.EndsWith(Path.Combine("stock", "arrows"), arrows.StampPackages[0].Directory); // stock before store
            Assert.Equal(2, arrows.StampPackages.Count);
            Assert.Equal("Business", manager.GetDefaultCategory().Name);
            Assert.Equal("Mine", manager.CustomStampList.Children.Single().Name);
            Assert.Equal("Sub", manager.CustomStampList.Children.Single().Children.Single().Name);
            // Looking up the store package's folder returns the merged category, the same
            // instance.
            Assert.Same(arrows, manager.GetStampGallery(Path.Combine(_root, "store", "arrows2")));

            manager.LoadStampGallery(manager.CustomStampList.Children.Single());
            manager.LoadStampGallery(arrows);
            // The repeated load sends nothing new to the host.
            manager.LoadStampGallery(arrows); // once only

            var loads = host.Calls.Where(c => c.Method == "LoadStampCategory").ToList();
            // Three calls: one for the custom folder, then one per Arrows package (two) on its
            // first load only.
            Assert.Equal(3, loads.Count);
            // The custom load passes full paths of the png files only. notes.txt is left out.
            Assert.Equal(new[] { Path.Combine(_root, "custom", "Mine", "a.png") }, (List<string>)loads[0].Args[1]);
            // The stock package's stamps are sent before the store package's.
            Assert.Equal(new[] { "up.png" }, ((List<string>)loads[1].Args[1]).Select(Path.GetFileName));
            Assert.True(arrows.Loaded);
        }

        [Fact]
        public void PackageInfoFilesAreFoundInSubfoldersAndReadInTheUiLanguage()
        {
            Package(Dir("stock", "business"), "Business", "ok.png");
            // A package nested two levels deep must still be found.
            Package(Dir("stock", "deep", "arrows"), "Arrows", "up.png");
            var directory = EditorTestHost.Start().Resolve<IDirectory>();

            var files = directory.GetFiles(Path.Combine(_root, "stock"), "packageinfo.json", SearchOption.AllDirectories).ToList();
            var settings = new Newtonsoft.Json.JsonSerializerSettings();
            // The converter picks the "de" text. The category has one ("x"), but the keywords have
            // only English and so come out null.
            settings.Converters.Add(new StampTranslationConverter("de"));
            var packages = files.Select(f => Newtonsoft.Json.JsonConvert.DeserializeObject<StampPackageInfo>(File.ReadAllText(f), settings)).ToList();

            Assert.Equal(2, files.Count);
            Assert.All(packages, p => Assert.Equal("x", p.Category.Translation));
            Assert.All(packages, p => Assert.Null(p.Stamps[0].Keywords)); // no German keywords
            // A folder that does not exist gives an empty result through this wrapper rather than
            // an exception.
            Assert.Empty(directory.GetFiles(Path.Combine(_root, "missing"), "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void StampSearchMatchesEveryWordInKeywordsOrFileName()
        {
            // One stamp matches by filename, one has only "Red" in its keywords, and one has no
            // filename.
            var package = new StampPackageInfo
            {
                Directory = "pkg",
                Stamps = new List<StampPackageItem>
                {
                    new StampPackageItem { Filename = "red-arrow.png", Keywords = new StampTranslation { Translation = "pointer direction" } },
                    new StampPackageItem { Filename = "stop.png", Keywords = new StampTranslation { Translation = "Red sign" } },
                    new StampPackageItem { Filename = null },
                }
            };

            // Every word of the query must appear, ignoring case, in the keywords or the filename.
            // red-arrow.png matches, and stop.png lacks "arrow". The nameless stamp and the null
            // package add nothing. The result joins Directory and Filename.
            var found = new StampSearcher().SearchAsync("RED arrow", new List<StampPackageInfo> { package, null }).Result;

            Assert.Equal(new[] { Path.Combine("pkg", "red-arrow.png") }, found);
            // A query of only spaces finds nothing.
            Assert.Empty(new StampSearcher().SearchAsync("  ", new List<StampPackageInfo> { package }).Result);
        }

        public sealed class Settings
        {
            public int Version { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Every path points at the one test folder, so all settings files are read and written
        /// there.
        /// </summary>
        private sealed class Paths : ISnagitPaths
        {
            public Paths(string root) => UserSettingsDirectory = root;
            public string UserSettingsDirectory { get; }
            public string UserSettingsDirectoryMajorSpecific => UserSettingsDirectory;
            public string AppDataRoamingSnagitDirectory => UserSettingsDirectory;
            public string OutputInstallRootDirectory => UserSettingsDirectory;
            public string PreviousOutputInstallDirectory => UserSettingsDirectory;
            public string OutputInstallDirectory => UserSettingsDirectory;
            public string LegacyOutputInstallDirectory => UserSettingsDirectory;
            public string DefaultOutputsDirectory => UserSettingsDirectory;
            public string DefaultTemplatesDirectory => UserSettingsDirectory;
            public string UserTemplatesDirectory => UserSettingsDirectory;
            public string PresetsXmlFilePath => UserSettingsDirectory;
            public string CustomFontsDirectory => UserSettingsDirectory;
        }

        [Fact]
        public void SettingsMigrateFromTheOlderFileOnceAndItIsDeleted()
        {
            var dir = Dir("settings");
            var serializer = new SettingsSerializer<Settings>(new Paths(dir));
            // The older file holds Version 1, which the migration below raises.
            serializer.Serialize("Tools.xml", new Settings { Version = 1, Name = "old" });
            var migrations = 0;

            // Tools2.xml does not exist yet, so the data is read from Tools.xml, migrated to
            // Version 2 and saved to Tools2.xml.
            var first = serializer.MigrateAndDeserialize("Tools2.xml", s => { migrations++; s.Version = 2; }, new List<string> { "Tools.xml" });
            // This migration counts only if it sees an unmigrated object, so the count stays at 1
            // when the saved file is read.
            var second = serializer.MigrateAndDeserialize("Tools2.xml", s => { if (s.Version < 2) migrations++; }, new List<string> { "Tools.xml" });

            Assert.Equal(("old", 2), (first.Name, first.Version));
            Assert.Equal(("old", 2), (second.Name, second.Version));
            Assert.Equal(1, migrations);
            // The older file is removed once migrated, and the new file holds the migrated
            // version.
            Assert.False(File.Exists(Path.Combine(dir, "Tools.xml")));
            Assert.Contains("<Version>2</Version>", File.ReadAllText(Path.Combine(dir, "Tools2.xml")));
        }

        [Fact]
        public void UnreadableSettingsAreNullNotAnError()
        {
            var dir = Dir("bad");
            File.WriteAllText(Path.Combine(dir, "Favorites.json"), "{ not json");
            File.WriteAllText(Path.Combine(dir, "Tools2.xml"), "<nope>");
            var serializer = new SettingsSerializer<Settings>(new Paths(dir));

            // Malformed JSON and XML, including a non-integer Version, give null. Well-formed XML
            // gives its value.
            Assert.Null(serializer.MigrateAndDeserialize("Favorites.json"));
            Assert.Null(serializer.DeserializeWithoutMigrating("Tools2.xml"));
            Assert.Null(serializer.DeserializeFromXml("<Settings><Version>x</Version></Settings>"));
            Assert.Equal(3, serializer.DeserializeFromXml("<Settings><Version>3</Version></Settings>").Version);
            // The JSON wrapper on its own throws on the same file, so the null results come from
            // the settings serializer.
            Assert.Throws<Newtonsoft.Json.JsonReaderException>(() => new JsonSerializerWrapper<Settings>().Deserialize(Path.Combine(dir, "Favorites.json")));
        }
    }
}

namespace Snagit.Tests
{
    /// <summary>A theme's fonts are installed for Snagit only, one folder per family, unless the family is installed.</summary>
    [Collection(EditorContainerCollection.Name)]
    public class ThemeFontTests
    {
        /// <summary>
        /// Returns a fixed family list so each test chooses the families without parsing a font
        /// file.
        /// </summary>
        private sealed class Families : EditorDotNet.Utils.FontFileHelpers
        {
            private readonly string[] _families;

            public Families(IDirectory directory, IFileAccessor fileAccessor, IFontUtils fontUtils, params string[] families)
                : base(directory, fileAccessor, fontUtils) => _families = families;

            public override IEnumerable<string> GetFamiliesForFontFile(string pathToFontFile) => _families;
        }

        [Fact]
        public void ThemeFontsAreInstalledPerFamilyUnlessAlreadyInstalled()
        {
            var root = Path.Combine(Path.GetTempPath(), "SnagitTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            var font = Path.Combine(root, "fancy.ttf");
            File.WriteAllText(font, "font");
            var container = EditorTestHost.Start();
            // Fonts are installed under root/Fonts. The instance is registered so code resolving
            // ISnagitPaths from the container gets it.
            var paths = HostFake.Of<ISnagitPaths>(out _, (m, a) => m.Name == "get_CustomFontsDirectory" ? Path.Combine(root, "Fonts") : null);
            container.RegisterInstance(paths);
            // Only "Arial" is reported as already installed.
            var fontUtils = HostFake.Of<IFontUtils>(out var fonts, (m, a) => m.Name == "IsFontInstalled" ? (object)((string)a[0] == "Arial") : null);

            // Three families: a new one, an installed one, and one whose name contains a path
            // separator.
            new Families(container.Resolve<IDirectory>(), container.Resolve<IFileAccessor>(), fontUtils, "Fancy Sans", "Arial", "Bad/Name").InstallSnagitOnlyFont(font);

            Assert.True(File.Exists(Path.Combine(root, "Fonts", "Fancy Sans", "fancy.ttf")));
            // Only the new family gets a folder holding a copy of the file. The installed family
            // and the name with "/" are skipped.
            Assert.Equal(new[] { "Fancy Sans" }, Directory.GetDirectories(Path.Combine(root, "Fonts")).Select(Path.GetFileName)); // not Arial, not a bad name
            // The font families are refreshed last, after the copy.
            Assert.Equal("UpdateFontFamilies", fonts.Calls.Last().Method);
            // The cross-platform list needs none of the dependencies, so nulls are passed.
            Assert.Contains("Roboto", new Families(null, null, null).CrossPlatformFontList());
            Directory.Delete(root, true);
        }
    }
}
