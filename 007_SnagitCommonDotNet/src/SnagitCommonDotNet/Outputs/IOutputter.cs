/*
 * Runs one output for a document asynchronously, with calls to cancel it and to force cleanup
 * afterwards.
 */
using TechSmith.ExtensibilityFramework.Plugins.Output;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Outputs
{
    public interface IOutputter
    {
        void CancelOutput();

        Task OutputAsync(TechSmithOutput output, DocumentInfo docInfo);

        void ForceCleanupAfterOutput();
    }
}
