using System;
using System.Windows;

namespace Selection
{
    /// <summary>A window found on screen: its bounds in screen pixels, handle, class and the window it lies in.</summary>
    public class WindowInfo
    {
        public WindowInfo(Rect rect, IntPtr hWnd, string className, WindowInfo parent)
        {
            Rect = rect;
            HWnd = hWnd;
            ClassName = className;
            Parent = parent;
        }

        public Rect Rect { get; }

        public IntPtr HWnd { get; }

        public string ClassName { get; }

        public WindowInfo Parent { get; }

        /// <summary>The outermost window this one lies in (itself when it is top-level).</summary>
        public WindowInfo TopLevelParent => Parent == null ? this : Parent.TopLevelParent;
    }
}
