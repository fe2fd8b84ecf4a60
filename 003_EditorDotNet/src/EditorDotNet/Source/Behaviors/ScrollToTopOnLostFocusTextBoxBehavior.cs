using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EditorDotNet.Behaviors
{
	internal sealed class ScrollToTopOnLostFocusTextBoxBehavior : Behavior<TextBox>
	{
		protected override void OnAttached()
		{
			AssociatedObject.LostFocus += AssociatedObject_LostFocus;
			AssociatedObject.LostKeyboardFocus += AssociatedObject_LostKeyboardFocus;
			base.OnAttached();
		}

		protected override void OnDetaching()
		{
			AssociatedObject.LostFocus -= AssociatedObject_LostFocus;
			AssociatedObject.LostKeyboardFocus -= AssociatedObject_LostKeyboardFocus;
			base.OnDetaching();
		}

		private void AssociatedObject_LostFocus(object sender, RoutedEventArgs e)
		{
			ScrollToTop();
		}

		private void AssociatedObject_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			ScrollToTop();
		}

		//ATR Resolution: Switching to BeginInvoke() in ScrollToHome prevents the dispatcher from getting locked up when the
		//textbox is populated with longer text.  A focus issue in WPF will cause InvalidOperationExceptions
		//to be thrown when working with text entries.  This should improve the reliability of the entry, by reducing the likelihood of
		//WPF exceptions taking place for paths.
		private void ScrollToTop()
		{
			Dispatcher?.BeginInvoke(
				(System.Action) delegate { AssociatedObject?.ScrollToHome(); }
			);
		}
	}
}
