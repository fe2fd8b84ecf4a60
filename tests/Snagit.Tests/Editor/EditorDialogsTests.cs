/*
 * Exercises the editor's document-size, canvas-resize, create-GIF, zoom and options view models.
 * Those resolved from EditorTestHost talk to host controllers backed by HostFake.
 * RemotingServices.GetRealProxy recovers the fake behind a resolved interface so its recorded
 * calls can be checked. The asserts trace unit conversion through dpi, aspect locking, size limits
 * and which actions notify the host.
 */
using System.Linq;
using System.Runtime.Remoting;
using EditorDotNet.CreateGifDialog;
using EditorDotNet.DocumentSize;
using EditorDotNet.ResizeCanvasDialog;
using Xunit;

namespace Snagit.Tests
{
    [Collection(EditorContainerCollection.Name)]
    public class EditorDialogsTests
    {
        /// <summary>The host's document-size interop, after the host reports a width x height document at the given units and dpi.</summary>
        private static (DocumentSizeVm Vm, HostFake Host) Document(int width, int height, SizeUnits units, int dpi, bool keepAspect, bool resample = true)
        {
            // The host answers true to CanResize and null to everything else.
            var container = EditorTestHost.Start((m, a) => m.Name == "CanResize" ? (object)true : null);
            var vm = (DocumentSizeVm)container.Resolve<IDocumentSizeInterop>();
            vm.UpdateSizeParameters(units, dpi, keepAspect, resample);
            vm.SetDocDimensions(width, height);
            // Unwraps the transparent proxy to reach the HostFake and its recorded calls.
            var host = (HostFake)RemotingServices.GetRealProxy(container.Resolve<IDocumentSizeController>());
            return (vm, host);
        }

        [Fact]
        public void ResizeByPixelsKeepsTheAspectAndCommitsToTheHost()
        {
            var (vm, host) = Document(400, 200, SizeUnits.Pixels, 96, keepAspect: true);

            vm.ResizeVm.Width = 300;
            vm.CommitResizeCommand.Execute(null);

            // 400 x 200 is 2:1, so a width of 300 gives a height of 150.
            Assert.Equal(150, vm.ResizeVm.Height);
            var resize = host.Calls.Single(c => c.Method == "ResizeImage").Args;
            // The commit sends width, height, a zero, the dpi and the resample flag; the last call
            // then reports units, aspect and resample.
            Assert.Equal(new object[] { 300, 150, 0, 96, true }, resize);
            Assert.Equal(new object[] { SizeUnits.Pixels, true, true }, host.Calls.Last().Args);
            Assert.Equal("300 x 150px", vm.DocDimensions);
        }

        [Fact]
        public void ResizeByInchesUsesTheDpi()
        {
            var (vm, _) = Document(300, 150, SizeUnits.Inches, 100, keepAspect: true);
            // 300 px and 150 px at 100 dpi show as 3.0 and 1.5 inches.
            Assert.Equal(3.0, vm.ResizeVm.Width);
            Assert.Equal(1.5, vm.ResizeVm.Height);

            vm.ResizeVm.Width = 2;
            // Two inches wide keeps the 2:1 aspect, giving 1 inch high, which is 200 x 100 px at
            // 100 dpi.
            Assert.Equal(1.0, vm.ResizeVm.Height);
            Assert.Equal(200, vm.ResizeVm.GetPixelWidth());
            Assert.Equal(100, vm.ResizeVm.GetPixelHeight());

            vm.Dpi = 200; // resampling: the same inches take more pixels
            // 2 inches at 200 dpi is 400 px.
            Assert.Equal(400, vm.ResizeVm.GetPixelWidth());
        }

        [Fact]
        public void WithoutResamplingInchesChangeTheDpiNotThePixels()
        {
            var (vm, _) = Document(300, 150, SizeUnits.Inches, 100, keepAspect: false, resample: false);

            vm.ResizeVm.Width = 1.5;

            // 300 px must now span 1.5 inches, so the dpi becomes 300 / 1.5 = 200 and the pixels
            // stay at 300.
            Assert.Equal(200, vm.Dpi);
            Assert.Equal(300, vm.ResizeVm.GetPixelWidth());
        }

