/*
 * Interop payload holding a document title and its ordered detail pairs, each of which becomes one
 * row.
 */
using System.Collections.Generic;
using CodeGeneration;

namespace EditorDotNet.DetailsView
{
	[GenerateInteropDataObject]
	public class InteropDetailsList
	{
		public string DocumentTitle { get; set; }
		public List<InteropDetailsItem> Details { get; set; }
	}
}
