using System.Windows;

namespace Selection
{
    /// <summary>
    /// The full-screen window the selection is drawn on. Window coordinates are the window's own
    /// units; screen coordinates are pixels of the virtual screen.
    /// </summary>
    public interface ISelectionWindow
    {
        object DataContext { get; set; }

        void Show();

        void Close();

        Point WindowToScreen(Point point);

        Rect WindowToScreen(Rect rect);

        Size WindowToScreen(Size size);

        Rect ScreenToWindow(Rect rect);

        Size ScreenToWindow(Size size);
    }
}