        [Fact]
        public void ResizeByCentimetersAndPercent()
        {
            var (vm, _) = Document(254, 127, SizeUnits.Centimeters, 100, keepAspect: true);
            // 254 px at 100 dpi is 2.54 inches, or 6.4516 cm, shown as 6.45; 5.08 cm is 2 inches,
            // giving 200 x 100 px.
            Assert.Equal(6.45, vm.ResizeVm.Width);
            vm.ResizeVm.Width = 5.08;
            Assert.Equal(200, vm.ResizeVm.GetPixelWidth());
            Assert.Equal(100, vm.ResizeVm.GetPixelHeight());

            vm.Units = SizeUnits.Percent;
            Assert.Equal("%", vm.ResizeVm.UnitLabel);
            vm.ResizeVm.Width = 50;
            Assert.Equal(127, vm.ResizeVm.GetPixelWidth()); // percent of the original document
            // 50% of the original height of 127 is 63.5, rounded to 64.
            Assert.Equal(64, vm.ResizeVm.GetPixelHeight());
        }

        [Fact]
        public void TurningResamplingOffLeavesPixelUnitsAndLocksTheAspect()
        {
            var (vm, _) = Document(400, 200, SizeUnits.Pixels, 96, keepAspect: false);

            vm.Resample = false;

            // With resampling off, the units leave Pixels for inches or centimeters, the aspect is
            // forced on and DpiMax is lifted to int.MaxValue.
            Assert.Contains(vm.Units, new[] { SizeUnits.Inches, SizeUnits.Centimeters });
            Assert.True(vm.KeepAspectRatio);
            Assert.Equal(int.MaxValue, vm.DpiMax);
        }

        [Fact]
        public void CanvasResizeInRelativeDimensions()
        {
            var canvas = new ResizeCanvasVm { Width = 400, Height = 200, NewWidth = 400, NewHeight = 200, PixelMax = 25000 };
            Assert.Equal(WPFCommonControls.Direction.Center, canvas.ImagePosition);

            canvas.UseRelativeDimensions = true;
            canvas.DisplayWidth = 100;
            // Relative values are deltas: 400 + 100 = 500 wide and 200 - 50 = 150 high.
            canvas.DisplayHeight = -50;

            Assert.Equal(500, canvas.NewWidth);
            Assert.Equal(150, canvas.NewHeight);
            // A 200 px image can shrink by at most 199, keeping 1 px; the width can grow by 25000
            // - 400 = 24600.
            Assert.Equal(-199, canvas.HeightMin);
            Assert.Equal(24600, canvas.WidthMax);
            canvas.UseRelativeDimensions = false;
            // Back in absolute mode, the display shows the new width itself.
            Assert.Equal(500, canvas.DisplayWidth);
        }

        [Fact]
        public void CreateGifOptionsKeepTheAspectAndLimitTheSize()
        {
            var gif = new CreateGifDialogVm { OrigWidth = 800, OrigHeight = 400, NewWidth = 800, NewHeight = 400, KeepAspectRatio = true };

            gif.NewWidth = 2000;
            // 800:400 is 2:1, so a width of 2000 gives a height of 1000.
            Assert.Equal(1000, gif.NewHeight);
            Assert.False(gif.CreateBtnEnabled); // wider than 1920 px

            gif.NewWidth = 301;
            Assert.Equal(150, gif.NewHeight); // rounded down
            Assert.True(gif.CreateBtnEnabled);

            gif.ScaleUnitType = GifScaleUnitType.Percent;
            gif.PercentWidth = 5;
            // 5% of the original 800 px is 40 px.
            Assert.Equal(40, gif.NewWidth);
            Assert.False(gif.CreateBtnEnabled); // under 10 %

            gif.ScaleUnitType = GifScaleUnitType.Pixels;
            gif.NewWidth = 800;
            gif.KeepAspectRatio = false;
            gif.NewHeight = 2000;
            // With the aspect unlocked, changing the height leaves the width at 800.
            Assert.Equal(800, gif.NewWidth);
            Assert.False(gif.CreateBtnEnabled); // taller than 1080 px
        }

