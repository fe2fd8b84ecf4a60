/*
 * Runs RegionSelectionProvider end to end on fakes: a 1920x1080 monitor beside a 2560x1440 one,
 * and a selection window scaled by 1.25. View-model rectangles are therefore in window units, and
 * completed rectangles in screen pixels. Tests step through auto-detect, dragging, aspect locking,
 * guidelines, fixed regions, scrolling and cancelling by executing view-model commands. They read
 * the outcome from the completion and cancel events recorded by SelectionRun. The current mode is
 * whichever view model the window's DataContext holds.
 */
using System;
using System.Windows;
using Selection;
using Selection.UI;
using Xunit;

namespace Snagit.Tests
{
    public class RegionSelectionProviderTests
    {
        [Fact]
        public void AutodetectHighlightsAndPicksTheWindowUnderThePointerCroppedToTheScreen()
        {
            var run = new SelectionRun();
            run.Finder.Windows.Add(new WindowInfo(new Rect(1950, 1200, 600, 450), new IntPtr(42), "Notepad", null));
            run.Provider.StartSelection();
            // Starting refreshes the window finder once and shows the window.
            Assert.Equal(1, run.Finder.Refreshes);
            Assert.True(run.Window.Shown);

            var vm = run.ViewModel<SelectionAutodetectRegionViewModel>();
            vm.UpdateSelectionAreaForWindowAtPointCommand.Execute(new Point(1600, 1000));
            // Pointer (1600, 1000) is (2000, 1250) on screen, inside Notepad; that window's screen
            // rectangle divided by 1.25 gives 1560, 960, 480, 360.
            Assert.Equal(new Rect(1560, 960, 480, 360), vm.SelectionArea.Rect);
            vm.FinishSelectWindowCommand.Execute(false);

            // The result is in screen pixels and cut to the screens: the window reaches y 1650,
            // but the screens end at 1440, leaving height 240.
            Assert.Equal(new Rect(1950, 1200, 600, 240), run.Completed.SelectionRect);
            Assert.Equal(new IntPtr(42), run.Completed.WindowHandle);
            Assert.True(run.Window.Closed);
            Assert.False(run.Provider.IsSelecting);
        }

        [Fact]
        public void AutodetectSnapsWindowsAsLargeAsTheVirtualScreenToTheMonitorUnderThePointer()
        {
            var run = new SelectionRun();
            run.Provider.StartSelection();
            var vm = run.ViewModel<SelectionAutodetectRegionViewModel>();
            vm.UpdateSelectionAreaForWindowAtPointCommand.Execute(new Point(2000, 300));
            // No listed window matches, so the finder returns one spanning the whole virtual
            // screen. That window is snapped to the monitor under (2500, 375) on screen, the
            // 2560x1440 one, which is 1536, 0, 2048, 1152 in window units.
            Assert.Equal(new Rect(1536, 0, 2048, 1152), vm.SelectionArea.Rect);

            run.Provider.CommonViewModel.SelectionPoint = new Point(10, 10);
            vm.UpdateSelectionAreaForScreenCommand.Execute(null);
            vm.FinishSelectWindowCommand.Execute(true);
            // Once the selection point is moved onto the first monitor and the area is picked by
            // screen, finishing with true completes with that monitor's full rectangle, marked
            // fullscreen.
            Assert.Equal(new Rect(0, 0, 1920, 1080), run.Completed.SelectionRect);
            Assert.True(run.Completed.IsFullscreen);
        }

        [Fact]
        public void DragFromAToBCompletesWithTheRectangleInScreenPixels()
        {
            var run = new SelectionRun();
            var vm = run.Drag(new Point(400, 200), new Point(100, 40));
            // The rectangle is normalised whatever the drag direction: dragging from (400, 200) to
            // (100, 40) gives left 100, top 40, size 300 by 160.
            Assert.Equal(new Rect(100, 40, 300, 160), vm.SelectionArea.Rect);

            vm.FinishRegionSelectionCommand.Execute(null);
            // Each value times 1.25 gives the screen rectangle; a dragged region carries no window
            // handle.
            Assert.Equal(new Rect(125, 50, 375, 200), run.Completed.SelectionRect);
            Assert.Equal(IntPtr.Zero, run.Completed.WindowHandle);
        }

