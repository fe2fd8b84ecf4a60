/*
 * Re-anchors a popup to the attached element whenever a button click bubbles up from it. When the
 * popup is already open, it also makes the popup recompute its placement.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
	public class PositionPopupBehavior : Behavior<FrameworkElement>
	{
		public static readonly DependencyProperty PopupProperty = DependencyProperty.Register("Popup", typeof(Popup), typeof(PositionPopupBehavior));

		public Popup Popup
		{
			get { return (Popup)GetValue(PopupProperty); }
			set { SetValue(PopupProperty, value); }
		}

		protected override void OnAttached()
		{
			// AddHandler on ClickEvent catches clicks from any button inside the element, not only
			// from the element itself.
			AssociatedObject.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(AssociatedObjectButtonClick));
		}

		private void AssociatedObjectButtonClick(object sender, RoutedEventArgs e)
		{
			if(Popup == null)
			{
				return;
			}

			Popup.PlacementTarget = AssociatedObject;

			if(Popup.IsOpen)
			{
				// Nudging HorizontalOffset by one and back makes the popup redo its placement
				// against the new target while the offset ends where it started.
				var hCurrentOffset = Popup.HorizontalOffset;
				Popup.HorizontalOffset = (hCurrentOffset + 1);
				Popup.HorizontalOffset = hCurrentOffset;
			}
		}
	}
}
