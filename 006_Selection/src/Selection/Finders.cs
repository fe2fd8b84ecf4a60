using System;
using System.Threading.Tasks;
using System.Windows;

namespace Selection
{
    /// <summary>Works out in which directions a window scrolls (for scrolling capture).</summary>
    public interface IScrollDetector
    {
        Task<ScrollDirections> GetWindowScrollDirections(IntPtr hWnd);
    }

    /// <summary>Finds objects inside a window (controls, panes) to highlight instead of the whole window.</summary>
    public interface IObjectFinder
    {
        /// <summary>Reads the window's objects; true when the cache changed.</summary>
        Task<bool> UpdateCacheForWindow(IntPtr hWnd);

        /// <summary>The object at the screen point, or Rect.Empty when there is none.</summary>
        Rect GetObjectRectAtPoint(Point point, IntPtr hWnd);
    }
}
