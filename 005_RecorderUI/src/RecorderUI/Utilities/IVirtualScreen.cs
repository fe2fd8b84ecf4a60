using System.Windows;

namespace RecorderUI.Utilities
{
    /// <summary>
    /// Interface for retrieving a virtual screen rectangle.
    /// </summary>
    public interface IVirtualScreen
    {
        /// <summary>
        /// Returns a WPF Rect with double coordinates, unlike System.Drawing rectangles.
        /// </summary>
        Rect GetRect();
    }
}
