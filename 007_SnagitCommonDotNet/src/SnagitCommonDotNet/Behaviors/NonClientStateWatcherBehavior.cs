/*
 * Copies a window's active state into the attached IsActive property by watching WM_NCACTIVATE in
 * its message loop, which is hooked once the window has loaded and has a handle. Bindings can then
 * read IsActive on the window.
 */
using System;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using System.Windows.Interop;

namespace SnagitCommonDotNet.Behaviors
{
	public class NonClientStateWatcherBehavior : Behavior<Window>
	{
		private const int WM_NCACTIVATE = 0x0086;

		/// <summary>
		/// Defaults to true, so a window reads as active until the first WM_NCACTIVATE arrives.
		/// </summary>
		public static readonly DependencyProperty IsActiveProperty = DependencyProperty.RegisterAttached("IsActive", typeof(bool), typeof(NonClientStateWatcherBehavior), new FrameworkPropertyMetadata(true));

		public static bool GetIsActive(DependencyObject d)
		{
			return (bool)d.GetValue(IsActiveProperty);
		}

		public static void SetIsActive(DependencyObject d, bool value)
		{
			d.SetValue(IsActiveProperty, value);
		}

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
			var source = HwndSource.FromHwnd(new WindowInteropHelper(AssociatedObject).Handle);
			if(source != null)
			{
				source.AddHook(WndProc);
			}
		}

		private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			if(msg == WM_NCACTIVATE)
			{
				// A wParam of 1 sets true; any other value, including 0, sets false.
				AssociatedObject.SetValue(IsActiveProperty, wParam.ToInt32() == 1);
			}

			// The message is never marked handled, so default processing still runs.
			return IntPtr.Zero;
		}
	}
}
