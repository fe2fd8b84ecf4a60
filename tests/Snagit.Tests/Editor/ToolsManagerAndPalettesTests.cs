/*
 * Tests the editor's tools file handling (legacy Tools.xml migration, Tools2.xml precedence,
 * unreadable data), smart-redact document properties, simplify colour palette import, favourites
 * with stamp paths relocated to a new install folder, and the select-all panel. Hosts and services
 * are faked with HostFake.Of, which answers each call by method name and records the calls so
 * tests can assert on them. Real file and directory services come from the shared EditorTestHost
 * container. Tests that touch disk create a GUID-named folder under the temp path and delete it at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EditorDotNet;
using EditorDotNet.ToolGallery;
using EditorDotNet.ToolProperties.SimplifyColorPalette;
using EditorDotNet.ToolsManager;
using EditorDotNet.TopPanel;
using Microsoft.Win32;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using ToolsManager;
using ToolsData = EditorDotNet.ToolsManager.ToolsData;
using ToolMode = ToolsManager.ToolMode;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>The tools file (Tools2.xml), favourites and simplify palettes.</summary>
    [Collection(EditorContainerCollection.Name)]
    public class ToolsManagerAndPalettesTests
    {
        /// <summary>
        /// The fakes share the files dictionary as their disk. Exists checks for a key, Serialize
        /// stores the object passed as a[2] under the path a[0], and Deserialize hands back that
        /// same stored instance. calls[0] records output-manager calls and calls[1] records
        /// serializer calls.
        /// </summary>
        private static ToolsDataSerializer Tools(string settings, Dictionary<string, ToolsData> files, HostFake[] calls)
        {
            var paths = HostFake.Of<ISnagitPaths>(out _, (m, a) => m.Name == "get_UserSettingsDirectory" ? settings : null);
            var fileAccessor = HostFake.Of<IFileAccessor>(out _, (m, a) => m.Name == "Exists" ? (object)files.ContainsKey((string)a[0]) : null);
            // The "output-" prefix makes converted plug-in ids visible in the results.
            var outputs = HostFake.Of<IOutputManager>(out calls[0], (m, a) => m.Name == "ConvertPluginIdToOutputId" ? "output-" + a[0] : null);
            var xml = HostFake.Of<IXmlSerializer<ToolsData>>(out calls[1], (m, a) =>
            {
                if (m.Name == "Serialize")
                {
                    files[(string)a[0]] = (ToolsData)a[2];
                }

                return m.Name == "Deserialize" ? files[(string)a[0]] : null;
            });
            return new ToolsDataSerializer(paths, fileAccessor, outputs, xml);
        }

        /// <summary>
        /// Every item uses the Arrow tool and the OutputId "plugin", so the test can see which ids
        /// were converted.
        /// </summary>
        private static List<ToolBarItemVm> Items(params ToolBarItemType[] types) =>
            types.Select(t => new ToolBarItemVm { ItemType = t, ToolMode = ToolMode.Arrow, OutputId = "plugin" }).ToList();

        [WpfFact]
        public void ToolsXmlIsMigratedIntoTheNewFormatAndTools2XmlWins()
        {
            var settings = Path.Combine("settings");
            // Only the legacy file exists at first, so LoadData has to migrate it.
            var files = new Dictionary<string, ToolsData>
            {
                [Path.Combine(settings, "Tools.xml")] = new ToolsData { ToolBarItems = Items(ToolBarItemType.Spacer, ToolBarItemType.Output, ToolBarItemType.Tool) }
            };
            var calls = new HostFake[2];
            var serializer = Tools(settings, files, calls);

            var legacy = serializer.LoadData();

            // Three items become four, because a Favorites tool is inserted after the spacer.
            Assert.Equal(new[] { ToolBarItemType.Spacer, ToolBarItemType.Tool, ToolBarItemType.Output, ToolBarItemType.Tool }, legacy.ToolBarItems.Select(i => i.ItemType));
            Assert.Equal(ToolMode.Favorites, legacy.ToolBarItems[1].ToolMode); // the Favorites tool is added after the spacer
            Assert.Equal("output-plugin", legacy.ToolBarItems[2].OutputId);    // plug-in ids become output ids

            // SaveData writes Tools2.xml into the dictionary. The next load returns that very
            // object, which shows that Tools2.xml is read in preference to Tools.xml.
            serializer.SaveData(legacy);
            files[Path.Combine(settings, "Tools2.xml")].CurrentToolMode = ToolMode.Text;
            var current = serializer.LoadData();

            Assert.Same(legacy, current);
            Assert.Equal(4, current.ToolBarItems.Count); // not migrated twice
            // The id conversion ran once, during the first migration only.
            Assert.Single(calls[0].Calls);
        }

        [WpfFact] // ToolsData holds PaintPropertiesVm (WPF colours): Mono cannot lay it out once PaintPropertiesVm failed to load
        public void UnreadableToolsFilesGiveNoData()
        {
            // With an empty dictionary no tools file exists, so LoadData returns null. An unknown
            // enum value or null XML also yields null instead of throwing.
            var settings = "s";
            var files = new Dictionary<string, ToolsData>();
            var serializer = Tools(settings, files, new HostFake[2]);
            Assert.Null(serializer.LoadData());
            Assert.Null(serializer.LoadDataFromXml("<ToolsData><CurrentToolMode>Nope</CurrentToolMode></ToolsData>"));
            Assert.Null(serializer.LoadDataFromXml(null));
        }

        [Fact]
        public void SmartRedactCategoriesComeFromTheHostAndTogglesGoBack()
        {
            // The host fake records each controller call with its arguments.
            var props = new EditorDotNet.ToolProperties.Document.DocumentPropertiesVm(
                HostFake.Of<EditorDotNet.ToolProperties.Document.IDocumentPropertiesController>(out var host));
            // The null entry is dropped, as the two descriptions asserted later show.
            props.SetSmartRedactEnabled(new List<EditorDotNet.ToolProperties.SmartRedact.SmartRedactCategoryItem>
            {
                new EditorDotNet.ToolProperties.SmartRedact.SmartRedactCategoryItem { Category = EditorDotNet.ToolProperties.SmartRedact.SmartRedactCategory.PostalAddress, Enabled = true, NbMatches = 2 },
                new EditorDotNet.ToolProperties.SmartRedact.SmartRedactCategoryItem { Category = EditorDotNet.ToolProperties.SmartRedact.SmartRedactCategory.Email, NbMatches = 3 },
                null
            });

            // Toggling Email sends OnSmartRedactTogglesUpdated. Its second argument is true and
            // its third holds both categories.
            props.ToggleCategory(props.Categories[1]);
            props.SetSmartRedactBlurType(EditorDotNet.BlurType.BlurTypeSmooth); // from the host: not sent back
            // A blur type chosen in the UI is reported through OnSmartRedactTypeChanged.
            props.SelectedBlurType = props.BlurTypes[0];

            Assert.Equal(new[] { "Postal address", "Email" }, props.Categories.Select(c => c.Description));
            // The total is 2 + 3 = 5, counting matches whether or not a category is enabled.
            Assert.Equal(5, props.TotalMatches);
            var toggle = host.Calls.Single(c => c.Method == "OnSmartRedactTogglesUpdated");
            Assert.Equal(true, toggle.Args[1]);
            Assert.Equal(2, ((System.Collections.IList)toggle.Args[2]).Count);
            // Exactly these two host calls occur, in this order.
            Assert.Equal(new[] { "OnSmartRedactTogglesUpdated", "OnSmartRedactTypeChanged" }, host.Calls.Select(c => c.Method));
        }

        [WpfFact]
        public void PaletteImportRejectsABadFileAndKeepsAGoodOne()
        {
            var root = Path.Combine(Path.GetTempPath(), "SnagitTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            var container = EditorTestHost.Start();
            var paths = HostFake.Of<ISnagitPaths>(out _, (m, a) => m.Name == "get_UserSettingsDirectory" ? root : null);
            Directory.CreateDirectory(Path.Combine(root, "Palettes"));
            // An unreadable palette is present while the manager is built. It is deleted before
            // the imports, so the final file count reflects only the imports.
            File.WriteAllText(Path.Combine(root, "Palettes", "stored.snagpalette"), "not a palette");
            var manager = new SimplifyColorPaletteManager(paths, container.Resolve<IDirectory>(), container.Resolve<IFileAccessor>(),
                new JsonSerializerWrapper<SimplifyColorPaletteDataVm>());
            File.Delete(Path.Combine(root, "Palettes", "stored.snagpalette"));
            var bad = Path.Combine(root, "bad.snagpalette");
            File.WriteAllText(bad, "not a palette");
            var good = Path.Combine(root, "good.snagpalette");
            // A valid palette: a new Id, a name and one colour.
            File.WriteAllText(good, "{\"Id\":\"" + Guid.NewGuid() + "\",\"Name\":\"Sea\",\"PaletteColors\":[\"#FF0000FF\"]}");
            var before = manager.ColorPalettesVm.UserGeneratedColorPalettes.Count;

            // The bad file fails with an ArgumentException carrying an inner exception. The good
            // one adds one palette and one file under Palettes.
            Assert.NotNull(Assert.Throws<ArgumentException>(() => manager.ImportColorPalettes(new List<string> { bad })).InnerException);
            manager.ImportColorPalettes(new List<string> { good });

            Assert.Equal(before + 1, manager.ColorPalettesVm.UserGeneratedColorPalettes.Count);
            Assert.Single(Directory.GetFiles(Path.Combine(root, "Palettes"), "*.snagpalette"));
            Directory.Delete(root, true);
        }

        [WpfFact]
        public void FavouritesAreAddedRemovedAndStampFavouritesFollowTheInstallFolder()
        {
            var root = Path.Combine(Path.GetTempPath(), "SnagitTests", Guid.NewGuid().ToString("N"));
            var newInstall = Path.Combine(root, "New");
            Directory.CreateDirectory(Path.Combine(newInstall, "Stamps", "Business"));
            File.WriteAllText(Path.Combine(newInstall, "Stamps", "Business", "ok.png"), "png");
            var container = EditorTestHost.Start();
            // The registry fake reports that the key exists and gives the executable inside the
            // New folder, so stamp paths are resolved against the new install.
            var registry = HostFake.Of<IRegistryKeyWrapper>(out _, (m, a) =>
                m.Name == "KeyExists" ? (object)true : m.Name == "GetValue" ? Path.Combine(newInstall, "Snagit.exe") : null);
            // Every member ending in StampDir returns the same user folder.
            var gallery = HostFake.Of<IToolGalleryController>(out _, (m, a) => m.Name.EndsWith("StampDir") ? Path.Combine(root, "user") : null);
            var favorites = new FavoritesQuickStyleListVm();
            // Both favourites point at the Old install. Only ok.png exists under New, and gone.png
            // does not.
            favorites.Quickstyles.Add(new PaintPropertiesVm { ToolMode = ToolMode.Stamp, StampFile = Path.Combine(root, "Old", "Stamps", "Business", "ok.png") });
            favorites.Quickstyles.Add(new PaintPropertiesVm { ToolMode = ToolMode.Stamp, StampFile = Path.Combine(root, "Old", "Stamps", "Business", "gone.png") });

            var changed = FavoritesProvider.VerifyStampFavorites(favorites, gallery, container.Resolve<IFileAccessor>(), registry);

            // True signals a change. ok.png is repointed to the New folder and gone.png is
            // removed.
            Assert.True(changed);
            Assert.Equal(Path.Combine(newInstall, "Stamps", "Business", "ok.png"), favorites.Quickstyles.Single().StampFile);

            var provider = new FavoritesProvider(container.Resolve<IFileAccessor>(), gallery, HostFake.Of<ITrackerbirdController>(out var tracker),
                container.Resolve<IStampGallery>(), new JsonSerializerWrapper<FavoritesQuickStyleListVm>(),
                HostFake.Of<ISettingsSerializer<FavoritesQuickStyleListVm>>(out _), registry);
            var arrow = new PaintPropertiesVm { ToolMode = ToolMode.Arrow, StrokeWidth = 5 };
            provider.AddFavorite(arrow);
            // Removal is passed a separate instance built from arrow, yet the list ends up empty.
            provider.RemoveFavorite(new PaintPropertiesVm(arrow), new QuickstyleListVm());

            Assert.Empty(provider.GetFavorites().Quickstyles);
            // Across the add and the remove, the tracker records two calls.
            Assert.Equal(2, tracker.Calls.Count);
            Directory.Delete(root, true);
        }
    }
}

namespace Snagit.Tests
{
    /// <summary>Select all objects of the current tool.</summary>
    [Collection(EditorContainerCollection.Name)]
    public class SelectAllTests
    {
        [Fact]
        public void SelectAllNamesTheToolSelectsThroughTheHostAndCountsWhatItFound()
        {
            // The current tool is Favorites while the tool to act on is Arrow.
            var selectAll = new EditorDotNet.ToolProperties.SelectAllVm(HostFake.Of<EditorDotNet.IPaintControlPropertiesController>(out var host))
            {
                CurrentToolMode = ToolsManager.ToolMode.Favorites,
                SelectedToolMode = ToolsManager.ToolMode.Arrow
            };

            selectAll.SelectAllCommand.Execute(null);

            Assert.Contains(SnagitCommonDotNetRes.Resources.SelectAllArrow, selectAll.ButtonText); // a favourite names its own tool
            // The host is asked to select objects of the selected tool, Arrow, not of Favorites.
            Assert.Equal(ToolsManager.ToolMode.Arrow, host.Calls.Single(c => c.Method == "SelectAllObjects").Args[0]);
            // The count text stays empty until a count is set. 0 reads "nothing found", 1 uses the
            // single-result text, and larger counts include the number.
            Assert.Equal(string.Empty, selectAll.SelectionCountText);
            selectAll.SelectionCount = 0;
            Assert.Equal(SnagitCommonDotNetRes.Resources.SelectAllNothingFound, selectAll.SelectionCountText);
            selectAll.SelectionCount = 1;
            Assert.Equal(SnagitCommonDotNetRes.Resources.SelectAllResult, selectAll.SelectionCountText);
            selectAll.SelectionCount = 7;
            Assert.Contains("7", selectAll.SelectionCountText);
            selectAll.CurrentToolMode = ToolsManager.ToolMode.Crop;
            // For Crop the button text is the format string filled with an empty tool name.
            Assert.Equal(string.Format(SnagitCommonDotNetRes.Resources.SelectAllButtonText, string.Empty), selectAll.ButtonText);
        }
    }
}
