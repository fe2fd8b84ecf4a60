/*
 * Marks the attached window as a tool window through ExtendedWindowStylesHelper.SetToolWindow, and
 * does so on Loaded, when the window handle exists.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

using WPFCommonControls.Utilities;

namespace SnagitCommonDotNet.Behaviors
{
	public class HideFromTaskSwitcherWindowBehavior : Behavior<Window>
	{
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
			ExtendedWindowStylesHelper.SetToolWindow(AssociatedObject, true);
		}
	}
}
