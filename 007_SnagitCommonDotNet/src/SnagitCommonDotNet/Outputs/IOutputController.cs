/*
 * Output operations for the host application. SecurityCritical marks the interface as
 * security-critical under the .NET transparency model.
 */
using System.Security;

namespace SnagitCommonDotNet.Outputs
{
    [SecurityCritical]
    public interface IOutputController
    {
        bool PrepareScreencast();
        bool PrepareRelay();
        void NotifyOutputInstalled(string outputId);
        void TryToRestartSnagit();
        string GetOutputManifestUrl();
        void TrackOutput(string outputId);
        bool VerifySignature(string dllPath);
    }
}
