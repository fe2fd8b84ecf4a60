/*
 * Declares the dwmapi.dll entry points used here and wraps them. One export is bound twice under
 * different names, so the same attribute call can write either a RECT or an int. The wrappers turn
 * the raw int result into the form callers test.
 */
using System;
using System.Runtime.InteropServices;
using TechSmith.Win32;

namespace Selection
{
    /// <summary>The Desktop Window Manager calls WindowFinder makes.</summary>
    internal static class NativeMethods
    {
        private const uint DWMWA_CLOAKED = 14;

        [DllImport("dwmapi.dll")]
        internal static extern int DwmIsCompositionEnabled(out bool enabled);

        [DllImport("dwmapi.dll", EntryPoint = "DwmGetWindowAttribute")]
        private static extern int DwmGetWindowAttributeRect(IntPtr hWnd, uint attribute, out RECT value, uint size);

        [DllImport("dwmapi.dll", EntryPoint = "DwmGetWindowAttribute")]
        private static extern int DwmGetWindowAttributeInt(IntPtr hWnd, uint attribute, out int value, uint size);

        /// <summary>Returns the HRESULT: zero on success.</summary>
        internal static IntPtr DwmGetWindowAttribute(IntPtr hWnd, uint attribute, out RECT value, uint size)
        {
            // The int HRESULT is widened into an IntPtr, so callers compare it with IntPtr.Zero
            // for success.
            return new IntPtr(DwmGetWindowAttributeRect(hWnd, attribute, out value, size));
        }

        /// <summary>True for windows the DWM hides (e.g. suspended Windows 10 store apps).</summary>
        internal static bool IsWindowCloaked(IntPtr hWnd)
        {
            try
            {
                // Both must hold: a failed call (nonzero result) counts as not cloaked, whatever
                // was written to cloaked.
                return DwmGetWindowAttributeInt(hWnd, DWMWA_CLOAKED, out int cloaked, sizeof(int)) == 0 && cloaked != 0;
            }
            catch (DllNotFoundException)
            {
                // When dwmapi.dll cannot be loaded, every window is reported as not cloaked.
                return false;
            }
        }
    }
}
