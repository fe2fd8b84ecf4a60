/*
 * Finds the host's editor window, reports its state, and subclasses it to turn its window messages
 * into .NET events. Every read of Handle asks the editor state for a handle first and falls back
 * to the process's main window. It then attaches the listener to whatever non-zero handle it got,
 * so the events follow the window once anything reads Handle. IsActive, IsVisible and IsMaximized
 * all go through Handle and are false for a zero handle. Dispose detaches the listener.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using SnagitCommonDotNet.Utilities;
using TechSmith.Win32;

namespace EditorDotNet.Utils
{
    /// <summary>
    /// <see cref="IParentWindowWrapper"/> over the host's editor window. The window is the one the host names
    /// (<see cref="EditorStateManager.ParentHandle"/>) or else the host process's main window. Its messages are
    /// watched by subclassing it, which raises the activation, hide, move/size and close events.
    /// </summary>
    public sealed class ParentWindowWrapper : IParentWindowWrapper, IDisposable
    {
        /// <summary>
        /// Win32 message numbers and WM_SIZE wParam values; only these messages raise events.
        /// </summary>
        private const int WM_SIZE = 0x0005;
        private const int WM_ACTIVATE = 0x0006;
        private const int WM_CLOSE = 0x0010;
        private const int WM_SHOWWINDOW = 0x0018;
        private const int WM_WINDOWPOSCHANGED = 0x0047;
        private const int SIZE_MINIMIZED = 1;
        private const int SIZE_MAXIMIZED = 2;

        private readonly EditorStateManager _editorState;
        /// <summary>
        /// The fallback window lookup; the internal constructor lets a caller supply a different
        /// one.
        /// </summary>
        private readonly Func<IntPtr> _findHostWindow;
        /// <summary>
        /// The subclass on the window currently watched; it is replaced when the handle changes.
        /// </summary>
        private HostWindowListener _listener;

        public ParentWindowWrapper(EditorStateManager editorState)
            : this(editorState, HostMainWindow)
        {
        }

        internal ParentWindowWrapper(EditorStateManager editorState, Func<IntPtr> findHostWindow)
        {
            _editorState = editorState;
            _findHostWindow = findHostWindow;
        }

        private static IntPtr HostMainWindow()
        {
            // The Process object is disposed, but the handle is a plain value that outlives it; it
            // is zero when the process has no main window.
            using (var host = Process.GetCurrentProcess())
            {
                return host.MainWindowHandle;
            }
        }

        public event EventHandler<WindowActivatedEventArgs> WindowActivated;
        public event EventHandler WindowHidden;
        public event EventHandler<WindowPositionChangedEventArgs> WindowPositionChanged;
        public event EventHandler<WindowClosingEventArgs> WindowClosing;

        public IntPtr Handle
        {
            get
            {
                // No editor state, or a zero handle from it, means the host has not named a
                // window.
                var handle = _editorState?.ParentHandle ?? IntPtr.Zero;
                if (handle == IntPtr.Zero)
                {
                    handle = _findHostWindow();
                }

                // Reading Handle is what starts listening; until something reads it, no events are
                // raised.
                Listen(handle);
                return handle;
            }
        }

        public bool IsActive
        {
            get
            {
                var handle = Handle;
                return handle != IntPtr.Zero && NativeMethods.GetForegroundWindow() == handle;
            }
        }

        public bool IsVisible
        {
            get
            {
                var handle = Handle;
                return handle != IntPtr.Zero && User32.IsWindowVisible(handle);
            }
        }

        public bool IsMaximized
        {
            get
            {
                var handle = Handle;
                return handle != IntPtr.Zero && User32.IsZoomed(handle);
            }
        }

        /// <summary>
        /// True only when the window is in the foreground, visible and not minimized.
        /// </summary>
        public bool IsWindowForegroundedAndVisible()
        {
            var handle = Handle;
            return handle != IntPtr.Zero
                   && NativeMethods.GetForegroundWindow() == handle
                   && User32.IsWindowVisible(handle)
                   && !User32.IsIconic(handle);
        }

        public void Dispose()
        {
            // ReleaseHandle ends the subclassing, so the window's messages no longer reach
            // OnMessage.
            _listener?.ReleaseHandle();
            _listener = null;
        }

        private void Listen(IntPtr handle)
        {
            // Nothing changes when this window is already watched, or when the handle is zero; in
            // the zero case any previous listener stays attached.
            if (handle == IntPtr.Zero || _listener?.Handle == handle)
            {
                return;
            }

            // Releases the old window before attaching to the new one, so only one window is
            // watched at a time.
            _listener?.ReleaseHandle();
            _listener = new HostWindowListener(this);
            _listener.AssignHandle(handle);
        }

        private void OnMessage(int msg, IntPtr wParam)
        {
            switch (msg)
            {
                case WM_ACTIVATE:
                    // The low word of wParam is 0 on deactivation; for example, wParam 1 or 2
                    // reports the window as active.
                    WindowActivated?.Invoke(this, new WindowActivatedEventArgs((wParam.ToInt64() & 0xFFFF) != 0));
                    break;
                case WM_SHOWWINDOW:
                    // A wParam of 0 means the window is being hidden; being shown raises nothing.
                    if (wParam == IntPtr.Zero)
                    {
                        WindowHidden?.Invoke(this, EventArgs.Empty);
                    }
                    break;
                case WM_SIZE:
                    // The size type gives maximized (2) or minimized (1); a restore (0) reports
                    // neither.
                    WindowPositionChanged?.Invoke(this, new WindowPositionChangedEventArgs(wParam.ToInt64() == SIZE_MAXIMIZED, wParam.ToInt64() == SIZE_MINIMIZED));
                    break;
                case WM_WINDOWPOSCHANGED:
                    // This message carries no size type, so the maximized state is read back from
                    // the window.
                    WindowPositionChanged?.Invoke(this, new WindowPositionChangedEventArgs(IsMaximized));
                    break;
                case WM_CLOSE:
                    // Raised before the host handles WM_CLOSE, because the listener forwards each
                    // message before calling base.WndProc.
                    WindowClosing?.Invoke(this, new WindowClosingEventArgs());
                    break;
            }
        }

        /// <summary>Sees the host window's messages before the host handles them.</summary>
        private sealed class HostWindowListener : NativeWindow
        {
            private readonly ParentWindowWrapper _owner;

            public HostWindowListener(ParentWindowWrapper owner)
            {
                _owner = owner;
            }

            protected override void WndProc(ref Message m)
            {
                // Forwards the message first, then passes it unchanged to the window's own
                // procedure.
                _owner.OnMessage(m.Msg, m.WParam);
                base.WndProc(ref m);
            }
        }
    }
}
