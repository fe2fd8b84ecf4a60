/*
 * Tests the output updater against the loopback server. Each test serves a manifest XML listing
 * outputs by id, version, architecture version and package file, and points the fake controller at
 * its URL. Tests pass UpdateInfo objects whose update state and latest version the updater fills
 * in. The update test also serves a zipped sample plug-in and checks that it gets installed.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using TechSmith.DependencyInjection;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>Output updates: the manifest from the URL the host gives, version comparison, download and reinstall.</summary>
    [Collection("Container")]
    public sealed class OutputUpdaterTests : IDisposable
    {
        private const string PluginId = "{5A3C1E0B-7A51-4C6B-9C1D-0E4B7C2F9A11}";

        private readonly TempEnvironment _env = new TempEnvironment();
        private readonly LoopbackServer _server = new LoopbackServer();
        private readonly FakeErrorDialog _errors = new FakeErrorDialog();
        private readonly FakeOutputController _controller = new FakeOutputController();
        private readonly IDependencyContainer _container;

        public OutputUpdaterTests()
        {
            _container = DependencyInjectionTests.StartContainer();
            _container.RegisterInstance<IEnvironment>(_env);
            _container.RegisterInstance<IErrorDialog>(_errors);
            _container.RegisterInstance<IOutputController>(_controller);
            // The updater fetches its manifest from this URL, so each test controls the manifest
            // through the server's Files.
            _controller.ManifestUrl = _server.BaseUrl + "outputs/manifest.xml";
        }

        public void Dispose()
        {
            _server.Dispose();
            _env.Dispose();
        }

        /// <summary>
        /// Holds one installed output's id and version, while the updater writes
        /// LatestAvailableVersion and CurrentUpdateState.
        /// </summary>
        private sealed class UpdateInfo : IOutputUpdateInfo
        {
            public UpdateInfo(string id, string version)
            {
                PluginId = id;
                CurrentVersion = Version.Parse(version);
            }

            public string PluginId { get; }
            public Version CurrentVersion { get; }
            public Version LatestAvailableVersion { get; set; }
            public UpdateState CurrentUpdateState { get; set; }
        }

        private static string Entry(string id, string version, string architecture, string file) =>
            $"<output id=\"{id}\"><version>{version}</version><architectureVersion>{architecture}</architectureVersion><file>{file}</file></output>";

        /// <summary>
        /// Replaces any earlier manifest at that path with the given entries, wrapped in an outputs
        /// element.
        /// </summary>
        private void ServeManifest(params string[] entries) =>
            _server.Files["outputs/manifest.xml"] = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<outputs>" + string.Concat(entries) + "</outputs>");

        [Fact]
        public async Task ComparesManifestVersionsWithTheInstalledOnes()
        {
            // There are four cases against an installed 1.0.0. {A} has a newer version, and {B}
            // has the same version with its architecture written as 2.0. {C} has a newer version
            // that needs architecture 3.0.0, and {D} has an unparseable version.
            ServeManifest(
                Entry("{A}", "1.2.0", "2.0.0", "a.tscplugin"),
                Entry("{B}", "1.0.0", "2.0", "b.tscplugin"),
                Entry("{C}", "9.0.0", "3.0.0", "c.tscplugin"),
                Entry("{D}", "not a version", "2.0.0", "d.tscplugin"));
            var a = new UpdateInfo("{A}", "1.0.0");
            var b = new UpdateInfo("{B}", "1.0.0");
            var c = new UpdateInfo("{C}", "1.0.0");
            var d = new UpdateInfo("{D}", "1.0.0");

            await _container.Resolve<IOutputUpdater>().CheckForOutputUpdatesAsync(new[] { a, b, c, d });

            Assert.Equal(UpdateState.Available, a.CurrentUpdateState);
            Assert.Equal(new Version(1, 2, 0), a.LatestAvailableVersion);
            // Architecture "2.0" is accepted here, and 1.0.0 equals the installed version.
            Assert.Equal(UpdateState.UpToDate, b.CurrentUpdateState);
            Assert.Equal(UpdateState.None, c.CurrentUpdateState); // needs a newer Snagit
            Assert.Equal(UpdateState.None, d.CurrentUpdateState); // bad entry skipped
            Assert.Contains("outputs/manifest.xml", _server.Requests);
        }

        [Fact]
        public async Task BadOrMissingManifestChangesNothing()
        {
            var a = new UpdateInfo("{A}", "1.0.0");
            var updater = _container.Resolve<IOutputUpdater>();

            // No manifest is served yet, so this request gets a 404.
            await updater.CheckForOutputUpdatesAsync(new[] { a }); // 404
            // The cut-off XML cannot be parsed.
            _server.Files["outputs/manifest.xml"] = Encoding.UTF8.GetBytes("<outputs><output id=");
            await updater.CheckForOutputUpdatesAsync(new[] { a });

            // Neither failure touched the state or the version.
            Assert.Equal(UpdateState.None, a.CurrentUpdateState);
            Assert.Null(a.LatestAvailableVersion);
        }

        [Fact]
        public async Task UpdateDownloadsThePackageAndReinstallsIt()
        {
            var package = Path.Combine(_env.Root, "sample.tscplugin");
            // The package is the SamplePlugin folder from the test output, zipped.
            System.IO.Compression.ZipFile.CreateFromDirectory(
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SamplePlugin"), package);
            _server.Files["outputs/sample.tscplugin"] = File.ReadAllBytes(package);
            // Here the file element holds the full download URL, and version 1.1.0 is newer than
            // the installed 1.0.0.
            ServeManifest(Entry(PluginId, "1.1.0", "2.0.0", _server.BaseUrl + "outputs/sample.tscplugin"));
            var output = new UpdateInfo(PluginId, "1.0.0");
            var updater = _container.Resolve<IOutputUpdater>();
            Assert.True(updater.CanUpdateOutputs());

            await updater.CheckForOutputUpdatesAsync(new[] { output });
            await updater.UpdateOutputAsync(output);

            // The state may change after UpdateOutputAsync returns, so it is polled every 50 ms
            // for up to about 15 seconds until it reads PendingRestart.
            for (var i = 0; i < 300 && output.CurrentUpdateState != UpdateState.PendingRestart; i++)
            {
                Thread.Sleep(50);
            }
            Assert.Equal(UpdateState.PendingRestart, output.CurrentUpdateState);
            // The downloaded package is installed into the folder named after the plug-in id.
            var installed = Path.Combine(_container.Resolve<ISnagitPaths>().OutputInstallDirectory, PluginId, "SamplePlugin.dll");
            Assert.True(File.Exists(installed));
            Assert.Equal(new[] { PluginId }, _controller.Installed);
            Assert.Empty(_errors.Shown);

            // An output the manifest does not list cannot be updated.
            var unknown = new UpdateInfo("{unknown}", "1.0.0");
            // An id with no manifest entry shows a single PluginUpdateError key and leaves the
            // state Available.
            await updater.UpdateOutputAsync(unknown);
            Assert.Equal(new[] { "PluginUpdateError" }, _errors.Shown);
            Assert.Equal(UpdateState.Available, unknown.CurrentUpdateState);
        }
    }
}
