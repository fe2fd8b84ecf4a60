/*
 * Downloads an asset described by query data to a destination, reporting success as a bool, and
 * picks a unique destination path for such a download.
 */
using System.Threading.Tasks;

namespace EditorDotNet.Utils.DeepLink
{
    public interface IAssetStoreDownloader
    {
        Task<bool> TryDownloadAssetAsync(DownloadQueryData queryData, string destination);

        string GetUniqueDownloadDestination(DownloadQueryData queryData);

    }
}
