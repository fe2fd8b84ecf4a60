/*
 * When the attached toggle button is checked, brings it into view and re-anchors the popup to it,
 * nudging the popup's horizontal offset so the popup recomputes its position.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
	public class SetPopupPositionOnCheckedBehavior : Behavior<ToggleButton>
	{
		public static readonly DependencyProperty PopupProperty = DependencyProperty.Register("Popup", typeof(Popup), typeof(SetPopupPositionOnCheckedBehavior));
		/// <summary>
		/// Holds the button from attach time, so detaching unsubscribes from the same instance.
		/// </summary>
		private ToggleButton _attachedButton;

		public Popup Popup
		{
			get { return (Popup)GetValue(PopupProperty); }
			set { SetValue(PopupProperty, value); }
		}

		protected override void OnAttached()
		{
			_attachedButton = AssociatedObject;
			_attachedButton.Checked += OnAttachedButtonChecked;
			base.OnAttached();
		}

		protected override void OnDetaching()
		{
			_attachedButton.Checked -= OnAttachedButtonChecked;
			base.OnDetaching();
		}

		private void OnAttachedButtonChecked(object sender, RoutedEventArgs routedEventArgs)
		{
			AssociatedObject.BringIntoView();

			// Popup must be set before the button is checked.
			Popup.PlacementTarget = _attachedButton;
			// Moving the offset down by one and back leaves its value unchanged, but the change
			// makes the popup redo its placement against the new target.
			Popup.HorizontalOffset -= 1.0;
			Popup.HorizontalOffset += 1.0;
		}
	}
}
