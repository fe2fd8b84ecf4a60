/*
 * Adds the caption style to a window once it has loaded and its handle exists, then hooks its
 * message loop so that no non-client frame shows. Answering WM_NCCALCSIZE with zero makes the
 * client area fill the whole window. Answering WM_NCHITTEST with HTCLIENT reports every point as
 * client area, so the system does not treat any part of the window as a title bar or sizing
 * border.
 */
using System;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using System.Windows.Interop;

using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Behaviors
{
	public class AllowWindowsAnimationsForBorderlessWindowBehavior : Behavior<Window>
	{
		private const int WM_NCCALCSIZE = 0x0083; // client includes non-client area
		private const int WM_NCCHITTEST = 0x0084;
		private const int HTCAPTION = 0x0002; // Define the title bar of our windows for the system
		private const int HTCLIENT = 0x0001; // Define a client area of our window for the system

		protected override void OnAttached()
		{
			AssociatedObject.Loaded += AssociatedObject_Loaded;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.Loaded -= AssociatedObject_Loaded;
		}

		private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
		{
			var handle = new WindowInteropHelper(AssociatedObject).Handle;

			var val = NativeMethods.GetWindowLong(handle, NativeMethods.GWL_STYLE);
			// OR-ing keeps every existing style bit and only adds the caption bits.
			NativeMethods.SetWindowLong(handle, NativeMethods.GWL_STYLE, val | NativeMethods.WS_CAPTION);

			var source = HwndSource.FromHwnd(handle);
			if(source != null)
			{
				source.AddHook(WndProc);
			}
		}

		private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			switch(msg)
			{
				case WM_NCCALCSIZE:
					handled = true;
					return IntPtr.Zero;

				case WM_NCCHITTEST:
					handled = true;
					return (IntPtr)HTCLIENT;

				// Other messages are not marked handled, so WPF processes them as usual.
				default:
					return IntPtr.Zero;
			}
		}
	}
}