        [Fact]
        public void NoDraggingWhenRegionSelectionIsNotAllowed()
        {
            var run = new SelectionRun();
            run.Provider.SelectionWindowSettings.IsRegionSelectionAllowed = false;
            run.Provider.StartSelection();
            run.ViewModel<SelectionAutodetectRegionViewModel>().EnterDraggingRegionSelectionCommand.Execute(new DragThresholdEventArgs(new Point(1, 1), null));
            // The window still holds the auto-detect view model, so the drag command did nothing.
            Assert.IsType<SelectionAutodetectRegionViewModel>(run.Window.DataContext);
        }

        [Fact]
        public void AspectLockKeepsTheRatioTowardsTheDrag()
        {
            var run = new SelectionRun();
            run.Provider.SelectionWindowSettings.IsGuidelinesAllowed = false;
            var vm = run.Drag(new Point(500, 500), new Point(100, 450));
            vm.UpdateRegionLockingAspectRatioCommand.Execute(AspectRatio.Ratio16x9);
            // A 400 by 50 drag up and left from anchor (500, 500) is locked to 16:9 as 400 by 225,
            // growing upward from the anchor to y 275.
            Assert.Equal(new Rect(100, 275, 400, 225), vm.SelectionArea.Rect);

            vm.UpdateSelectionAreaCommand.Execute(new Point(510, 200));
            // Moving to (510, 200) makes height 300 the leading side, so the width becomes 300 ×
            // 16/9, extending right from the anchor.
            Assert.Equal(new Rect(500, 200, 300 * (16.0 / 9), 300), vm.SelectionArea.Rect);
        }

        [Fact]
        public void AspectLockSnapsToTheNextGuidelineOfThatRatio()
        {
            var run = new SelectionRun();
            var vm = run.Drag(new Point(0, 0), new Point(1022, 8));
            vm.UpdateRegionLockingAspectRatioCommand.Execute(AspectRatio.Ratio16x9);
            Assert.Equal(new Size(1280, 720), vm.Guidelines.ClosestResolution.Size);
            Assert.True(vm.Guidelines.IsLocked);
            // The 1022-wide drag locked to 16:9 is about 1277.5 by 718.6 on screen. The next 16:9
            // guideline is 1280x720, which is 1024 by 576 in window units.
            Assert.Equal(new Rect(0, 0, 1024, 576), vm.SelectionArea.Rect);
        }

        [Fact]
        public void GuidelinesLockNearAResolutionAndLetGoPastTheUnlockingThreshold()
        {
            var run = new SelectionRun();
            run.Provider.CommonViewModel.IsGuidelinesEnabled = true;
            var vm = run.Drag(new Point(0, 0), new Point(818, 614));
            Assert.True(vm.Guidelines.IsLocked);
            // Point (818, 614) is (1022.5, 767.5) on screen, close to 1024x768, so the area snaps
            // to 1024 / 1.25 by 768 / 1.25.
            Assert.Equal(new Rect(0, 0, 819.2, 614.4), vm.SelectionArea.Rect);

            // At x 832, which is 1040 on screen, the area is still held at the guideline; at 848,
            // which is 1060 on screen, the lock lets go and the raw point is used.
            vm.UpdateSelectionAreaCommand.Execute(new Point(832, 614));
            Assert.Equal(new Rect(0, 0, 819.2, 614.4), vm.SelectionArea.Rect);
            vm.UpdateSelectionAreaCommand.Execute(new Point(848, 614));
            Assert.False(vm.Guidelines.IsLocked);
            Assert.Equal(new Rect(0, 0, 848, 614), vm.SelectionArea.Rect);
        }

        [Fact]
        public void NoGuidelineWhenDisabledOrOffscreen()
        {
            var run = new SelectionRun();
            var vm = run.Drag(new Point(0, 0), new Point(818, 614));
            // Guidelines are off by default, so the raw drag stands.
            Assert.Null(vm.Guidelines.ClosestResolution);
            Assert.Equal(new Rect(0, 0, 818, 614), vm.SelectionArea.Rect);

            run.Provider.CommonViewModel.IsGuidelinesEnabled = true;
            vm.SelectionAnchorPoint = new Point(2768, 0);
            // From anchor 2768 (3460 on screen) to the right edge, the selection is 1020 by 767.5
            // on screen, near 1024x768. But 3460 + 1024 would pass the virtual screen's 4480, so
            // no guideline is offered.
            vm.UpdateSelectionAreaCommand.Execute(new Point(3584, 614));
            Assert.Null(vm.Guidelines.ClosestResolution);
            Assert.Equal(new Rect(2768, 0, 816, 614), vm.SelectionArea.Rect);
        }

