/*
 * Controller side of deep links: it installs an asset from a temporary path and reports the
 * highest supported asset version as a string.
 */
using CodeGeneration;

namespace EditorDotNet.Utils.DeepLink
{
    [GenerateInteropController]
    public interface IDeepLinkController
    {
        void InstallDownloadedAsset(string tempAssetPath);

        string GetMaxSupportedAssetVersion();
    }
}
