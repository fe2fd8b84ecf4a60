/*
 * Defines an attached CornerRadius property that any UI element can carry, defaulting to zero
 * radius, so control templates can read a corner radius set on the element.
 */
using System.Windows;

namespace SnagitCommonDotNet.Utilities
{
	public static class TemplateUtilities
	{
		public static readonly DependencyProperty CornerRadiusProperty =
			DependencyProperty.RegisterAttached("CornerRadius",
				typeof(CornerRadius),
				typeof(TemplateUtilities),
				new PropertyMetadata(new CornerRadius()));

		public static void SetCornerRadius(UIElement element, CornerRadius value)
		{
			element.SetValue(CornerRadiusProperty, value);
		}

		public static CornerRadius GetCornerRadius(UIElement element)
		{
			return (CornerRadius) element.GetValue(CornerRadiusProperty);
		}
	}
}
