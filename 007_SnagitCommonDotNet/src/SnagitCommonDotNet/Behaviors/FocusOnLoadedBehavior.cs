/*
 * Gives the attached element focus each time its Loaded event fires, which is when the element has
 * joined the visual tree.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
	public class FocusOnLoadedBehavior : Behavior<FrameworkElement>
	{
		protected override void OnAttached()
		{
			AssociatedObject.Loaded += OnLoaded;
			base.OnAttached();
		}

		protected override void OnDetaching()
		{
			AssociatedObject.Loaded -= OnLoaded;
			base.OnDetaching();
		}

		private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
		{
			AssociatedObject.Focus();
		}
	}
}
