using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace SnagitCommonDotNet.Utilities
{
    public static class WindowDpiExtensions
    {
        private static readonly IntPtr DpiAwarenessContextUnawareGdiScaled = new IntPtr(-5);

        [DllImport("user32.dll")]
        private static extern IntPtr SetThreadDpiAwarenessContext(IntPtr dpiContext);

        /// <summary>
        /// Shows a window whose content does not scale (e.g. a web browser control) in the system-scaled DPI context:
        /// Windows stretches it (blurry but the right size) instead of it drawing at 96 DPI.
        /// </summary>
        public static void ShowInBlurryScaledDPIContext(this Window window)
        {
            var previous = IntPtr.Zero;
            try
            {
                previous = SetThreadDpiAwarenessContext(DpiAwarenessContextUnawareGdiScaled);
            }
            catch (Exception e) when (e is EntryPointNotFoundException || e is DllNotFoundException)
            {
                // Before Windows 10 1607 (or off Windows): the window shows in the process's context.
            }

            try
            {
                window.Show();
            }
            finally
            {
                if (previous != IntPtr.Zero)
                {
                    SetThreadDpiAwarenessContext(previous);
                }
            }
        }
    }
}
