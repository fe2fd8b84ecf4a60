using System.Collections.Generic;
using System.IO;
using System.Threading;
using Dropbox.Api;
using Dropbox.Api.Files;
using Dropbox.Api.Users;

namespace Dropbox
{
    /// <summary>
    /// The Dropbox calls of the output, each made through RequestManager.DoRequest (retries, then the retry box).
    /// Queries answer null when the request failed; the upload calls throw, so that the upload stops.
    /// </summary>
    public static class DropboxApi
    {
        private const string TechSmithFolderName = "TechSmith";
        private static DropboxClient _client;

        public static void Initialize(DropboxClient client)
        {
            _client = client;
        }

        public static SpaceUsage GetUserSpaceUsage()
        {
            SpaceUsage spaceUsage = null;
            return RequestManager.DoRequest(() => spaceUsage = _client.Users.GetSpaceUsageAsync().Result) ? spaceUsage : null;
        }

        public static Metadata GetMetadata(string path)
        {
            Metadata metadata = null;
            return RequestManager.DoRequest(() => metadata = _client.Files.GetMetadataAsync(path).Result) ? metadata : null;
        }

        public static void DeleteItem(string path)
        {
            RequestManager.DoRequest(() => _client.Files.DeleteV2Async(path).Wait());
        }

        /// <summary>All entries under a folder ("" is the root), or null when the request failed.</summary>
        public static List<Metadata> ListFolder(string path, bool recursive)
        {
            var entries = new List<Metadata>();
            var didRequest = RequestManager.DoRequest(() =>
            {
                entries.Clear();
                var page = _client.Files.ListFolderAsync(path, recursive).Result;
                entries.AddRange(page.Entries);
                while (page.HasMore)
                {
                    page = _client.Files.ListFolderContinueAsync(page.Cursor).Result;
                    entries.AddRange(page.Entries);
                }
            });
            return didRequest ? entries : null;
        }

        /// <summary>Uploads the stream as the file at path (replacing one there) and returns a link to it ("" when none could be made).</summary>
        public static string Upload(string path, Stream stream, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            FileMetadata file = null;
            Require(RequestManager.DoRequest(() =>
            {
                stream.Position = 0;
                file = _client.Files.UploadAsync(path, WriteMode.Overwrite.Instance, body: stream).Result;
            }));
            return GetShareLink(file.PathDisplay);
        }

        public static UploadSessionStartResult StartUpload(Stream stream)
        {
            UploadSessionStartResult result = null;
            Require(RequestManager.DoRequest(() =>
            {
                stream.Position = 0;
                result = _client.Files.UploadSessionStartAsync(body: stream).Result;
            }));
            return result;
        }

        public static void ContinueUpload(UploadSessionCursor cursor, Stream stream, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            Require(RequestManager.DoRequest(() =>
            {
                stream.Position = 0;
                _client.Files.UploadSessionAppendV2Async(cursor, body: stream).Wait();
            }));
        }

        /// <summary>Sends the last chunk, stores the file at path (replacing one there) and returns a link to it ("" when none could be made).</summary>
        public static string FinishUpload(UploadSessionCursor cursor, string path, Stream stream, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            FileMetadata file = null;
            Require(RequestManager.DoRequest(() =>
            {
                stream.Position = 0;
                file = _client.Files.UploadSessionFinishAsync(cursor, new CommitInfo(path, WriteMode.Overwrite.Instance), stream).Result;
            }));
            return GetShareLink(file.PathDisplay);
        }

        /// <summary>Makes "/TechSmith" (unless it is there) the upload folder; false when it cannot be used.</summary>
        public static bool CreateAndSelectTechSmithFolder()
        {
            var path = "/" + TechSmithFolderName;
            var existing = GetMetadata(path);
            if (existing == null || existing.IsDeleted)
            {
                if (!RequestManager.DoRequest(() => _client.Files.CreateFolderV2Async(path).Wait()))
                    return false;
            }
            else if (!existing.IsFolder)
                return false;

            var preferences = PreferencesManager.Preferences;
            preferences.UploadFolderPath = path;
            preferences.UploadFolderName = TechSmithFolderName;
            PreferencesManager.Write();
            return true;
        }

        private static string GetShareLink(string path)
        {
            string link = "";
            return RequestManager.DoRequest(() => link = _client.Sharing.CreateSharedLinkWithSettingsAsync(path).Result.Url) ? link : "";
        }

        private static void Require(bool didRequest)
        {
            if (!didRequest)
                throw new IOException("The Dropbox request failed.");
        }
    }
}
