/*
 * Makes a MediaElement loop by rewinding its Position to zero whenever MediaEnded fires.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace RecorderUI.Behaviors
{
    public class MediaElementLoopingBehavior : Behavior<MediaElement>
    {
        protected override void OnAttached()
        {
            // Subscribing without a null check requires AssociatedObject to be set when the
            // behavior attaches, and the same holds in OnDetaching.
            AssociatedObject.MediaEnded += MediaEnded;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MediaEnded -= MediaEnded;
        }

        private void MediaEnded(object sender, System.EventArgs e)
        {
            if (AssociatedObject == null) { return; }
            AssociatedObject.Position = System.TimeSpan.Zero;
        }
    }
}
