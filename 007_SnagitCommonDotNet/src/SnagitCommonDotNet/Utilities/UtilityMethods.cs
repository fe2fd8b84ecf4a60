using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>The resolution of a visual, in dots per inch.</summary>
    public struct VisualDpi
    {
        public VisualDpi(double dpiX, double dpiY)
        {
            DpiX = dpiX;
            DpiY = dpiY;
        }

        public double DpiX { get; }
        public double DpiY { get; }
    }

    public static class UtilityMethods
    {
        /// <summary>
        /// Runs the action on the UI thread. keepModal: wait for it (a modal dialog shown from a worker thread
        /// stays modal to the caller); otherwise queue it. Runs in place when already on the UI thread or when
        /// there is no WPF application.
        /// </summary>
        public static void CallOnUIThread(Action action, bool keepModal = false)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else if (keepModal)
            {
                dispatcher.Invoke(action);
            }
            else
            {
                dispatcher.BeginInvoke(action);
            }
        }

        public static VisualDpi GetDpiOfVisual(Visual visual)
        {
            var source = PresentationSource.FromVisual(visual);
            var matrix = source?.CompositionTarget?.TransformToDevice ?? Matrix.Identity;
            return new VisualDpi(96.0 * matrix.M11, 96.0 * matrix.M22);
        }

        /// <summary>A bitmap of the element as it is drawn now, at the given resolution.</summary>
        public static ImageSource RenderVisualAsBitmap(FrameworkElement element, double dpiX, double dpiY)
        {
            var width = (int)Math.Ceiling(Math.Max(1.0, element.ActualWidth) * dpiX / 96.0);
            var height = (int)Math.Ceiling(Math.Max(1.0, element.ActualHeight) * dpiY / 96.0);
            var bitmap = new RenderTargetBitmap(width, height, dpiX, dpiY, PixelFormats.Pbgra32);
            bitmap.Render(element);
            bitmap.Freeze();
            return bitmap;
        }
    }
}
