using System;
using EditorDotNet.Utils;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// The host's editor window, which owns the .NET dialogs and popups: its handle, its state and its events.
    /// Declared here beside its event arguments; the callers know it under SnagitCommonDotNet.Utilities.
    /// </summary>
    public interface IParentWindowWrapper : IForegroundStateProvider
    {
        IntPtr Handle { get; }
        bool IsActive { get; }
        bool IsVisible { get; }
        bool IsMaximized { get; }

        event EventHandler<WindowActivatedEventArgs> WindowActivated;
        event EventHandler WindowHidden;
        event EventHandler<WindowPositionChangedEventArgs> WindowPositionChanged;
        event EventHandler<WindowClosingEventArgs> WindowClosing;
    }
}
