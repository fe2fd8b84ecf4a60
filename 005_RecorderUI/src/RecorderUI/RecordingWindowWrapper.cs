/*
 * Wraps a RecordingWindow and builds a replacement whenever AllowsTransparency changes, because
 * WPF does not allow that property to change once a window has been shown. The setter only marks a
 * pending rebuild. The next Show or DataContext assignment creates the new window, moves the owned
 * windows and custom resources over, closes the old window, and shows the new one if the old one
 * was visible. Closed reports the close of whichever window is current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using TechSmith.Win32;

namespace RecorderUI
{
    public class RecordingWindowWrapper : IRecordingWindow
    {
        /// <summary>
        /// Extended window style bit that makes a window transparent to mouse hit testing. It is
        /// OR-ed into the existing style rather than replacing it.
        /// </summary>
        private const int WS_EX_TRANSPARENT = 0x00000020;

        private RecordingWindow _recordingWindow;
        private bool _allowsTransparency;
        /// <summary>
        /// Set by the AllowsTransparency setter and cleared by RecreateWindowIfNecessary. If the
        /// value flips and then flips back before the next Show, the flag stays set and the window
        /// is still rebuilt, with its original setting.
        /// </summary>
        private bool _pendingTransparencyUpdate;
        private ResourceDictionary _customResources;
        /// <summary>
        /// Read only during a rebuild, so changing it has no effect on a window that already
        /// exists.
        /// </summary>
        public bool ClickThruIfTransparent { get; set; } = true;

        public RecordingWindowWrapper()
        {
            _recordingWindow = new RecordingWindow();
            // The field starts false, so the first window is always opaque. A true value takes
            // effect only through a rebuild.
            _recordingWindow.AllowsTransparency = _allowsTransparency;
            _recordingWindow.MouseUp += WindowMouseUp;
            _recordingWindow.Closed += OnWindowClosed;
        }

        public bool AllowsTransparency
        {
            get { return _allowsTransparency; }
            set
            {
                // Only a real change marks a rebuild. Assigning the current value leaves the
                // window alone.
                if (_allowsTransparency != value)
                {
                    _allowsTransparency = value;
                    _pendingTransparencyUpdate = true;
                }
            }
        }

        public ResourceDictionary CustomResources
        {
            get { return _customResources; }
            set
            {
                _customResources = value;
                // Applied to the current window at once if it has a holder, and kept in the field
                // so a rebuilt window receives the same dictionary.
                if (_recordingWindow?.CustomResourceHolder != null)
                    _recordingWindow.CustomResourceHolder.Resources = value;
            }
        }

        private bool RecreateWindowIfNecessary()
        {
            if (_pendingTransparencyUpdate)
            {
                _pendingTransparencyUpdate = false;

                var newRecordingWindow = new RecordingWindow();
                newRecordingWindow.MouseUp += WindowMouseUp;
                newRecordingWindow.Closed += OnWindowClosed;
                newRecordingWindow.AllowsTransparency = _allowsTransparency;
                // Captured before the old window is closed, so the caller can decide whether to
                // show the replacement.
                bool wasVisible = _recordingWindow.Visibility == Visibility.Visible;

                if (newRecordingWindow.CustomResourceHolder != null)
                    newRecordingWindow.CustomResourceHolder.Resources = _customResources;

                // Copied into a list first, because clearing Owner removes each window from
                // OwnedWindows while that collection is being walked.
                List<Window> ownedWindows = new List<Window>(_recordingWindow.OwnedWindows.Cast<Window>());
                // Detached before the old window closes, since WPF closes a window's owned windows
                // along with it.
                ownedWindows.ForEach(child => child.Owner = null);
                // Owner can only be set to a window that has been shown, so reattachment waits for
                // Loaded. Clearing the list makes any later Loaded a no-op.
                newRecordingWindow.Loaded += (sender, args) =>
                {
                    ownedWindows.ForEach(c => c.Owner = newRecordingWindow);
                    ownedWindows.Clear();
                };

                // The handlers are removed before Close, so the old window's Closed event does not
                // raise this wrapper's Closed in the middle of a swap.
                _recordingWindow.MouseUp -= WindowMouseUp;
                _recordingWindow.Closed -= OnWindowClosed;
                _recordingWindow.Close();

                // Hooked on SourceInitialized because the window's HWND exists only from that
                // point on.
                if (_allowsTransparency && ClickThruIfTransparent)
                    newRecordingWindow.SourceInitialized += WindowSourceInitialized;

                _recordingWindow = newRecordingWindow;
                // True only when a rebuild happened and the old window was visible. DataContext
                // uses this to decide whether to show the new window.
                return wasVisible;
            }

            return false;
        }

        private void WindowSourceInitialized(object sender, EventArgs e)
        {
            var window = sender as Window;
            if (window == null)
                return;

            // Unsubscribes so the style change is applied once per window.
            window.SourceInitialized -= WindowSourceInitialized;

            var source = new WindowInteropHelper(window).Handle;
            // Keeps the existing extended style bits and adds WS_EX_TRANSPARENT, so clicks fall
            // through the transparent window to whatever lies beneath.
            int exStyle = User32.GetWindowLong(source, WindowLongIndex.GWL_EXSTYLE);
            User32.SetWindowLong(source, WindowLongIndex.GWL_EXSTYLE, exStyle | WS_EX_TRANSPARENT);
        }

        private void WindowMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs mouseButtonEventArgs)
        {
            // Ignores the click when there is no current window or it owns no windows.
            if (_recordingWindow == null || _recordingWindow.OwnedWindows.Count < 1)
                return;

            // Activates the first owned window, so a click on the recording window hands focus to
            // it.
            var recWindow = _recordingWindow.OwnedWindows[0];
            recWindow?.Activate();
        }

        public object DataContext
        {
            get { return _recordingWindow.DataContext; }
            set
            {
                // Rebuilds first so the context lands on the window that will remain. The new
                // window is shown only if the window it replaced was visible.
                bool show = RecreateWindowIfNecessary();
                _recordingWindow.DataContext = value;
                if (show)
                    _recordingWindow.Show();
            }
        }

        public Window GetWindow()
        {
            return _recordingWindow;
        }

        public void Close()
        {
            _recordingWindow.Close();
        }

        public void Show()
        {
            // Rebuilds if needed, then shows the current window whatever the rebuild returned.
            RecreateWindowIfNecessary();
            _recordingWindow.Show();
        }

        private void OnWindowClosed(object sender, EventArgs args)
        {
            // Raised with the wrapper as sender. After a swap, only the current window's close
            // reaches here.
            Closed?.Invoke(this, args);
        }

        public event EventHandler Closed;
    }
}
