/*
 * Wraps a settable list of recent-file records as one interop data object.
 */
namespace EditorDotNet {
using System.Collections.Generic;


using Dispatch;

[CodeGeneration.GenerateInteropDataObject]
public class InteropRecentFilesList
{
	public List<InteropRecentFile> RecentFilesList
	{
		get;
		set;
	}
}
}
