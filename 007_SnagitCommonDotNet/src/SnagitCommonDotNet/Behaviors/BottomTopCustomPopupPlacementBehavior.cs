/*
 * Attaches to a WPF Popup and switches it to custom placement that centers it horizontally on its
 * target, preferring below the target and falling back to above. OnAttached saves the old
 * placement and subscribes the callback, and OnDetaching restores both.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
    public class BottomTopCustomPopupPlacementBehavior : Behavior<Popup>
    {
        private PlacementMode _oldPlacement;

        protected override void OnAttached()
        {
            _oldPlacement = AssociatedObject.Placement;
            AssociatedObject.Placement = PlacementMode.Custom;

            AssociatedObject.CustomPopupPlacementCallback += CustomPopupPlacementCallback;

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Placement = _oldPlacement;
            AssociatedObject.CustomPopupPlacementCallback -= CustomPopupPlacementCallback;

            base.OnDetaching();
        }

        private CustomPopupPlacement[] CustomPopupPlacementCallback(Size popupSize, Size targetSize, Point offset)
        {
            // Centers horizontally: a 100-wide target and a 40-wide popup give x = 50 - 20 = 30.
            var x = targetSize.Width/2 - popupSize.Width/2;
            // The first entry sits below the target and the second above it, both shifted away
            // from it by offset.Y.
            return new[]
            {
                new CustomPopupPlacement(new Point(x, targetSize.Height + offset.Y), PopupPrimaryAxis.Vertical),
                new CustomPopupPlacement(new Point(x, -(popupSize.Height + offset.Y)), PopupPrimaryAxis.Vertical)
            };
        }
    }
}
