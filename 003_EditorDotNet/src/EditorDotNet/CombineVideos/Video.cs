/*
 * Holds one video's file path and its list of cuts.
 */
using CodeGeneration;
using System.Collections.Generic;

namespace EditorDotNet.CombineVideos
{
	internal sealed class Video
	{
		public string FilePath { get; set; }
		public List<VideoCut> Cuts { get; set; }
	}
}
