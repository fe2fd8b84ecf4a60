/*
 * Hosts a native child window in the WPF tree so code outside WPF can draw an effect preview into
 * it. BuildWindowCore creates a visible "Static" child window sized from the preview constants
 * converted to pixels. It stores the handle in the static PreviewHwnd and raises the static loaded
 * event before returning the handle. WndProc copies WM_SIZE dimensions back into the element's
 * Width and Height. PreviewHwnd is shared by every instance, so each build overwrites it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using SnagitCommonDotNet.Utilities;
using TechSmith.Win32;

namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// A control that hosts a window containing the effect preview.
    /// </summary>
    public class EffectPreviewHost : HwndHost
    {
        public const double PreviewHeight = 138.0;
        public const double PreviewWidth = 230.0;

        public delegate void EffectPreviewHostLoadedHandler(object sender, EffectHostLoadedEventArgs e);

        public static event EffectPreviewHostLoadedHandler EffectPreviewHostLoaded;

        /// <summary>
        /// There is extra legacy code that needs to access the old preview window through this member, as the original 
        /// preview window was a WinForms control. 
        /// </summary>
        public static IntPtr PreviewHwnd { get; private set; }

        public static Thickness PreviewMargin = new Thickness(0.0, 10.0, 0.0, PreviewHeight);

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            PreviewHwnd = NativeMethods.CreateWindowEx(
                0, "Static", "", WS_CHILD | WS_VISIBLE | WS_CLIPCHILDREN, 
                0, 0, (int)ScaleUI.ConvertPointToPixelX(PreviewWidth), (int)ScaleUI.ConvertPointToPixelY(PreviewHeight),
                hwndParent.Handle, (IntPtr)HOST_ID, IntPtr.Zero,0);

            // Raised after PreviewHwnd is set, so handlers can already use the handle;
            // EffectToPreview is null when the DataContext is not EffectSettings.
            EffectPreviewHostLoaded?.Invoke(this, new EffectHostLoadedEventArgs(DataContext as EffectSettings));

            return new HandleRef(this, PreviewHwnd);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            NativeMethods.DestroyWindow(hwnd.Handle);
        }

        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SIZE)
            {
                // The loword of the lparam has the width,while
                // the hiword has the height.
                uint dwSize = (uint)((IntPtr.Size == 8) ? lParam.ToInt64() : lParam.ToInt32());
                // Casting to Int16 keeps only the low 16 bits. For example, an lParam of
                // 0x008A00E6 gives a width of 230 pixels and a height of 138 pixels, each then
                // converted to points.
                Width = ScaleUI.ConvertPixelToPointX((Int16)dwSize);
                Height = ScaleUI.ConvertPixelToPointY((Int16)(dwSize >> 16));
            }

            // The message is left unhandled so default window processing still runs.
            handled = false;
            return IntPtr.Zero;
        }

        #region Constants

        private const int WS_CHILD = 0x40000000;
        private const int WS_VISIBLE = 0x10000000;
        private const int HOST_ID = 0x00000002;
        private const int WS_CLIPCHILDREN = 0x02000000;
        private const int WM_SIZE = 5;

        #endregion
    }

    #region EffectHostLoaded Event Args

    public class EffectHostLoadedEventArgs : EventArgs
    {
        public EffectHostLoadedEventArgs(EffectSettings effectToPreview)
        {
            this.EffectToPreview = effectToPreview;
        }

        public EffectSettings EffectToPreview
        {
            get;
            private set;
        }
    }
    #endregion
}