        [Fact]
        public void CancelWhileDraggingReturnsToAutodetectAndCancelThereEndsTheSelection()
        {
            var run = new SelectionRun();
            // Cancelling a drag only returns to auto-detect; no cancel event is raised yet.
            run.Drag(new Point(0, 0), new Point(50, 50)).CancelRegionSelectionCommand.Execute(null);
            Assert.False(run.Canceled);

            run.ViewModel<SelectionAutodetectRegionViewModel>().CancelSelectionCommand.Execute(null);
            Assert.True(run.Canceled);
            Assert.Null(run.Completed);
            Assert.True(run.Window.Closed);
        }

        [Fact]
        public void FixedRegionFollowsThePointerAndStaysOnScreen()
        {
            var run = new SelectionRun();
            run.Provider.StartFixedRegionSelection(new Size(250, 125));
            var vm = run.ViewModel<SelectionFixedRegionViewModel>();
            vm.UpdateSelectionAreaCommand.Execute(new Point(500, 500));
            // The fixed 250 by 125 pixels are 200 by 100 window units, centred on the pointer.
            Assert.Equal(new Rect(400, 450, 200, 100), vm.SelectionArea.Rect);

            vm.UpdateSelectionAreaCommand.Execute(new Point(3580, 1150));
            // Near the bottom right, the region is held inside the virtual screen: 4480 / 1.25 -
            // 200 = 3384 and 1440 / 1.25 - 100 = 1052. Scaled back, these give 4230 and 1315.
            Assert.Equal(new Rect(3384, 1052, 200, 100), vm.SelectionArea.Rect);
            vm.FinishRegionSelectionCommand.Execute(null);
            Assert.Equal(new Rect(4230, 1315, 250, 125), run.Completed.SelectionRect);
        }

        [Fact]
        public void FixedRegionCancelEndsTheSelection()
        {
            var run = new SelectionRun();
            run.Provider.StartFixedRegionSelection(new Size(200, 100));
            run.ViewModel<SelectionFixedRegionViewModel>().CancelRegionSelectionCommand.Execute(null);
            // Unlike cancelling a drag, cancelling a fixed region ends the whole selection.
            Assert.True(run.Canceled);
        }

        [Fact]
        public void ScrollingSelectionUsesOnlyDirectionsTheWindowScrolls()
        {
            var run = new SelectionRun();
            run.Provider.SelectionWindowSettings.IsScrollingSelectionAllowed = true;
            run.Provider.SelectionWindowSettings.IsRegionSelectionAllowed = false;
            run.Finder.Windows.Add(new WindowInfo(new Rect(0, 0, 800, 600), new IntPtr(7), "Browser", null));
            run.Provider.StartSelection();
            var vm = run.ViewModel<SelectionAutodetectRegionViewModel>();
            vm.UpdateSelectionAreaForWindowAtPointCommand.Execute(new Point(10, 10));
            vm.Scrolling.Scrollable = ScrollDirections.Both;

            vm.FinishSelectWindowCommand.Execute(false);
            var scrolling = Assert.IsType<SelectionScrollingEventArgs>(run.Completed);
            // With both directions scrollable, finishing the window pick yields a scrolling result
            // for Vertical alone, not a plain window selection.
            Assert.Equal(ScrollDirections.Vertical, scrolling.ScrollDirections);
            Assert.Equal(new IntPtr(7), scrolling.WindowHandle);
        }

        [Fact]
        public void ScrollCommandIgnoresADirectionTheWindowDoesNotScroll()
        {
            var run = new SelectionRun();
            run.Provider.StartSelection();
            var vm = run.ViewModel<SelectionAutodetectRegionViewModel>();
            vm.Scrolling.Scrollable = ScrollDirections.Horizontal;
            vm.Scrolling.ScrollCommand.Execute(ScrollDirections.Vertical);
            // A vertical scroll on a window that only scrolls horizontally leaves the selection
            // running.
            Assert.Null(run.Completed);
            vm.Scrolling.ScrollCommand.Execute(ScrollDirections.Horizontal);
            Assert.Equal(ScrollDirections.Horizontal, ((SelectionScrollingEventArgs)run.Completed).ScrollDirections);
        }

        [Fact]
        public void StartingWhileASelectionRunsThrows()
        {
            var run = new SelectionRun();
            run.Provider.StartSelection();
            // A second start while a selection is running is refused.
            Assert.Throws<InvalidOperationException>(() => run.Provider.StartSelection());
        }
    }
}
