using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
    public class UpdatePositionOnUpdateLayoutPopupBehavior : Behavior<Popup>
    {
        private Point _oldLocation;

        protected override void OnAttached()
        {
            AssociatedObject.PlacementTarget.LayoutUpdated += OnPlacementTargetLayoutUpdated;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PlacementTarget.LayoutUpdated -= OnPlacementTargetLayoutUpdated;
            base.OnDetaching();
        }

        private void OnPlacementTargetLayoutUpdated(object sender, EventArgs eventArgs)
        {
            // If the placement target is not attached to source, then don't attempt to update position.
            // If you do attempt to update position while placement target is not attached to source,
            // then you will crash.
            if (PresentationSource.FromVisual(AssociatedObject.PlacementTarget) == null) return;

            Point newLocation = AssociatedObject.PlacementTarget.PointToScreen(new Point(0, 0));
            if (_oldLocation != newLocation)
            {
                AssociatedObject.HorizontalOffset += 1;
                AssociatedObject.HorizontalOffset -= 1;
                _oldLocation = newLocation;
            }
        }
    }
}
