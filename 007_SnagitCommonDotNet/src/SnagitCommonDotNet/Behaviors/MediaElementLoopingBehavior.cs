/*
 * Loops a MediaElement by rewinding it to the start whenever playback ends. Only the position is
 * reset here; no Play call is made.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
	public class MediaElementLoopingBehavior : Behavior<MediaElement>
	{
		protected override void OnAttached()
		{
			AssociatedObject.MediaEnded += MediaEnded;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.MediaEnded -= MediaEnded;
		}

		private void MediaEnded(object sender, EventArgs e)
		{
			var mediaElement = AssociatedObject;

			if(mediaElement == null)
			{
				return;
			}

			mediaElement.Position = TimeSpan.Zero;
		}
	}
}
