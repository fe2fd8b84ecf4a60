/*
 * Fetches the manifest text and plugin packages over HTTP, creating a fresh HttpClient for each
 * call. An HttpRequestException is turned into an empty-string result rather than thrown.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Outputs.Utilities
{
    internal class OutputDownloader : IOutputDownloader
    {
        private readonly IOutputController _outputController;
        public OutputDownloader(IOutputController outputController)
        {
            _outputController = outputController;
        }

        public async Task<string> DownloadOutputManifestXmlAsync()
        {
            var manifestUrl = _outputController.GetOutputManifestUrl();
            using (var client = new HttpClient())
            {
                try
                {
                    // Only HttpRequestException is converted; any other exception reaches the
                    // caller.
                    return await client.GetStringAsync(manifestUrl);
                }
                catch (HttpRequestException)
                {
                    return string.Empty;
                }
            }
        }

        public async Task<string> DownloadOutputPackageAsync(string url)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    var byteArray = await client.GetByteArrayAsync(url);
                    // GetTempFileName creates an empty .tmp file, which the download bytes then
                    // overwrite.
                    var tempFile = System.IO.Path.GetTempFileName();
                    System.IO.File.WriteAllBytes(tempFile, byteArray);

                    // For example, tmpA1B2.tmp becomes tmpA1B2.tscplugin in the same temp folder,
                    // and that renamed path is returned.
                    var newFileName = System.IO.Path.ChangeExtension(tempFile, ".tscplugin");
                    System.IO.File.Move(tempFile, newFileName);

                    return newFileName;
                }
            }
            catch (HttpRequestException)
            {
                return string.Empty;
            }
        }
    }
}
