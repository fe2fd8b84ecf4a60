/*
 * Removes the maximize box from an attached window by clearing WS_MAXIMIZEBOX in its Win32 style
 * once the window handle exists.
 */
using System;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using System.Windows.Interop;
using System.Windows.Shell;
using TechSmith.Win32;

namespace SnagitCommonDotNet.Behaviors
{
    public class DisableWindowMaximizeBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            AssociatedObject.SourceInitialized += AssociatedObject_SourceInitialized;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SourceInitialized -= AssociatedObject_SourceInitialized;
        }

        private void AssociatedObject_SourceInitialized(object sender, EventArgs e)
        {
            // SourceInitialized is the first point where the window handle exists, so the style
            // cannot be edited any earlier.
            IntPtr handle = new WindowInteropHelper(AssociatedObject).Handle;

            int ws = User32.GetWindowLong(handle, WindowLongIndex.GWL_STYLE);
            // Clears only the maximize-box bit and keeps every other style bit as it was.
            ws = ws & ~(int)WindowStyles.WS_MAXIMIZEBOX;
            User32.SetWindowLong(handle, WindowLongIndex.GWL_STYLE, ws);

            // This MUST be done here to make the maximize button go away
            var chrome = WindowChrome.GetWindowChrome(AssociatedObject);
            // Detaching and reattaching the same WindowChrome object makes it apply again against
            // the changed style; a window without WindowChrome skips this step.
            if (chrome != null)
            {
                WindowChrome.SetWindowChrome(AssociatedObject, null);
                WindowChrome.SetWindowChrome(AssociatedObject, chrome);
            }
        }
    }
}
