/*
 * Builds ProgramOutputManager directly over a fake controller that reports which executables
 * exist. The test checks the default list and how it is filtered per document share type. It also
 * checks how ProgramOutputs.xml in the user settings folder carries the list to the next manager.
 */
using System;
using System.IO;
using System.Linq;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>"Program" outputs: the default list, ProgramOutputs.xml, filtering by document type, missing programs.</summary>
    [Collection("Container")]
    public sealed class ProgramOutputTests : IDisposable
    {
        private readonly TempEnvironment _env = new TempEnvironment();
        private readonly ISnagitPaths _paths;

        public ProgramOutputTests()
        {
            var container = DependencyInjectionTests.StartContainer();
            container.RegisterInstance<IEnvironment>(_env);
            _paths = container.Resolve<ISnagitPaths>();
            // The settings folder is created up front so the manager can write ProgramOutputs.xml
            // into it.
            Directory.CreateDirectory(_paths.UserSettingsDirectory);
        }

        public void Dispose() => _env.Dispose();

        // Built directly: the container's reflection over its members would load its WPF dialog signatures.
        private ProgramOutputManager NewManager(params string[] installedPrograms)
        {
            var host = new FakeProgramOutputController();
            // Existing lists the executables the fake host treats as present.
            host.Existing.UnionWith(installedPrograms);
            return new ProgramOutputManager(host, _paths, new ParentHandleProvider());
        }

        [Fact]
        public void KeepsInstalledProgramsSavesThemAndFiltersByDocumentType()
        {
            var manager = NewManager("mspaint.exe", "wmplayer.exe");

            // Only the two present executables are kept, in this order.
            Assert.Equal(new[] { "mspaint.exe", "wmplayer.exe" }, manager.ProgramOutputs.Select(x => x.Executable));
            Assert.Equal(new[] { "mspaint.exe" }, manager.GetProgramsForShareType(DocumentShareType.ImageShareType).Select(x => x.Executable));
            Assert.Equal(new[] { "wmplayer.exe" }, manager.GetProgramsForShareType(DocumentShareType.VideoShareType).Select(x => x.Executable));
            Assert.Equal(new[] { "wmplayer.exe" }, manager.GetProgramsForShareType(DocumentShareType.AnimatedImageShareType).Select(x => x.Executable));
            // Multi-file sharing offers both programs.
            Assert.Equal(2, manager.GetProgramsForShareType(DocumentShareType.MultiFileShareType).Count);
            var file = Path.Combine(_paths.UserSettingsDirectory, "ProgramOutputs.xml");
            Assert.Contains("wmplayer.exe", File.ReadAllText(file));

            // The next start reads the saved list; a program uninstalled since is dropped from it.
            var next = NewManager("wmplayer.exe", "mspaint.exe", "photoshop.exe");
            Assert.Equal(new[] { "mspaint.exe", "wmplayer.exe" }, next.ProgramOutputs.Select(x => x.Executable));
            // The saved wmplayer.exe entry keeps its parameter string with the capture-file
            // placeholder.
            Assert.Equal("/Open \"<CaptureFilename>\"", next.ProgramOutputs[1].Parameters);
            // With only wmplayer.exe present, mspaint.exe is dropped and the file is rewritten
            // without it.
            var later = NewManager("wmplayer.exe");
            Assert.Equal(new[] { "wmplayer.exe" }, later.ProgramOutputs.Select(x => x.Executable));
            Assert.DoesNotContain("mspaint.exe", File.ReadAllText(file));
        }
    }
}
