using System;
using TechSmith.Win32;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// The window of the host that dialogs and plug-ins parent to (a container singleton; the host sets Handle).
    /// </summary>
    public class ParentHandleProvider
    {
        public IntPtr Handle { get; set; }

        /// <summary>Whether the parent window is maximized (then child windows center on the screen).</summary>
        public bool IsMaximized => Handle != IntPtr.Zero && User32.IsZoomed(Handle);
    }
}
