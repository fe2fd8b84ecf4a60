using System;
using System.Windows;
using System.Windows.Interop;

namespace SnagitCommonDotNet.Controls
{
    /// <summary>
    /// The base of the product's dialogs that a native host window owns: shows them over the host's window handle.
    /// (Written for the editor's dialogs, which derive from it in code and XAML, assembly=SnagitCommonDotNet.)
    /// </summary>
    public class CommonWindow : Window
    {
        public CommonWindow()
        {
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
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
            if (owner != IntPtr.Zero)
            {
                new WindowInteropHelper(this).Owner = owner;
            }
        }
    }
}
