/*
 * Tracks whether a recording is running on top of the shared video-from-images view model:
 * recorder start states set RecordingInProgress, and the saving state clears it before the base
 * state handling runs.
 */
using SnagitCommonDotNet.VideoFromImages;

namespace EditorDotNet.VideoFromImages
{
	public class EditorVideoFromImagesViewModel : VideoFromImagesViewModel, IEditorVideoFromImagesInterop, IVideoFromImagesInterop
	{
		private bool _recordingInProgress = false;

		/// <summary>
		/// Declared with new, so it hides the base method; calls made through a base-class
		/// reference skip this flag update.
		/// </summary>
		public new void OnCurrentStateChanged(VideoFromImagesStates state)
		{
			if (state == VideoFromImagesStates.VideoSaving) 
			{
				RecordingInProgress = false;
			}

			base.OnCurrentStateChanged(state);
		}

		public void OnCurrentRecorderStateChanged(VideoFromImagesRecorderStates state)
		{
			switch (state)
			{
				case VideoFromImagesRecorderStates.Starting:
				case VideoFromImagesRecorderStates.StartReceived:
					RecordingInProgress = true;
					break;
				default:
					break;
			}
		}
		public bool RecordingInProgress
		{
			get => _recordingInProgress;
			set => SetProperty(ref _recordingInProgress, value);
		}
	}
}
