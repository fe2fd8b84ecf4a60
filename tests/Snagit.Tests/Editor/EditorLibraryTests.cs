/*
 * Tests the library module against a per-test temporary folder and an in-memory SearchIndex: tag
 * prefix parsing, the store's tags query and its folder scope, and the view model's filtering,
 * ordering and deferred refresh. A second class checks the library conversion banner, using a
 * converter resolved from the shared editor test container with a faked host. Each test writes its
 * files through Capture, which also registers their keywords in the index. Dispose removes the
 * folder afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Library;
using Library.UI;
using WindowsSearch;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>The Library module: tags from the search index, categories and the files they show.</summary>
    public sealed class EditorLibraryTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder keeps tests apart; xUnit builds a new instance for each test, so
        /// each test gets a new folder that Dispose deletes recursively.
        /// </summary>
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "library-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly SearchIndex _index = new SearchIndex();

        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>
        /// The file's content is just its name. The keywords are indexed under the full path, which
        /// is what the store's queries and the view model look up.
        /// </summary>
        private string Capture(string name, params string[] keywords)
        {
            var path = Path.Combine(_dir, name);
            File.WriteAllText(path, name);
            _index.SetKeywords(path, keywords);
            return path;
        }

        /// <summary>
        /// These cases show that the prefix match ignores case ("Website:" gives "website:"), that
        /// the space after the colon is trimmed from the value, and that null gives an empty prefix
        /// and an empty value.
        /// </summary>
        [Theory]
        [InlineData("Work", "", "Work")]
        [InlineData("application:Chrome", "application:", "Chrome")]
        [InlineData("Website: example.com", "website:", "example.com")]
        [InlineData(null, "", "")]
        public void TagsAreSplitIntoPrefixAndValue(string keyword, string prefix, string value)
        {
            Assert.Equal(prefix, TagPrefix.FromString(keyword, out var parsed).Text);
            Assert.Equal(value, parsed);
        }

        [Fact]
        public void TheTagQueryListsEveryKeywordOfTheLibraryOnce()
        {
            Capture("a.png", "Work", "application:Chrome");
            Capture("b.png", "work", "Home");
            // This file is indexed outside the library folder so that the query's scope can be
            // shown to exclude its "Other" tag.
            _index.SetKeywords(Path.Combine(Path.GetTempPath(), "elsewhere.png"), new[] { "Other" });
            var store = new LibraryStore(_dir, _index);

            using (var reader = store.Database.Query(store.CreateTagsQuery().BuildSqlString()).ExecuteReader())
            {
                var keywords = new System.Collections.Generic.List<string>();
                while (reader.Read())
                {
                    keywords.Add(reader.GetString(reader.GetOrdinal("SYSTEM.KEYWORDS")));
                }

                // The "work" of b.png does not appear. The query lists each keyword once, keeps
                // the spelling seen first and keeps first-seen order.
                Assert.Equal(new[] { "Work", "application:Chrome", "Home" }, keywords);
            }

            // Once the index stops running, the store reports NotWorking.
            _index.IsRunning = false;
            Assert.Equal(LibraryStoreStatus.NotWorking, store.Status);
        }

        [Fact]
        public void ALibraryFolderWithAnApostropheListsOnlyItsOwnTags()
        {
            // The library folder name contains an apostrophe, and a sibling folder has its own
            // tags. This checks that the quoted scope neither breaks nor widens the query.
            var library = Directory.CreateDirectory(Path.Combine(_dir, "O'Brien")).FullName;
            Directory.CreateDirectory(Path.Combine(_dir, "Other"));
            Capture(Path.Combine("O'Brien", "a.png"), "Work");
            Capture(Path.Combine("Other", "b.png"), "Home");
            var store = new LibraryStore(library, _index);
            var manager = new LibraryManager(store);
            manager.InitializeAsync().Wait();

            // "Home", from the sibling folder, must not leak into the categories.
            Assert.Equal(new[] { "All", "Work" }, manager.ViewModel.Categories.Select(c => c.Name));

            using (var reader = store.Database.Query(store.CreateTagsQuery().BuildSqlString()).ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal("Work", reader.GetString(reader.GetOrdinal("SYSTEM.KEYWORDS")));
                Assert.False(reader.Read());
            }
        }

        [Fact]
        public void CategoriesFilterTheFilesAndRefreshesWaitWhileDeferred()
        {
            Capture("a.png", "Work", "application:Chrome");
            Capture("b.mp4", "Home");
            // notes.txt is indexed with a tag but is not a library file, so it never appears in
            // Items.
            Capture("notes.txt", "Work");
            var manager = new LibraryManager(new LibraryStore(_dir, _index));
            manager.InitializeAsync().Wait();

            Assert.Equal(new[] { "a.png", "b.mp4" }, manager.ViewModel.Items.Select(i => i.FileName));
            // Categories are ordered by value whatever their prefix, so the application tag
            // "Chrome" sits between "All" and "Home".
            Assert.Equal(new[] { "All", "Chrome", "Home", "Work" }, manager.ViewModel.Categories.Select(c => c.Name));
            Assert.IsType<ApplicationItemViewModel>(manager.ViewModel.Categories[1]);

            manager.BeginDeferUpdate();
            // While deferred, Items still shows both files. A lower-case "work" later matches the
            // "Work" files, so the category's match ignores case.
            manager.ViewModel.RefreshCategory(new TagItemViewModel { Name = "work" });
            Assert.Equal(2, manager.ViewModel.Items.Count);
            manager.EndDeferUpdateAsync().Wait();
            Assert.Equal(new[] { "a.png" }, manager.ViewModel.Items.Select(i => i.FileName));

            manager.ViewModel.RefreshCategory(new ApplicationItemViewModel { Name = "Chrome" });
            Assert.Equal(new[] { "a.png" }, manager.ViewModel.Items.Select(i => i.FileName));

            // Categories[2] is "Home". Its tag list is unchanged, so Categories is not rebuilt and
            // the same node instance stays in the tree.
            var home = manager.ViewModel.Categories[2];
            manager.ViewModel.RefreshCategory(home);
            Assert.Same(home, manager.ViewModel.Categories[2]);
            Assert.Equal(new[] { "b.mp4" }, manager.ViewModel.Items.Select(i => i.FileName));
            Assert.True(LibraryUtils.IsLibraryFile("x.SNAGX") && !LibraryUtils.IsLibraryFile("x.txt"));
        }
    }
}

namespace Snagit.Tests
{
    using EditorDotNet.TopPanel.LibraryConversion;

    /// <summary>The top panel's library conversion banner, through the converter the editor's registration builds.</summary>
    [Collection(EditorContainerCollection.Name)]
    public class LibraryConversionBannerTests
    {
        /// <summary>
        /// The host fake answers IsConversionDisabled with the flag and every other call through
        /// HostFake.EnumsByName. The banner is taken from the converter the container resolves.
        /// </summary>
        private static LibraryConversionBannerViewModel Banner(bool conversionDisabled) =>
            EditorTestHost.Start((m, a) => m.Name == nameof(ILibraryConverterInterop.IsConversionDisabled) ? conversionDisabled : HostFake.EnumsByName(m, a))
                .Resolve<ILibraryConverter>().BannerViewModel;

        [Fact]
        public void TheBannerOffersConversionUnlessTheHostDisablesIt()
        {
            Assert.Equal(LibraryConversionState.ConversionDisabled, Banner(conversionDisabled: true).State);

            var banner = Banner(conversionDisabled: false);
            Assert.Equal(LibraryConversionState.ReadyToConvert, banner.State);
            // Choosing "never" moves the banner from ReadyToConvert to Hidden.
            banner.NeverCommand.Execute(null);
            Assert.Equal(LibraryConversionState.Hidden, banner.State);
        }
    }
}
