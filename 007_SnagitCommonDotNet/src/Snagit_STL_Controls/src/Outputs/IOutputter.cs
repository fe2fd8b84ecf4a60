using ObsaDex.ExtensibilityFramework.Plugins.Output;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Outputs
{
    public interface IOutputter
    {
        void CancelOutput();

        Task OutputAsync(ObsaDexOutput output, DocumentInfo docInfo);

        void ForceCleanupAfterOutput();
    }
}
