/*
 * Holds a single resolution value for the image resolution effect, starting from the horizontal
 * DPI of the desktop device context when the settings object is created.
 */
using System;

namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        [Serializable]
        public class EffectSettingsImageResolution : EffectSettings
        {
            /// <summary>
            /// The initializer runs on every construction, so each new instance queries the screen
            /// rather than using a fixed default.
            /// </summary>
            private int _resolution = GetCurrentScreenDpi();

            public int Resolution
            {
                get { return _resolution; }
                set { SetProperty(ref _resolution, value); }
            }

            /// <summary>
            /// Gets the current screen dpi.
            /// </summary>
            /// <returns>int.</returns>
            private static int GetCurrentScreenDpi()
            {
                var hWnd = TechSmith.Win32.User32.GetDesktopWindow();
                var hdc = TechSmith.Win32.User32.GetDC(hWnd);
                // LOGPIXELSX gives the logical pixels per inch along the screen's width.
                var dpi = TechSmith.Win32.GDI32.GetDeviceCaps(
                    hdc, TechSmith.Win32.GDI32.DeviceCap.LOGPIXELSX);
                // The device context obtained above is released before returning, so each call
                // leaves no DC held.
                TechSmith.Win32.User32.ReleaseDC(hWnd, hdc);
                return dpi;
            }
        }
    }
}
