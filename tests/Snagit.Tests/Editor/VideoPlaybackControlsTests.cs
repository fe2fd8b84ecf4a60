/*
 * Tests VideoPlaybackControlsVm. User commands and edits become controller calls, with positions
 * shifted by ScrubberMin into the host's range. State set the way the host sets it updates derived
 * values (length, selection, cut points, time text) without calling the controller. Cut works in
 * two steps, a first command to enter cut mode and a second to cut.
 */
using System.Collections.Generic;
using System.Linq;
using EditorDotNet.CombineVideos;
using VideoPlaybackControls;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>The video playback controls' model (VideoPlaybackControlsVm): the user's actions and the host's state.</summary>
    public class VideoPlaybackControlsTests
    {
        /// <summary>
        /// Renders each recorded call as Method(arg,arg) so whole call sequences can be compared.
        /// </summary>
        private static string[] Calls(HostFake fake) =>
            fake.Calls.Select(c => c.Method + "(" + string.Join(",", c.Args) + ")").ToArray();

        [Fact]
        public void TheUsersActionsReachTheControllerInTheHostsPositions()
        {
            var vm = new VideoPlaybackControlsVm(HostFake.Of<ICombineVideos>(out var combine))
            {
                Controller = HostFake.Of<IVideoPlaybackController>(out var host, (m, a) => m.Name == "GetFilePath" ? "clip.mp4" : null),
                ScrubberMin = 10,
                ScrubberMax = 110,
                FrameEpsilon = 1,
            };

            vm.PlayCommand.Execute(null);
            vm.NextFrameCommand.Execute(null);
            // Positions are offset by ScrubberMin 10: playhead 5 is sent as 15, selection 20 as
            // (30,0) and 40 as (50,1).
            vm.PlayheadFrame = 5;
            vm.SelectionStart = 20;
            vm.SelectionEnd = 40;
            vm.SaveAsGifCommand.Execute(null);
            // The first cut sends nothing. The selection change that follows is reported as
            // OnModifyFramesDrag(30,40), and the second cut sends OnCutFramesClick and ends cut
            // mode.
            vm.CutCommand.Execute(null);
            vm.SelectionEnd = 30;
            vm.CutCommand.Execute(null);
            // Asks the controller for the file path and hands it to the combine dialog.
            vm.ShowCombineDialog();

            Assert.Equal(new[]
            {
                "OnPlayClick()", "OnNextFrameClick()", "OnScrubberChange(15)", "OnTrimmerChange(30,0)", "OnTrimmerChange(50,1)",
                "OnSaveAsGifClick(True)", "OnModifyFramesDrag(30,40)", "OnCutFramesClick()", "GetFilePath()",
            }, Calls(host));
            Assert.False(vm.CutMode);
            Assert.Equal(new[] { "ShowCombineVideosDialog(clip.mp4)" }, Calls(combine));
        }

        [Fact]
        public void ScrubberTrimAndCutStateIsAsTheHostSetsItAndIsNotReportedBack()
        {
            var vm = new VideoPlaybackControlsVm(null) { Controller = HostFake.Of<IVideoPlaybackController>(out var host) };

            vm.ScrubberMin = 10;
            vm.ScrubberMax = 50;
            vm.Position = 30;
            vm.SetRelativeCutPoints(new List<double> { 0.25, 0.5 });
            vm.FrameEpsilon = 2;
            vm.LeftFramePosition = 20;
            vm.RightFramePosition = 20.5;
            vm.CutMode = true;

            // Host positions minus ScrubberMin 10: length 50-10=40, playhead 30-10=20, selection
            // 20-10=10 and 20.5-10=10.5.
            Assert.Equal((40d, 20d, 10d, 10.5d), (vm.Length, vm.PlayheadFrame, vm.SelectionStart, vm.SelectionEnd));
            // Relative points scale by the length 40: 0.25 gives 10 and 0.5 gives 20.
            Assert.Equal(new[] { 10d, 20d }, vm.CutPoints);
            Assert.False(vm.HasSelection); // less than half a frame
            vm.CutVideoFrames();
            vm.SaveSelectionAsVideoCommand.Execute(null);
            // Neither the setters nor cut or save without a selection reached the controller.
            Assert.Empty(host.Calls);

            // A width of 22-20=2 meets the epsilon, so a selection now exists and the cut goes to
            // the host.
            vm.RightFramePosition = 22;
            Assert.True(vm.HasSelection);
            vm.CutVideoFrames();
            Assert.Equal(new[] { "OnCutFramesClick()" }, Calls(host));
            Assert.False(vm.CutMode);

            vm.FramesPerSecond = 30;
            vm.SetCurrentVideoTime(65.5, 3);
            vm.SetTotalVideoTime(125);
            // At 30 frames per second, 65.5 s gives 1:05 plus 0.5*30=15 frames, and 125 s gives
            // 2:05;00.
            Assert.Equal("1:05;15 / 2:05;00", vm.TimeText);
            vm.IsAnimatedGif = true;
            // For an animated GIF the text shows the frame number one-based, so frame 3 reads
            // "Frame 4".
            Assert.Equal("Frame 4", vm.TimeText);
            vm.SetBackgroundColor(1, 2, 255);
            Assert.Equal("#0102FF", vm.BackgroundColor);
        }
    }
}
