using System;
using System.Windows;
using System.Windows.Media;

namespace Selection
{
    /// <summary>The area picked by a region selection, in screen pixels.</summary>
    public class SelectionEventArgs : EventArgs
    {
        public SelectionEventArgs(Rect selectionRect)
            : this(selectionRect, IntPtr.Zero, false)
        {
        }

        public SelectionEventArgs(Rect selectionRect, IntPtr windowHandle, bool isFullscreen)
        {
            SelectionRect = selectionRect;
            WindowHandle = windowHandle;
            IsFullscreen = isFullscreen;
        }

        public Rect SelectionRect { get; }

        /// <summary>The window that was picked, or zero for a dragged or fixed region.</summary>
        public IntPtr WindowHandle { get; }

        public bool IsFullscreen { get; }
    }

    /// <summary>A window picked for a scrolling capture, with the directions to scroll it.</summary>
    public class SelectionScrollingEventArgs : SelectionEventArgs
    {
        public SelectionScrollingEventArgs(Rect selectionRect, IntPtr windowHandle, ScrollDirections scrollDirections)
            : base(selectionRect, windowHandle, false)
        {
            ScrollDirections = scrollDirections;
        }

        public ScrollDirections ScrollDirections { get; }
    }

    /// <summary>A freehand outline, in screen pixels; SelectionRect is its bounds.</summary>
    public class SelectionFreehandEventArgs : SelectionEventArgs
    {
        public SelectionFreehandEventArgs(PointCollection points)
            : base(Bounds(points))
        {
            Points = points;
        }

        public PointCollection Points { get; }

        private static Rect Bounds(PointCollection points)
        {
            Rect bounds = Rect.Empty;
            foreach (Point point in points)
                bounds.Union(point);
            return bounds;
        }
    }
}
