/*
 * Carries the status and output file path of a combine operation to event handlers.
 */
using System;

namespace EditorDotNet.CombineVideos
{
	public class CombineVideosResultEventArgs : EventArgs
	{
		public CombineVideosResultEventArgs(CombineVideosStatus status, string filePath)
		{
			Status = status;
			FilePath = filePath;
		}

		public CombineVideosStatus Status { get; }

		public string FilePath { get; }
	}
}
