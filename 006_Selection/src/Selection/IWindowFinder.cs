using System.Windows;

namespace Selection
{
    /// <summary>Finds the window under a point on screen (screen pixels).</summary>
    public interface IWindowFinder
    {
        /// <summary>Takes a fresh list of the windows on screen, looking that many levels into child windows.</summary>
        void Refresh(int maxWindowDepthToSearch = 2);

        /// <summary>The window at the point, or the whole virtual screen (zero handle) when none is there.</summary>
        WindowInfo GetWindowAtPoint(Point point);
    }
}