        [Fact]
        public void CreateGifHelpGoesToTheHost()
        {
            var gif = new CreateGifDialogVm { Controller = HostFake.Of<ICreateGifDialogController>(out var host) };
            gif.ShowGifHelpCommand.Execute(null);
            // The help command calls the controller's HelpGif exactly once.
            Assert.Equal("HelpGif", host.Calls.Single().Method);
        }
    }
}

namespace Snagit.Tests
{
    using System.Collections.Generic;
    using EditorDotNet.Zoom;

    [Collection(EditorContainerCollection.Name)]
    public class EditorZoomTests
    {
        [WpfFact] // ZoomVm keeps its slider ticks in a DoubleCollection
        public void ZoomStepsBetweenTheHostsLevelsOrByTen()
        {
            var container = EditorTestHost.Start();
            var zoom = (ZoomVm)container.Resolve<IZoomInterop>();
            // The zoom controller fake, read through its proxy to see the OnZoomValueChanged
            // calls.
            var host = (HostFake)RemotingServices.GetRealProxy(container.Resolve<IZoomController>());

            // The levels arrive unsorted, but stepping moves between them in size order: from 100
            // in to 200, then out to 100 and 50.
            zoom.UpdateZoomLevels(new List<int> { 400, 25, 100, 50, 200 }, snapToTicks: true);
            zoom.SetZoomValue(100);
            zoom.ZoomInCommand.Execute(null);
            Assert.Equal(200, zoom.ZoomValue);
            zoom.ZoomOutCommand.Execute(null);
            zoom.ZoomOutCommand.Execute(null);
            Assert.Equal(50, zoom.ZoomValue);
            zoom.SetZoomValue(180); // snaps to the nearest level
            Assert.Equal(200, zoom.ZoomValue);

            zoom.UpdateZoomLevels(new List<int> { 25, 400 }, snapToTicks: false);
            zoom.SetZoomValue(395);
            zoom.ZoomInCommand.Execute(null);
            // Without snapping, 395 + 10 = 405 is clamped to the top level, 400.
            Assert.Equal(400, zoom.ZoomValue); // by ten, kept within the levels
            // Only command steps notify the host; the three SetZoomValue calls are absent from
            // this list.
            Assert.Equal(new object[] { 200, 100, 50, 400 }, host.Calls.Where(c => c.Method == "OnZoomValueChanged").Select(c => c.Args[0]));
        }
    }
}

namespace Snagit.Tests
{
    using EditorDotNet.Options;

    [Collection(EditorContainerCollection.Name)]
    public class EditorOptionsTests
    {
        [Fact]
        public void OptionsOpenOnATabWithTheHostsOptionsAndApplyingGivesThemBack()
        {
            var container = EditorTestHost.Start();
            var current = new EditorOptions { ApplicationLanguage = "en-US", TrackOnboarding = true };
            // The host hands out current for GetCurrentOptions and null for any other call.
            var host = HostFake.Of<IEditorOptionsController>(out var calls, (m, a) => m.Name == "GetCurrentOptions" ? current : null);
            var options = new OptionsDialogVm(host, container.Resolve<SnagitCommonDotNet.Utilities.IParentWindowWrapper>());
            var shown = 0;
            options.ShowRequested += (s, e) => shown++;

            options.ShowOptions(EditorOptionsTab.Advanced);
            Assert.Equal((1, EditorOptionsTab.Advanced, true), (shown, options.SelectedTab, options.IsOpen));
            Assert.NotSame(current, options.Options); // edits a copy until applied

            options.Options.ApplicationLanguage = "de-DE";
            options.ApplyCommand.Execute(null);

            // Applying sets the options on the host, then reports the language change with the new
            // value.
            Assert.Equal(new[] { "GetCurrentOptions", "SetEditorOptions", "OnChangeApplicationLanguage" }, calls.Calls.Select(c => c.Method));
            Assert.Equal("de-DE", calls.Calls[2].Args[0]);
            Assert.Equal("de-DE", EditorOptions.Current.ApplicationLanguage);
            // Applying also makes the copy the current options and closes the dialog.
            Assert.False(options.IsOpen);
        }
    }
}
