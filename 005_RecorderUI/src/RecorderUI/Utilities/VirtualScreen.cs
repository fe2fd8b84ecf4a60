using System.Windows;

namespace RecorderUI.Utilities
{
    /// <summary>
    /// The rectangle that covers every monitor, in device-independent units (1/96th inch per unit).
    /// </summary>
    public class VirtualScreen : IVirtualScreen
    {
        public static double Top => SystemParameters.VirtualScreenTop;

        public static double Left => SystemParameters.VirtualScreenLeft;

        public static double Width => SystemParameters.VirtualScreenWidth;

        public static double Height => SystemParameters.VirtualScreenHeight;

        public Rect GetRect()
        {
            // Left and Top are negative when a monitor lies left of or above the primary one.
            return new Rect(Left, Top, Width, Height);
        }
    }
}
