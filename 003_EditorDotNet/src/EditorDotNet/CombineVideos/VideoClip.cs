namespace EditorDotNet.CombineVideos
{
	// Represents a range of video from a file.
	// Trims from the start and end of the video.
	internal sealed class VideoClip
	{
		// Trims seconds from the Start of a Video.
		// Clip Start = TrimSecondsFromStart
		public double TrimSecondsFromStart { get; set; }

		// Trims seconds from the end of a Video.
		// Clip End = VideoDuration - TrimSecondsFromEnd
		public double TrimSecondsFromEnd { get; set; }
	}
}
