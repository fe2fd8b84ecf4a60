/*
 * Exposes the current share type and preset visibility as settable, and output progress as
 * read-only.
 */
#pragma warning disable 1591
namespace SnagitCommonDotNet.Outputs
{
	public interface ISharingStateInterop
	{
		DocumentShareType CurrentDocumentShareType { get; set; }
		bool FinishPresetVisible { get; set; }
		bool OutputInProgress { get; }
		string VideoDocumentBeingOutput { get; }
	}
}
