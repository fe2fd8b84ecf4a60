using System;
using System.Windows;
using TechSmith.DependencyInjection;
using SnagitCommonDotNet.Utilities;


namespace EditorDotNet.Utils
{
    public class WindowPositionChangedEventArgs : EventArgs
    {
        public bool IsMaximized { get; private set; }

        /// <summary>The window was minimised (WM_SIZE with SIZE_MINIMIZED).</summary>
        public bool IsMinimized { get; set; }


        public WindowPositionChangedEventArgs(bool isMaximized)
        {
            IsMaximized = isMaximized;
        }
    }
}
