/*
 * Loops an attached MediaElement: when playback ends it moves back near the start, and when media
 * opens the element takes keyboard focus. The handlers are added on attach and removed on detach.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace EditorDotNet.Onboarding
{
    internal sealed class MediaElementLoopBehavior : Behavior<MediaElement>
    {
        protected override void OnAttached()
        {
            AssociatedObject.MediaOpened += AssociatedObjectMediaOpened;
            AssociatedObject.MediaEnded += AssociatedObjectMediaEnded;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MediaOpened -= AssociatedObjectMediaOpened;
            AssociatedObject.MediaEnded -= AssociatedObjectMediaEnded;
        }

        private void AssociatedObjectMediaOpened(object sender, RoutedEventArgs e)
        {
            AssociatedObject.Focus();
        }

        private void AssociatedObjectMediaEnded(object sender, RoutedEventArgs e)
        {
            // Only the position is reset here and Play is never called, so the loop depends on the
            // element's existing playback state.
            AssociatedObject.Position = TimeSpan.FromMilliseconds(1);
        }
    }
}
