/*
 * Interop entry point that hands a deep-link URL over for processing.
 */
using CodeGeneration;

namespace EditorDotNet.Utils.DeepLink
{
    [GenerateInteropInterface]
    public interface IDeepLinkInterop
    {
        void ProcessUrl(string url);

    }
}
