/*
 * Fakes that let RegionSelectionProvider run without real screens or windows: a fixed two-monitor
 * layout, a window list searched by point, and a selection window with a 1.25 scale between window
 * units and screen pixels. SelectionRun wires them together, records the completion or cancel
 * event, and offers Drag to reach dragging mode in one call.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Selection;
using Selection.UI;

namespace Snagit.Tests
{
    /// <summary>A 1920x1080 monitor and, on its right, a 2560x1440 one (pixels).</summary>
    internal class FakeScreenFinder : IScreenFinder
    {
        public double VirtualScreenWidth => 4480;
        public double VirtualScreenHeight => 1440;
        /// <summary>
        /// Any point left of x 1920 counts as the first monitor; every other point, including
        /// points past the virtual screen, maps to the second.
        /// </summary>
        public Rect GetScreenRectFromPoint(Point point) => point.X < 1920 ? new Rect(0, 0, 1920, 1080) : new Rect(1920, 0, 2560, 1440);
    }

    internal class FakeWindowFinder : IWindowFinder
    {
        public List<WindowInfo> Windows { get; } = new List<WindowInfo>();
        public int Refreshes { get; private set; }
        /// <summary>
        /// Only counts calls; the depth argument is ignored.
        /// </summary>
        public void Refresh(int maxWindowDepthToSearch = 2) => Refreshes++;
        /// <summary>
        /// The first listed window containing the point wins. With no match, a window covering the
        /// whole virtual screen with a zero handle is returned; the snapping tests rely on this.
        /// </summary>
        public WindowInfo GetWindowAtPoint(Point point) =>
            Windows.Find(w => w.Rect.Contains(point)) ?? new WindowInfo(new Rect(0, 0, 4480, 1440), IntPtr.Zero, "", null);
    }

    /// <summary>A window over the virtual screen with Scale screen pixels per window unit (125 %).</summary>
    internal class FakeSelectionWindow : ISelectionWindow
    {
        public double Scale { get; } = 1.25;
        public object DataContext { get; set; }
        public bool Shown { get; private set; }
        public bool Closed { get; private set; }
        public void Show() => Shown = true;
        public void Close() => Closed = true;
        public Point WindowToScreen(Point p) => new Point(p.X * Scale, p.Y * Scale);
        /// <summary>
        /// Rect.Empty has a negative-infinite size, which the Size constructor rejects, so it is
        /// passed through unchanged instead of being scaled.
        /// </summary>
        public Rect WindowToScreen(Rect r) => r.IsEmpty ? r : new Rect(WindowToScreen(r.TopLeft), WindowToScreen(r.Size));
        public Size WindowToScreen(Size s) => new Size(s.Width * Scale, s.Height * Scale);
        public Rect ScreenToWindow(Rect r) => r.IsEmpty ? r : new Rect(new Point(r.X / Scale, r.Y / Scale), ScreenToWindow(r.Size));
        public Size ScreenToWindow(Size s) => new Size(s.Width / Scale, s.Height / Scale);
    }

    /// <summary>A provider on fakes that records how the selection ended.</summary>
    internal class SelectionRun
    {
        public FakeWindowFinder Finder { get; } = new FakeWindowFinder();
        public FakeSelectionWindow Window { get; } = new FakeSelectionWindow();
        public RegionSelectionProvider Provider { get; }
        public SelectionEventArgs Completed { get; private set; }
        public bool Canceled { get; private set; }

        public SelectionRun()
        {
            // The factory hands out the same window every time, so tests can inspect the one the
            // provider uses.
            Provider = new RegionSelectionProvider(Finder, new FakeScreenFinder(), () => Window);
            Provider.SelectionCompleted += (s, e) => Completed = e;
            Provider.SelectionCanceled += (s, e) => Canceled = true;
        }

        public T ViewModel<T>() where T : class => (T)Window.DataContext;

        /// <summary>Starts auto-detect and drags from a to b.</summary>
        public SelectionDraggingRegionViewModel Drag(Point a, Point b)
        {
            Provider.StartSelection();
            // The dragging view model replaces auto-detect in the window's DataContext, so it is
            // fetched only after the enter command.
            ViewModel<SelectionAutodetectRegionViewModel>().EnterDraggingRegionSelectionCommand.Execute(new DragThresholdEventArgs(a, null));
            var vm = ViewModel<SelectionDraggingRegionViewModel>();
            // The end point goes both to the common view model's SelectionPoint and to the update
            // command.
            Provider.CommonViewModel.SelectionPoint = b;
            vm.UpdateSelectionAreaCommand.Execute(b);
            return vm;
        }
    }
}
