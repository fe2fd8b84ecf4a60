/*
 * Shows an operation's progress in a small WPF window owned by the host's window. Show builds a
 * new window and closes any earlier one, UpdateProgressPercent moves and hides the bar and closes
 * the window when the work is done, and IsProgressCanceled reports whether the user pressed
 * Cancel. The outer class and the window share two pieces of state: the _window reference, which
 * is cleared on close, and the _canceled flag, which the window's cancel callback sets.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using SnagitCommonDotNet.Progress;
using SnagitCommonDotNet.Utilities;

namespace EditorDotNet.Utils.DeepLink
{
    /// <summary>
    /// <see cref="IProgressBar"/> as a small window over the editor: a title, a message, a bar and a cancel button.
    /// The window is made on the first Show, so resolving this class needs no WPF.
    /// </summary>
    public sealed class AssetStoreProgressBar : IProgressBar
    {
        private readonly IParentWindowWrapper _parentWindow;
        private IProgressView _window; // the window, seen through an interface so that this class loads without WPF
        /// <summary>
        /// Set only by the cancel callback built in Show and cleared again by the next Show;
        /// callers poll it through IsProgressCanceled.
        /// </summary>
        private bool _canceled;

        public AssetStoreProgressBar(IParentWindowWrapper parentWindow)
        {
            _parentWindow = parentWindow;
        }

        public void Show(IProgressBarController controller, string title, bool isDeterminate, string message,
                         bool showMessage, bool canCancel, bool topmost, bool showPercent, bool centerOnOwner, bool closeWhenDone)
        {
            // Cleared first so that a cancel from an earlier run does not carry over into this
            // one.
            _canceled = false;
            // Only one window is tracked at a time; closing the old one runs its Closed handler,
            // which clears _window before the new window is assigned.
            _window?.Close();
            // When showMessage is false the message is passed as null, so the window leaves out
            // its text block.
            var window = new ProgressWindow(title, showMessage ? message : null, canCancel, () =>
            {
                _canceled = true;
                controller?.ProgressCanceled();
            })
            {
                Topmost = topmost,
                CloseWhenDone = closeWhenDone,
                WindowStartupLocation = centerOnOwner ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen
            };

            // With no parent wrapper, or with a zero handle, the window stays unowned.
            var owner = _parentWindow?.Handle ?? IntPtr.Zero;
            if (owner != IntPtr.Zero)
            {
                new WindowInteropHelper(window).Owner = owner;
            }

            // The reference is cleared only if this window is still the current one, so an older
            // window closing late cannot drop a newer one.
            window.Closed += (s, e) =>
            {
                if (ReferenceEquals(_window, window))
                {
                    _window = null;
                }
            };
            window.Show();
            _window = window;
        }

        public void UpdateProgressPercent(int percent, bool visible, bool done)
        {
            // Updates that arrive before Show, or after the window has closed, are ignored.
            if (_window == null)
            {
                return;
            }

            _window.SetPercent(percent);
            _window.SetVisible(visible);
            // With CloseWhenDone false, a finished window stays open at its last percent until the
            // user closes it or Show runs again.
            if (done && _window.CloseWhenDone)
            {
                _window.Close();
                _window = null;
            }
        }

        public bool IsProgressCanceled()
        {
            return _canceled;
        }

        private interface IProgressView
        {
            bool CloseWhenDone { get; }
            void SetPercent(int percent);
            void SetVisible(bool visible);
            void Close();
        }

        private sealed class ProgressWindow : Window, IProgressView
        {
            /// <summary>
            /// The 0–100 range matches the clamp in SetPercent.
            /// </summary>
            private readonly ProgressBar _bar = new ProgressBar { Minimum = 0, Maximum = 100, Height = 16, Margin = new Thickness(0, 8, 0, 8) };
            private readonly Action _cancel;

            public ProgressWindow(string title, string message, bool canCancel, Action cancel)
            {
                _cancel = cancel;
                Title = title;
                Width = 360;
                SizeToContent = SizeToContent.Height;
                ResizeMode = ResizeMode.NoResize;
                ShowInTaskbar = false;

                var panel = new StackPanel { Margin = new Thickness(12) };
                if (!string.IsNullOrEmpty(message))
                {
                    panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap });
                }

                panel.Children.Add(_bar);
                if (canCancel)
                {
                    var cancelButton = new Button { Content = SnagitCommonDotNetRes.Resources.CancelButtonText, HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 80 };
                    cancelButton.Click += (s, e) =>
                    {
                        // The callback runs first, so the flag is set and the controller is told
                        // before Close fires the Closed handler.
                        _cancel();
                        Close();
                    };
                    panel.Children.Add(cancelButton);
                }

                Content = panel;
            }

            public bool CloseWhenDone { get; set; }

            public void SetPercent(int percent)
            {
                // Out-of-range values are clamped: 130 shows as 100 and -5 shows as 0.
                _bar.Value = Math.Max(0, Math.Min(100, percent));
            }

            public void SetVisible(bool visible)
            {
                // Hidden keeps the window tracked, so a later call with visible set to true shows
                // it again.
                Visibility = visible ? Visibility.Visible : Visibility.Hidden;
            }
        }
    }
}
