/*
 * Shows or collapses an element once, at attach time, by comparing a stored boolean setting with
 * VisibleValue; later changes to the setting are not picked up.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

using SnagitCommonDotNet.Registry;

namespace SnagitCommonDotNet.Behaviors
{
	public class RegistryConfigVisibilityBehavior : Behavior<UIElement>
	{
		public RegistryConfigVisibilityBehavior()
		{
			// With the default of true the element is visible when the setting is true; setting
			// VisibleValue to false inverts this.
			VisibleValue = true;
		}

		public BoolItem RegistryItem { get; set; }

		public bool VisibleValue { get; set; }

		protected override void OnAttached()
		{
			var isVisible = RegistryConfig.GetValue(RegistryItem) == VisibleValue;
			AssociatedObject.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
		}
	}
}
