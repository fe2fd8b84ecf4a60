// Stand-in for the maker's TechSmith.Win32.SystemMenuUtils (library not available): shows a window's system menu
// (restore, move, size, minimize, maximize, close) at a screen point and runs the command picked.
using System;
using System.Runtime.InteropServices;

namespace TechSmith.Win32
{
    public static class SystemMenuUtils
    {
        private const uint TpmReturnCmd = 0x0100;
        private const uint TpmLeftButton = 0x0000;
        private const uint WmSysCommand = 0x0112;

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        private static extern int TrackPopupMenuEx(IntPtr hmenu, uint fuFlags, int x, int y, IntPtr hwnd, IntPtr lptpm);

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        public static void ShowSystemMenu(IntPtr windowHandle, System.Windows.Point screenPoint)
        {
            var menu = GetSystemMenu(windowHandle, false);
            if (menu == IntPtr.Zero)
            {
                return;
            }

            var command = TrackPopupMenuEx(menu, TpmReturnCmd | TpmLeftButton, (int)screenPoint.X, (int)screenPoint.Y, windowHandle, IntPtr.Zero);
            if (command != 0)
            {
                PostMessage(windowHandle, WmSysCommand, new IntPtr(command), IntPtr.Zero);
            }
        }
    }
}
