/*
 * Delays a window's close until every item's thumbnail in the bound view model has been set to
 * null. The first Closing is cancelled and the clearing is queued on the dispatcher. That queued
 * work sets a flag and calls Close again, and the second Closing is let through because of the
 * flag.
 */
using EditorDotNet.CombineVideos.ViewModels;
using Microsoft.Xaml.Behaviors;
using System;
using System.ComponentModel;
using System.Windows;

namespace EditorDotNet.CombineVideos
{
	internal class CombineVideosThumbnailUnloader : Behavior<Window>
	{
		public CombineVideosDialogViewModel ViewModel
		{
			get { return (CombineVideosDialogViewModel)GetValue(ViewModelProperty); }
			set { SetValue(ViewModelProperty, value); }
		}

		public static readonly DependencyProperty ViewModelProperty =
			DependencyProperty.Register("ViewModel", typeof(CombineVideosDialogViewModel), typeof(CombineVideosThumbnailUnloader), new PropertyMetadata(null));

		private bool _clearedThumbnails;

		protected override void OnAttached()
		{
			AssociatedObject.Closing += AssociatedObject_Closing;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.Closing -= AssociatedObject_Closing;
		}

		private void AssociatedObject_Closing(object sender, CancelEventArgs args)
		{
			if (_clearedThumbnails ||
				ViewModel == null)
			{
				return;
			}

			// The close is cancelled here because the clearing and the layout update run later on
			// the dispatcher, and that code then closes the window itself.
			args.Cancel = true;
			Dispatcher.BeginInvoke(new Action(() =>
			{
				foreach (var item in ViewModel.Items)
				{
					item.Thumbnail = null;
				}

				AssociatedObject?.UpdateLayout();
				_clearedThumbnails = true;
				AssociatedObject?.Close();
			}));
		}
	}
}
