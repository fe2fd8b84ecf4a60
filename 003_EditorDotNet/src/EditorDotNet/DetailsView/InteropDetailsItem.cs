/*
 * One header and detail text pair carried over interop into a details row.
 */
using CodeGeneration;

namespace EditorDotNet.DetailsView
{
	[GenerateInteropDataObject]
	public class InteropDetailsItem
	{
		public string Header { get; set; }
		public string Detail { get; set; }
	}
}
