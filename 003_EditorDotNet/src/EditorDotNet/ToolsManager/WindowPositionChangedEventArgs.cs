/*
 * Event data for a window position change, carrying the maximized and minimized states; both are
 * fixed once the constructor sets them.
 */
using System;
using System.Windows;
using TechSmith.DependencyInjection;
using SnagitCommonDotNet.Utilities;


namespace EditorDotNet.Utils
{
    public class WindowPositionChangedEventArgs : EventArgs
    {
        public bool IsMaximized { get; private set; }


        public WindowPositionChangedEventArgs(bool isMaximized)
        {
            IsMaximized = isMaximized;
        }

        /// <summary>The host window was minimized (popups over it hide until it comes back).</summary>
        public bool IsMinimized { get; private set; }

        /// <summary>
        /// Chains to the one-argument constructor to set IsMaximized; calling that constructor
        /// alone leaves IsMinimized false.
        /// </summary>
        public WindowPositionChangedEventArgs(bool isMaximized, bool isMinimized)
            : this(isMaximized)
        {
            IsMinimized = isMinimized;
        }
    }
}
