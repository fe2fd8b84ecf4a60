/*
 * Holds a start and end time in seconds, with interop data-object generation requested by the
 * attribute.
 */
using CodeGeneration;

namespace EditorDotNet.CombineVideos
{
	[GenerateInteropDataObject(default(StringType))]
	public sealed class VideoCut
	{
		public double StartSeconds { get; set; }
		public double EndSeconds { get; set; }
	}
}
