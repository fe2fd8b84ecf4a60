/*
 * Drives a MediaElement from a bindable IsPlaying flag: each change rewinds to the start, then
 * plays on true or pauses on false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
	public class PlayMediaElementBehavior : Behavior<MediaElement>
	{
		public static readonly DependencyProperty IsPlayingProperty = DependencyProperty.Register("IsPlaying", typeof(bool), typeof(PlayMediaElementBehavior), new PropertyMetadata(false, OnIsPlayingChanged));

		public bool IsPlaying
		{
			get { return (bool)GetValue(IsPlayingProperty); }
			set { SetValue(IsPlayingProperty, value); }
		}

		private static void OnIsPlayingChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((PlayMediaElementBehavior)sender).OnIsPlayingChanged();
		}

		private void OnIsPlayingChanged()
		{
			// Changes made before the behavior is attached do nothing and are not applied later on
			// attach.
			if(AssociatedObject == null)
			{
				return;
			}

			if(IsPlaying)
			{
				AssociatedObject.Position = TimeSpan.Zero;
				AssociatedObject.Play();
			}
			else
			{
				// Rewinding before pausing leaves the position at zero, so the next play starts
				// from the beginning and not where playback stopped.
				AssociatedObject.Position = TimeSpan.Zero;
				AssociatedObject.Pause();
			}
		}
	}
}
