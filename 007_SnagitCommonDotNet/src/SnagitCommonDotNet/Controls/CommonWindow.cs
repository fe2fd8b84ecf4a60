using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;

namespace SnagitCommonDotNet.Controls
{
    /// <summary>
    /// The base of the product's dialogs that a native host window owns: shows them over the host's window handle.
    /// The editor's dialogs derive from it in code and XAML (assembly=SnagitCommonDotNet).
    /// </summary>
    public class CommonWindow : Window
    {
        public CommonWindow()
        {
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnButtonClick));
        }

        /// <summary>The default button (IsDefault) of a modal dialog accepts it (as IsCancel cancels it).</summary>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // Handles only plain default buttons. A click that is already handled, or a button
            // bound to a Command, is left to that handler.
            if (e.OriginalSource is Button button && button.IsDefault && !e.Handled && button.Command == null)
            {
                try
                {
                    // Setting DialogResult on a modal window also closes it.
                    DialogResult = true;
                }
                catch (InvalidOperationException)
                {
                    // Not shown modally: nothing to accept.
                }
            }
        }

        /// <summary>Shows the window, owned by the native window <paramref name="owner"/>.</summary>
        public void Show(IntPtr owner)
        {
            SetOwner(owner);
            Show();
        }

        /// <summary>Shows the window modally, owned by the native window <paramref name="owner"/>.</summary>
        public bool? ShowDialog(IntPtr owner)
        {
            SetOwner(owner);
            return ShowDialog();
        }

        private void SetOwner(IntPtr owner)
        {
            // A zero handle leaves the window without an owner.
            if (owner != IntPtr.Zero)
            {
                // The owner is set as a native handle through WindowInteropHelper, since the Owner
                // property takes only a WPF Window.
                new WindowInteropHelper(this).Owner = owner;
            }
        }
    }
}
