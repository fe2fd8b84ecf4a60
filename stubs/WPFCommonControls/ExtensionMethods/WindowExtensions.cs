// Stand-in for the maker's WPFCommonControls.ExtensionMethods window helpers (library not available).
using System.Windows;
using System.Windows.Interop;
using TechSmith.Win32;

namespace WPFCommonControls.ExtensionMethods
{
    public static partial class WindowExtensions
    {
        /// <summary>Moves the window's top-left corner to a screen position given in pixels.</summary>
        public static void MoveWindow(this Window window, double x, double y)
        {
            var handle = new WindowInteropHelper(window).Handle;
            if (handle == System.IntPtr.Zero)
            {
                var point = new Point(x, y);
                ScaleUI.ConvertPixelsToPoints(ref point);
                window.Left = point.X;
                window.Top = point.Y;
                return;
            }

            var rect = new RECT();
            User32.GetWindowRect(handle, ref rect);
            User32.MoveWindow(handle, (int)x, (int)y, rect.Right - rect.Left, rect.Bottom - rect.Top, true);
        }

        /// <summary>Shows the window as a dialog (the real library does it in a DPI-unaware, "blurry scaled" context).</summary>
        public static bool? ShowDialogInBlurryScaledDPIContext(this Window window) => window.ShowDialog();
    }
}
