/*
 * Runs CombineVideos with a real CombineVideosController and a LibraryStore over temp folders. It
 * checks input validation, output naming and content, completion events and tracking. The clips
 * are text files, so a combined result's content can be compared as concatenated text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EditorDotNet.CombineVideos;
using Library;
using SnagitCommonDotNet.Trackerbird;
using WindowsSearch;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>Combine videos (ICombineVideos → CombineVideosController → the WinRT media stand-in).</summary>
    public sealed class EditorCombineVideosTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "combine-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Deletes the per-test folder that Clip and the tests create.
        /// </summary>
        public void Dispose() => Directory.Delete(_dir, true);

        private string Clip(string name, string content)
        {
            var path = Path.Combine(_dir, name);
            File.WriteAllText(path, content);
            return path;
        }

        [Fact]
        public async Task RefusesNonMp4InputAndCombinesTwoClipsIntoTheLibrary()
        {
            var library = Directory.CreateDirectory(Path.Combine(_dir, "Library")).FullName;
            var combine = new CombineVideos(HostFake.Of<ICombineVideosController>(out _),
                new CombineVideosController(HostFake.Of<ITrackerbirdController>(out var tracker)),
                null, null, new LibraryStore(library, new SearchIndex()));
            var results = new List<CombineVideosResultEventArgs>();
            combine.CombineVideosCompleted += (s, e) => results.Add(e);
            var first = Clip("first.mp4", "AAA");

            // Mixed .avi input and a single clip are both refused with Error.
            Assert.Equal(CombineVideosStatus.Error, await combine.CombineMp4s(new List<string> { first, Clip("second.avi", "B") }));
            Assert.Equal(CombineVideosStatus.Error, await combine.CombineMp4s(new List<string> { first }));
            // The list order sets the output order: BB then AAA gives BBAAA.
            Assert.Equal(CombineVideosStatus.Completed, await combine.CombineMp4s(new List<string> { Clip("second.mp4", "BB"), first }));

            // Three calls raise only two events: one Error event without a path and the Completed
            // one.
            Assert.Equal(new[] { CombineVideosStatus.Error, CombineVideosStatus.Completed }, results.Select(r => r.Status).ToArray());
            Assert.Null(results[0].FilePath);
            // With a library folder present, the output goes there as Combined Video.mp4.
            Assert.Equal(Path.Combine(library, "Combined Video.mp4"), results[1].FilePath);
            Assert.Equal("BBAAA", File.ReadAllText(results[1].FilePath));
            Assert.Equal(100, combine.Progress);
            // The tracking text records the number of clips combined.
            Assert.Contains(tracker.Calls, c => c.Method == nameof(ITrackerbirdController.TrackEventUnderGroupText) && ((string)c.Args[2]).Contains("Count: 2"));
        }

        [Fact]
        public async Task ANewCombineGetsAFreshNameBesideTheFirstClipWithoutALibrary()
        {
            Directory.CreateDirectory(_dir);
            // The library folder does not exist, so the output goes beside the first clip.
            var combine = new CombineVideos(null, new CombineVideosController(HostFake.Of<ITrackerbirdController>(out _)), null, null,
                new LibraryStore(Path.Combine(_dir, "missing"), new SearchIndex()));
            // The default name is taken, so the new file gets the (2) suffix.
            File.WriteAllText(Path.Combine(_dir, "Combined Video.mp4"), "old");
            string output = null;
            combine.CombineVideosCompleted += (s, e) => output = e.FilePath;

            await combine.CombineMp4s(new List<string> { Clip("a.mp4", "a"), Clip("b.mp4", "b") });

            Assert.Equal(Path.Combine(_dir, "Combined Video (2).mp4"), output);
        }
    }
}
