/*
 * Drives the output installer end to end. Each test uses a temporary environment and a fresh
 * dependency container, with a fake error dialog and a fake output controller registered before
 * anything is resolved. MakePackage zips the sample plug-in DLL, optionally rewriting its metadata
 * attribute with Mono.Cecil. Install waits on InstallationComplete, so the tests can then check
 * install folders, pending marker files, the controller's installed ids and the error keys shown.
 * Loaded output modules are polled from the thread-safe feature provider.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Mono.Cecil;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using TechSmith.DependencyInjection;
using TechSmith.ExtensibilityFramework.Plugins;
using TechSmith.ExtensibilityFramework.Plugins.Output;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>Output plug-ins: install a .tscplugin, pending operations, loading into the app, uninstall.</summary>
    [Collection("Container")]
    public sealed class OutputInstallerTests : IDisposable
    {
        /// <summary>
        /// This is the id the sample plug-in installs under: the install folder, the controller's
        /// record and the loaded output's PluginId all use it.
        /// </summary>
        private const string PluginId = "{5A3C1E0B-7A51-4C6B-9C1D-0E4B7C2F9A11}";
        /// <summary>
        /// This is the id of the output module inside the sample plug-in, which the loaded output
        /// reports as its Id.
        /// </summary>
        private const string OutputId = "{0B8E4D2A-3F6C-4E1B-8A7D-5C9F1E2B3D44}";

        private readonly TempEnvironment _env = new TempEnvironment();
        private readonly FakeErrorDialog _errors = new FakeErrorDialog();
        private readonly FakeOutputController _controller = new FakeOutputController();
        private readonly IDependencyContainer _container;

        public OutputInstallerTests()
        {
            // Each test gets its own container, and the fakes are registered before any Resolve
            // call in the test.
            _container = DependencyInjectionTests.StartContainer();
            _container.RegisterInstance<IEnvironment>(_env);
            _container.RegisterInstance<IErrorDialog>(_errors);
            _container.RegisterInstance<IOutputController>(_controller);
        }

        public void Dispose() => _env.Dispose();

        private ISnagitPaths Paths => _container.Resolve<ISnagitPaths>();
        private IOutputInstaller Installer => _container.Resolve<IOutputInstaller>();
        /// <summary>
        /// Installed plug-ins live in a folder named after the plug-in id, under the output install
        /// directory.
        /// </summary>
        private string InstallDir => Path.Combine(Paths.OutputInstallDirectory, PluginId);

        /// <summary>Packages the sample plug-in, optionally claiming another architecture version.</summary>
        private string MakePackage(string architectureVersion = null, string extension = ".tscplugin")
        {
            var dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SamplePlugin", "SamplePlugin.dll");
            // A GUID-named folder per call keeps package contents apart when one test builds
            // several packages.
            var content = Path.Combine(_env.Root, "package-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(content);
            var copy = Path.Combine(content, "SamplePlugin.dll");
            if (architectureVersion == null)
            {
                File.Copy(dll, copy);
            }
            else
            {
                // Mono.Cecil rewrites the DLL without loading it. The first constructor argument
                // of SampleFolderPlugin's metadata attribute becomes the given architecture
                // version, and the result is written to the copy.
                using (var assembly = AssemblyDefinition.ReadAssembly(dll))
                {
                    var type = assembly.MainModule.GetType("SamplePlugin.SampleFolderPlugin");
                    // Single throws unless exactly one attribute of that name exists, so a changed
                    // sample fails here instead of yielding an unmodified package.
                    var attribute = type.CustomAttributes.Single(x => x.AttributeType.Name == nameof(TechSmith.ExtensibilityFramework.FeatureMetadataAttribute));
                    attribute.ConstructorArguments[0] = new CustomAttributeArgument(assembly.MainModule.TypeSystem.String, architectureVersion);
                    assembly.Write(copy);
                }
            }
            // Six hex characters of a GUID keep package names apart; the extension parameter lets
            // a test offer a .zip instead.
            var package = Path.Combine(_env.Root, "Sample" + Guid.NewGuid().ToString("N").Substring(0, 6) + extension);
            // The archive holds SamplePlugin.dll at its root.
            ZipFile.CreateFromDirectory(content, package);
            return package;
        }

        /// <summary>Installs and waits for the installer's queue to finish.</summary>
        private void Install(string package, bool showUI)
        {
            using (var done = new ManualResetEventSlim())
            {
                // The handler is attached before InstallOutput, so a completion raised right away
                // is not missed.
                EventHandler onDone = (s, e) => done.Set();
                Installer.InstallationComplete += onDone;
                Installer.InstallOutput(package, showUI);
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "installation did not complete");
                // Detaching keeps a later Install from setting this event after it has been
                // disposed.
                Installer.InstallationComplete -= onDone;
            }
        }

        private TechSmithOutput WaitForOutput()
        {
            var provider = _container.Resolve<IThreadSafeFeatureProvider>();
            // This polls up to 300 times at 50 ms, about 15 seconds, until the provider holds an
            // output module.
            for (var i = 0; i < 300 && !provider.GetModules<TechSmithOutput>().Any(); i++)
            {
                Thread.Sleep(50);
            }
            // The result is null if nothing appeared in time; SingleOrDefault throws if more than
            // one output is loaded.
            return provider.GetModules<TechSmithOutput>().SingleOrDefault();
        }

        [Fact]
        public void DropboxPackageOfItsBuildInstallsWithWhatItNeeds()
        {
            Install(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dropbox.tscplugin"), showUI: false);

            Assert.Equal(new[] { OutputIds.DropboxId }, _controller.Installed);
            var installed = Path.Combine(Paths.OutputInstallDirectory, OutputIds.DropboxId);
            // The installed folder is named after the output id and must contain the three DLLs
            // and the icon from the package.
            Assert.All(new[] { "Dropbox.dll", "Dropbox.Api.dll", "FileSystemUI.dll", "Icon.ico" }, f => Assert.True(File.Exists(Path.Combine(installed, f)), f));
        }

        [Fact]
        public void InstallsPackageLoadsItsOutputAndTheOutputShares()
        {
            var added = new ManualResetEventSlim();
            // Subscribing before installing ensures the event raised when the new plug-in loads is
            // caught.
            _container.Resolve<IThreadSafeFeatureProvider>().ModulesAdded += (s, e) => added.Set();

            Install(MakePackage(), showUI: false);

            Assert.True(File.Exists(Path.Combine(InstallDir, "SamplePlugin.dll")));
            Assert.Equal(new[] { PluginId }, _controller.Installed);
            Assert.True(added.Wait(TimeSpan.FromSeconds(15)), "ModulesAdded was not raised");
            var output = WaitForOutput();
            Assert.NotNull(output);
            Assert.Equal(OutputId, output.Id);
            Assert.Equal(PluginId, output.PluginId);
            Assert.Equal("Sample Folder", output.Name);
            Assert.True(output.SupportsImages && output.SupportsVideos && !output.SupportsAnimatedGifs);

            // The host shares by id: the Outputter finds the loaded module by output id or plug-in id.
            var outputter = new Outputter(null, null, null, null, null, null, _container.Resolve<IThreadSafeFeatureProvider>());
            // The Outputter gets only the feature provider; every other constructor argument is
            // null.
            Assert.Same(output, outputter.FindOutput(OutputId));
            // A lower-cased plug-in id still finds the output, so the lookup ignores case; an
            // unknown id yields null.
            Assert.Same(output, outputter.FindOutput(PluginId.ToLowerInvariant()));
            Assert.Null(outputter.FindOutput("{not-installed}"));

            // The output module shares a file through the plug-in context the app gave it.
            var capture = Path.Combine(_env.Root, "capture.png");
            File.WriteAllText(capture, "png");
            var listener = new ProgressListener();
            // One three-byte PNG capture goes in, and Single asserts that exactly one result comes
            // back for it.
            var result = output.TryOutput(new[] { new FileMetadata(capture, 3, FileFormat.Png) }.ToList(), listener, CancellationToken.None).Single();
            Assert.Equal(OutputResult.Success, result.Result);
            // The copy lands under the roaming app-data directory in Preferences\Output\<plug-in
            // id>\<output id>.
            var expected = Path.Combine(Paths.AppDataRoamingSnagitDirectory, "Preferences", "Output", PluginId, OutputId, "capture.png");
            Assert.Equal(expected, result.OutputLocation);
            Assert.True(File.Exists(expected));
            // The listener keeps only the last progress value, which must reach 100.
            Assert.Equal(100, listener.Progress);
        }

        [Fact]
        public void ReinstallWaitsForTheNextRunThenPendingOperationsApplyIt()
        {
            Install(MakePackage(), showUI: false);
            Assert.True(File.Exists(Path.Combine(InstallDir, "SamplePlugin.dll")));

            // Installing over an installed plug-in: staged in PendingInstall, the old copy marked for deletion.
            Install(MakePackage(), showUI: false);
            // Both states are marked by files: pending.install inside PendingInstall\<plug-in id>,
            // and pending.delete inside the installed folder.
            var pending = Path.Combine(Paths.OutputInstallDirectory, "PendingInstall", PluginId);
            Assert.True(File.Exists(Path.Combine(pending, "pending.install")));
            Assert.True(File.Exists(Path.Combine(InstallDir, "pending.delete")));

            // Applying pending operations leaves the staged DLL in the install folder and removes
            // the PendingInstall folder and both markers, as the assertions check.
            Installer.DoPendingOutputOperations();

            Assert.False(Directory.Exists(Path.Combine(Paths.OutputInstallDirectory, "PendingInstall")));
            Assert.True(File.Exists(Path.Combine(InstallDir, "SamplePlugin.dll")));
            Assert.False(File.Exists(Path.Combine(InstallDir, "pending.delete")));
            Assert.False(File.Exists(Path.Combine(InstallDir, "pending.install")));
        }

        [Fact]
        public void NextStartLoadsTheInstalledOutput()
        {
            Install(MakePackage(), showUI: false);
            Assert.NotNull(WaitForOutput());

            // A new start: a fresh container over the same folders loads the installed plug-in by its id.
            var next = DependencyInjectionTests.StartContainer();
            // Only the environment is registered, so the new container shares the folders but not
            // the fakes.
            next.RegisterInstance<IEnvironment>(_env);
            var provider = next.Resolve<IThreadSafeFeatureProvider>();
            var added = new ManualResetEventSlim();
            provider.ModulesAdded += (s, e) => added.Set();
            // The plug-in is loaded by id from its installed folder; Single fails unless the fresh
            // provider ends up with exactly one output.
            next.Resolve<IOutputInstallerInterop>().LoadInstalledOutput(PluginId);
            Assert.True(added.Wait(TimeSpan.FromSeconds(15)), "ModulesAdded was not raised");
            Assert.Equal(OutputId, provider.GetModules<TechSmithOutput>().Single().Id);
        }

        [Fact]
        public void RejectsIncompatibleUnsignedAndOldStylePackages()
        {
            // Each rejected package shows one error key, in order: architecture 3.0.0 gives
            // NewPlugin and 1.0.0 gives OldPlugin.
            Install(MakePackage("3.0.0"), showUI: true);
            Install(MakePackage("1.0.0"), showUI: true);
            // With the signature reported invalid and the prompt answered No, the unsigned package
            // is refused after a PluginNotSigned key naming its file.
            _controller.SignatureValid = false;
            _errors.Answer = MessageBoxResult.No;
            var unsigned = MakePackage();
            Install(unsigned, showUI: true);
            Install(MakePackage(), showUI: false); // nobody to ask: an unsigned package is not installed
            // This call does not wait for InstallationComplete; the .zip package produces the
            // final OldPlugin key in the list.
            Installer.InstallOutput(MakePackage(extension: ".zip"), true);

            Assert.Equal(new[] { "NewPlugin", "OldPlugin", "PluginNotSigned:" + Path.GetFileName(unsigned), "OldPlugin" }, _errors.Shown);
            // None of the five packages left an install folder or an installed id.
            Assert.False(Directory.Exists(InstallDir));
            Assert.Empty(_controller.Installed);
        }

        [Fact]
        public void PendingDeleteAtStartAndUninstallAllRemoveTheFolders()
        {
            // UninstallOutput(id, false) marks the folder "pending.delete" (its body names the WPF uninstall dialog,
            // so Mono cannot compile it); the next start deletes marked folders.
            Install(MakePackage(), showUI: false);
            // An empty file is enough to mark the installed folder for deletion.
            File.WriteAllText(Path.Combine(InstallDir, "pending.delete"), "");
            Installer.DoPendingOutputOperations();
            Assert.False(Directory.Exists(InstallDir));

            Install(MakePackage(), showUI: false);
            // Uninstalling everything removes both the versioned install directory and its root.
            Installer.UninstallOutputs();
            Assert.False(Directory.Exists(Paths.OutputInstallDirectory));
            Assert.False(Directory.Exists(Paths.OutputInstallRootDirectory));
        }

        [Fact]
        public void InstallsTheBundledDefaultOutputsOnce()
        {
            // The flag is stored through the registry config, so it is cleared first and again in
            // finally to leave no state for other tests.
            RegistryConfig.SetValue(BoolItem.DefaultOutputsInstalled, false);
            try
            {
                Directory.CreateDirectory(Paths.DefaultOutputsDirectory);
                // The bundled-outputs folder gets one package to install.
                File.Copy(MakePackage(), Path.Combine(Paths.DefaultOutputsDirectory, "Sample.tscplugin"));

                Installer.InstallDefaultOutputs();
                Assert.True(File.Exists(Path.Combine(InstallDir, "SamplePlugin.dll")));
                Assert.True(RegistryConfig.GetValue(BoolItem.DefaultOutputsInstalled));

                Directory.Delete(InstallDir, true);
                // With the flag now true, a second call installs nothing, even though the plug-in
                // folder was deleted.
                Installer.InstallDefaultOutputs();
                Assert.False(Directory.Exists(InstallDir));
            }
            finally
            {
                RegistryConfig.SetValue(BoolItem.DefaultOutputsInstalled, false);
            }
        }

        private sealed class ProgressListener : IOutputListener
        {
            /// <summary>
            /// Holds the last progress reported; the file index is ignored.
            /// </summary>
            public int Progress;
            public void ReportOutputProgress(int progress, int fileIdx) => Progress = progress;
        }
    }
}
