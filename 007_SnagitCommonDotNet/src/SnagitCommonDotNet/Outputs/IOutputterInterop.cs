/*
 * Interop output calls; OutputAsync returns void here, so callers cannot await it.
 */
namespace SnagitCommonDotNet.Outputs
{
    public interface IOutputterInterop
    {
        void OutputAsync(string id, DocumentInfo docInfo);

        void ForceCleanupAfterOutput();
    }
}
