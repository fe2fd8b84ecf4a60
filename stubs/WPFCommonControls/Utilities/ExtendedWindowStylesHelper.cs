// Stand-in for the maker's WPFCommonControls.Utilities.ExtendedWindowStylesHelper (library not available).
using System.Windows;
using System.Windows.Interop;
using TechSmith.Win32;

namespace WPFCommonControls.Utilities
{
    public static class ExtendedWindowStylesHelper
    {
        private const int WS_EX_TOOLWINDOW = 0x00000080;

        /// <summary>Marks the window as a tool window (or not), which hides it from the task switcher.</summary>
        public static void SetToolWindow(Window window, bool isToolWindow)
        {
            var handle = new WindowInteropHelper(window).Handle;
            var exStyle = User32.GetWindowLong(handle, WindowLongIndex.GWL_EXSTYLE);
            exStyle = isToolWindow ? exStyle | WS_EX_TOOLWINDOW : exStyle & ~WS_EX_TOOLWINDOW;
            User32.SetWindowLong(handle, WindowLongIndex.GWL_EXSTYLE, exStyle);
        }
    }
}
