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

        public WindowPositionChangedEventArgs(bool isMaximized, bool isMinimized)
            : this(isMaximized)
        {
            IsMinimized = isMinimized;
        }

        public bool IsMinimized { get; private set; }
    }
}
