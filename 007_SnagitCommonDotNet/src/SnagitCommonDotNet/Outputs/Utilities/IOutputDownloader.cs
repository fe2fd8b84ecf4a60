/*
 * Downloads the output manifest XML and a package by URL; it is internal to its assembly, having
 * no access modifier.
 */
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Outputs.Utilities
{
    interface IOutputDownloader
    {
        Task<string> DownloadOutputManifestXmlAsync();
        Task<string> DownloadOutputPackageAsync(string url);
    }
}
