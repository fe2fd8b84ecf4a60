/*
 * P/Invoke declarations for shell32 and user32, plus two wrappers: one reveals a file in Explorer
 * and one tests whether a key is held down.
 */
using System;
using System.Runtime.InteropServices;

namespace EditorDotNet.Utils
{
    internal static class NativeMethods
    {
        [DllImport("shell32.dll", ExactSpelling = true)]
        public static extern void ILFree(IntPtr pidlList);

        [DllImport("shell32.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr ILCreateFromPathW(string pszPath);

        [DllImport("shell32.dll", ExactSpelling = true)]
        public static extern int SHOpenFolderAndSelectItems(IntPtr pidlList, uint cild, IntPtr children, uint dwFlags);

        /// <summary>
        /// ILCreateFromPathW gives zero when the path cannot be resolved, and then nothing opens;
        /// with zero children, SHOpenFolderAndSelectItems opens the item's parent folder with the
        /// item selected, and ILFree in finally releases the list even if the shell call throws.
        /// </summary>
        public static void OpenFolderAndSelectItemInExplorer(string filePath)
        {
            IntPtr pidlList = ILCreateFromPathW(filePath);
            if (pidlList != IntPtr.Zero)
            {
                try
                {
                    SHOpenFolderAndSelectItems(pidlList, 0, IntPtr.Zero, 0);
                }
                catch
                {
                }
                finally
                {
                    ILFree(pidlList);
                }
            }

        }

        public enum VirtualKeys
        {
            VK_RBUTTON = 0x02,
        }

        public enum GetAncestorFlags
        {
            GetParent = 1,
            GetRoot = 2,
            GetRootOwner = 3
        }

        public const int KEY_PRESSED = 0x8000;

        [DllImport("user32.dll")]
        public static extern short GetKeyState(VirtualKeys nVirtKey);

        [DllImport("user32.dll", ExactSpelling = true)]
        public static extern IntPtr GetAncestor(IntPtr hwnd, GetAncestorFlags flags);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(out TechSmith.Win32.POINT point);

        [DllImport("user32.dll")]
        public static extern IntPtr WindowFromPoint(TechSmith.Win32.POINT point);

        /// <summary>
        /// GetKeyState sets the high-order bit of its 16-bit result while the key is down, and
        /// KEY_PRESSED masks exactly that bit, so the toggle state in the low bit is ignored.
        /// </summary>
        public static bool IsKeyPressed(VirtualKeys key)
        {
            return (GetKeyState(key) & KEY_PRESSED) != 0;
        }
    }
}
