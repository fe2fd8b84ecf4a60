/*
 * Covers the ways outside content enters the editor. XliffParser turns XLIFF text into translation
 * units, DeepLinkData parses asset-import links that IDeepLinkInterop dispatches, and
 * AssetStoreDownloader fetches assets from a local HttpListener that plays the store.
 * StampTranslationConverter reads the user's language out of stamp package JSON, and
 * StoreStampDirectoryTranslator sorts stamp folders into store and stock. The container tests
 * share EditorTestHost and its recorded log, so the collection attribute keeps them from running
 * in parallel.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using EditorDotNet;
using EditorDotNet.Stamps;
using EditorDotNet.Translation;
using EditorDotNet.Utils.DeepLink;
using Newtonsoft.Json;
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.Progress;
using SnagitCommonDotNet.Registry;
using Xunit;

namespace Snagit.Tests
{
    [Collection(EditorContainerCollection.Name)]
    public class EditorImportTests
    {
        /// <summary>
        /// One file with three units: g1 has inline g markup in its target, g2 has a state outside
        /// the known set, and g3 has no target at all.
        /// </summary>
        private const string Xliff =
            "<xliff xmlns=\"urn:oasis:names:tc:xliff:document:1.2\" version=\"1.2\">" +
            "<file source-language=\"en\" target-language=\"de\" datatype=\"plaintext\" original=\"c:\\a.snagx\"><body>" +
            "<trans-unit id=\"g1\"><source>Hello</source><target state=\"translated\">Hallo <g id=\"b\">Welt</g></target></trans-unit>" +
            "<trans-unit id=\"g2\"><source>Bye</source><target state=\"checked-twice\">Tschüss</target></trans-unit>" +
            "<trans-unit id=\"g3\"><source>Untranslated</source></trans-unit>" +
            "</body></file></xliff>";

        [Fact]
        public void XliffImportReadsCalloutTranslations()
        {
            var xliff = XliffParser.DeserializeXliff(Xliff);
            var file = xliff.TranslationData.Single();
            var units = file.CalloutTranslationData;

            Assert.Equal("1.2", xliff.Version);
            Assert.Equal(("en", "de", "c:\\a.snagx"), (file.SourceLanguage, file.TargetLanguage, file.OriginalFilePath));
            Assert.Equal(new[] { "g1", "g2", "g3" }, units.Select(u => u.Guid));
            // Target is the text with the inline elements stripped, while TargetWithInlineElements
            // keeps the raw markup.
            Assert.Equal("Hallo Welt", units[0].Target);
            Assert.Equal("Hallo <g id=\"b\">Welt</g>", units[0].TargetWithInlineElements);
            Assert.Equal(TargetState.translated, units[0].TargetState);
            Assert.Equal(TargetState.unspecified, units[1].TargetState); // unknown state
            // A unit without a target element gives null, not an empty string.
            Assert.Null(units[2].Target);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("<xliff version=\"1.2\"><file /></xliff>")]                                           // no namespace
        [InlineData("<xliff xmlns=\"urn:oasis:names:tc:xliff:document:1.2\"><file /></xliff>")]          // no version
        [InlineData("<xliff xmlns=\"urn:oasis:names:tc:xliff:document:1.2\" version=\"1.2\"><file>")]    // not well formed
        public void BadXliffIsRefused(string xml)
        {
            // Null input, a missing XLIFF 1.2 namespace, a missing version attribute and malformed
            // XML all give null rather than an exception.
            Assert.Null(XliffParser.DeserializeXliff(xml));
        }

        // Download paths are written without the leading '/' (Mono on Linux takes "/x" for an absolute file URI);
        // their format is read from the path's query.
        [Fact]
        public void DeepLinksAreParsedAndMalformedOnesRefused()
        {
            // downloadPath is URL-encoded, so its own query with id and format survives inside the
            // outer query string.
            var link = new DeepLinkData("techsmithsnagit://v1/assetimport?assetVersion=1.2&downloadPath=api%2Fassets%3Fid%3D42%26format%3DZIP&token=t0k");
            var query = link.GetDownloadQueryData();

            Assert.True(link.IsValid());
            Assert.Equal((1, "assetimport"), (link.SchemaVersion, link.Instruction));
            Assert.True(query.IsValid);
            // The format value ZIP comes back lowercased as FileType, and the decoded download
            // path keeps its inner query.
            Assert.Equal((new Version(1, 2), "api/assets?id=42&format=ZIP", "zip", "t0k"), (query.AssetVersion, query.DownloadPath.ToString(), query.FileType, query.Token));
            // format may come before id in the inner query and FileType is still found.
            Assert.Equal("png", new DeepLinkData("techsmithsnagit://v1/assetimport?assetVersion=1.0&downloadPath=api%2Fassets%3Fformat%3Dpng%26id%3D42&token=t").GetDownloadQueryData().FileType);

            // A link needs the app's scheme and a schema segment of v plus a number; free text,
            // another scheme and a non-numeric version are all refused.
            Assert.False(new DeepLinkData("not a link").IsValid());
            Assert.False(new DeepLinkData("https://v1/assetimport").IsValid());
            Assert.False(new DeepLinkData("techsmithsnagit://version/assetimport").IsValid());
            // Link-level validity is not enough: a non-numeric assetVersion, or a downloadPath
            // without a format query, makes the download data invalid.
            Assert.False(new DeepLinkData("techsmithsnagit://v1/assetimport?assetVersion=x&downloadPath=a%3Fid%3D1%26format%3Dzip&token=t").GetDownloadQueryData().IsValid);
            Assert.False(new DeepLinkData("techsmithsnagit://v1/assetimport?assetVersion=1.0&downloadPath=a&token=t").GetDownloadQueryData().IsValid);
        }

        [Fact]
        public void DeepLinkHandlerLogsMalformedLinksAndUnknownInstructions()
        {
            // EditorTestHost.Log records logger calls across the container, and the assertion
            // below filters them by method name.
            var container = EditorTestHost.Start();
            var handler = container.Resolve<IDeepLinkInterop>();

            // Three failure levels in turn: no parsable schema, an instruction other than
            // assetimport, and an assetimport link without its download data. The LogError
            // messages must be exactly these three, in this order.
            handler.ProcessUrl("techsmithsnagit:nothing");
            handler.ProcessUrl("techsmithsnagit://v1/install?x=1");
            handler.ProcessUrl("techsmithsnagit://v1/assetimport?assetVersion=1");

            Assert.Equal(new[] { "Invalid Data or unsupported Schema Version", "Unsupported Instruction in Uri", "Invalid download data" },
                EditorTestHost.Log.Calls.Where(c => c.Method == "LogError").Select(c => (string)c.Args[0]));
        }

        [Fact]
        public async Task AssetStoreDownloaderFetchesTheAssetFromTheStore()
        {
            // A free loopback port gives the listener a fixed prefix, which both the store URL
            // fake and the registry fake return.
            var port = LoopbackServer.FreePort();
            var store = $"http://127.0.0.1:{port}/";
            var asset = Encoding.UTF8.GetBytes("zip bytes");
            // The container's host fake answers GetValue for AssetStoreUrl with the local store,
            // and the registry fake registered next returns it for any single StringItem lookup.
            var container = EditorTestHost.Start((m, a) => m.Name == "GetValue" && a[0] is StringItem item && item == StringItem.AssetStoreUrl ? store : null);
            container.RegisterInstance(HostFake.Of<IRegistryConfig>(out _, (m, a) => a.Length == 1 && a[0] is StringItem ? store : null));

            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(store);
                listener.Start();
                var server = Task.Run(async () =>
                {
                    // Exactly three requests are served: the metadata request and the file fetch
                    // for the good token, then the metadata request with the bad token.
                    for (var i = 0; i < 3; i++)
                    {
                        var context = await listener.GetContextAsync();
                        var path = context.Request.Url.PathAndQuery;
                        // The metadata endpoint answers with the JSON download URL only when both
                        // the path and the Bearer token match. The file path returns the asset
                        // bytes, and anything else gets 401 with an empty body.
                        var body = path == "/api/assets?id=42&format=zip" && context.Request.Headers["Authorization"] == "Bearer t0k"
                            ? Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { DownloadUrl = store + "files/42.zip" }))
                            : path == "/files/42.zip" ? asset : null;
                        context.Response.StatusCode = body == null ? 401 : 200;
                        context.Response.OutputStream.Write(body ?? new byte[0], 0, body?.Length ?? 0);
                        context.Response.Close();
                    }
                });

                // GetTransparentProxy exposes the shared recording logger through the
                // ICommonMessageLogger interface.
                var downloader = new AssetStoreDownloader(HostFake.Of<IProgressBar>(out var progress), EditorTestHost.Log.GetTransparentProxy() as ICommonMessageLogger);
                var query = new DeepLinkData("techsmithsnagit://v1/assetimport?assetVersion=1.0&downloadPath=api%2Fassets%3Fid%3D42%26format%3Dzip&token=t0k").GetDownloadQueryData();
                var destination = downloader.GetUniqueDownloadDestination(query);
                try
                {
                    // The destination's extension follows the query's FileType.
                    Assert.EndsWith(".zip", destination);
                    // Success means the bytes on disk equal what the file endpoint sent and the
                    // progress bar was shown.
                    Assert.True(await downloader.TryDownloadAssetAsync(query, destination));
                    Assert.Equal(asset, File.ReadAllBytes(destination));
                    Assert.Contains(progress.Calls, c => c.Method == "Show");

                    var refused = new DeepLinkData("techsmithsnagit://v1/assetimport?assetVersion=1.0&downloadPath=api%2Fassets%3Fid%3D42%26format%3Dzip&token=bad").GetDownloadQueryData();
                    // With a bad token the metadata request gets 401, the download reports false
                    // and an error is logged.
                    Assert.False(await downloader.TryDownloadAssetAsync(refused, destination + ".2"));
                    Assert.Contains(EditorTestHost.Log.Calls, c => c.Method == "LogError");
                }
                finally
                {
                    // The file written by the successful download is removed even when an
                    // assertion fails.
                    File.Delete(destination);
                }
            }
        }

        [Fact]
        public void StampPackagesAreReadInTheUsersLanguage()
        {
            // Category and Keywords are objects keyed by language code, while Directory and
            // Filename are plain strings.
            const string packageInfo = "{\"Directory\":\"Arrows\",\"Category\":{\"en\":\"Arrows\",\"de\":\"Pfeile\"}," +
                                       "\"Stamps\":[{\"Filename\":\"a.png\",\"Keywords\":{\"en\":\"arrow\",\"de\":\"Pfeil\"}}]}";

            // The converter picks the entry for its language; the JSON has no fr entry, so the
            // French Category comes back null.
            var german = JsonConvert.DeserializeObject<StampPackageInfo>(packageInfo, new StampTranslationConverter("de"));
            var french = JsonConvert.DeserializeObject<StampPackageInfo>(packageInfo, new StampTranslationConverter("fr"));

            Assert.Equal(("Pfeile", "Pfeil"), (german.Category.Translation, german.Stamps[0].Keywords.Translation));
            Assert.Null(french.Category);
            // A translation given as an array instead of an object, or an entry that is not a
            // string, makes deserialization throw a JsonException instead of being skipped.
            Assert.ThrowsAny<JsonException>(() => JsonConvert.DeserializeObject<StampPackageInfo>("{\"Category\":[\"en\"]}", new StampTranslationConverter("en")));
            Assert.ThrowsAny<JsonException>(() => JsonConvert.DeserializeObject<StampPackageInfo>("{\"Category\":{\"en\":1}}", new StampTranslationConverter("en")));
        }

        [Fact]
        public void StoreAndStockStampFoldersAreTold()
        {
            // The store folder comes back with a trailing backslash and the stock folder without
            // one; subfolders of both must still match.
            var translator = new StoreStampDirectoryTranslator(HostFake.Of<IToolGalleryController>(out _, (m, a) =>
                m.Name == "GetStoreStampDir" ? "C:\\Stamps\\Store\\" : m.Name == "GetStockStampDir" ? "C:\\Stamps\\Stock" : null));

            Assert.True(translator.IsInStoreStampDirectory("C:\\Stamps\\Store\\Arrows"));
            Assert.False(translator.IsInStoreStampDirectory("C:\\Stamps\\Stock\\Arrows"));
            Assert.True(translator.IsInStockStampDirectory("C:\\Stamps\\Stock\\Arrows"));
            // A null path is refused rather than thrown on.
            Assert.False(translator.IsInStockStampDirectory(null));
        }
    }
}
