/*
 * Downloads an asset in two stages. First, GetDownloadSourceAddress makes a synchronous REST call
 * to the asset store with the link's bearer token and reads a DownloadUrl field from the JSON
 * reply. Then TryDownloadAssetAsync streams that URL to a file with WebClient while a progress bar
 * shows progress and offers cancellation. The UI context and dispatcher are captured when the
 * object is constructed, so it must be built on the UI thread for progress callbacks from a
 * background thread to be posted back there. GetUniqueDownloadDestination supplies a temp-folder
 * path for callers to pass as the destination.
 */
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.Progress;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Web;
using SnagitCommonDotNetRes;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace EditorDotNet.Utils.DeepLink
{
    public class AssetStoreDownloader : IAssetStoreDownloader
    {
        /// <summary>
        /// Adapts a cancel action to the progress bar's controller interface, so pressing cancel on
        /// the bar calls WebClient.CancelAsync for the active download.
        /// </summary>
        private class EditorProgressBarController : IProgressBarController
        {
            private readonly Action _canceler;

            public EditorProgressBarController(Action canceler)
            {
                _canceler = canceler;
            }

            public void ProgressCanceled()
            {
                _canceler();
            }
        }

        private IProgressBar        _progressBar;
        private ICommonMessageLogger _messageLogger;
        /// <summary>
        /// Captured at construction and null when the constructing thread has no synchronization
        /// context, in which case PostToUiThread falls back to _uiDispatcher.
        /// </summary>
        private readonly SynchronizationContext _uiContext = SynchronizationContext.Current;
        /// <summary>
        /// Dispatcher.CurrentDispatcher creates a dispatcher for the current thread if it lacks
        /// one, so this is the UI dispatcher only when the object is built on the UI thread.
        /// </summary>
        private readonly Dispatcher _uiDispatcher = Dispatcher.CurrentDispatcher;

        public AssetStoreDownloader(IProgressBar progressBar, ICommonMessageLogger messageLogger)
        {
            _progressBar   = progressBar;
            _messageLogger = messageLogger;
        }

        public async Task<bool> TryDownloadAssetAsync(DownloadQueryData queryData, string destination)
        {
            bool downloadSucceeded = false;

            // A failed lookup returns false before any progress bar is shown.
            var sourceAddress = GetDownloadSourceAddress(queryData);
            if (sourceAddress == null)
            {
                return downloadSucceeded;
            }

            using (var webClient = new WebClient())
            {
                // Subscribed before the download starts so the earliest progress events reach the
                // bar.
                webClient.DownloadProgressChanged += OnProgressChanged;
                var progressController = new EditorProgressBarController(webClient.CancelAsync);

                _progressBar.Show(progressController, SnagitCommonDotNetRes.Resources.AssetStoreDownloadProgressTitle, false, "", false, true, false, false, true, true);

                try
                {
                    // ConfigureAwait(true) resumes on the captured context, so the progress-bar
                    // calls after the await run on the UI thread when this method was started
                    // there.
                    await webClient.DownloadFileTaskAsync(sourceAddress, destination).ConfigureAwait(true);
                    downloadSucceeded = true;
                }
                catch (WebException e) when (e.Status == WebExceptionStatus.RequestCanceled)
                {
                    // Cancelling from the progress bar makes the pending task throw a WebException
                    // with status RequestCanceled, which is treated as a quiet failure and not
                    // logged.
                    downloadSucceeded = false; // cancelling the download
                }
                catch (WebException e)
                {
                    // Other network errors are logged and reported and leave the result false;
                    // exceptions that are not WebException propagate to the caller.
                    _messageLogger.LogAndMessageException(ContextualMessageBoxType.ErrorToInternalLog, e);
                }

                // Covers a cancel that lands after the file finished: the bar reports canceled, so
                // the result is still false and the caller discards the file.
                if (downloadSucceeded && _progressBar.IsProgressCanceled())
                {
                    downloadSucceeded = false;
                }
                // Reached after success, cancellation or a logged error alike, so the bar is
                // always completed at 100 percent unless an exception escaped.
                _progressBar.UpdateProgressPercent(100, true, true);
            }
            return downloadSucceeded;
        }

        public string GetUniqueDownloadDestination(DownloadQueryData queryData)
        {
            // The GUID gives the name and FileType the extension, with GetFileName dropping any
            // directory part; a format of "png" gives "<guid>.png" in the temp folder.
            string fileName = Path.ChangeExtension(Guid.NewGuid().ToString(), Path.GetFileName(queryData.FileType));
            
            return Path.Combine(Path.GetTempPath(), fileName);
        }

        private void OnProgressChanged(object sender, DownloadProgressChangedEventArgs progressChanged)
        {
            // This is a callback on a background thread, so we need to marshal onto the UI thread for updating UI
            PostToUiThread(() =>
            {
                _progressBar.UpdateProgressPercent(progressChanged.ProgressPercentage, true, false);
            });
        }

        private void PostToUiThread(Action action)
        {
            if (_uiContext != null)
            {
                // Post queues the action asynchronously, so progress updates never block the
                // download thread.
                _uiContext.Post(_ => action(), null);
            }
            else
            {
                _uiDispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// Returns null on any failure so the caller can stop early: an unusable store URI, a
        /// non-success HTTP status (logged with its description), or a reply whose DownloadUrl is
        /// missing or not an absolute URI.
        /// </summary>
        private Uri GetDownloadSourceAddress(DownloadQueryData downloadData)
        {
            var assetStoreUri = AssetStoreUri.GetUri();
            RestClient client = null;
            try
            {
                client = new RestClient(assetStoreUri);
            }
            
            catch (Exception)
            {
                return null;
            }

            var request = new RestRequest(downloadData.DownloadPath);
            // The token taken from the deep link is sent as a bearer credential.
            request.AddHeader("Authorization", "Bearer " + downloadData.Token);

            // Get Download Uri for requested resource
            var response = client.Execute(request);
            if (!response.IsSuccessful)
            {
                _messageLogger.LogAndMessageError(ContextualMessageBoxType.ErrorToInternalLog, response.StatusDescription);
                return null;
            }
            
            // The reply body is read as a flat JSON object of string values, and only DownloadUrl
            // is used.
            Dictionary<string, string> jsonResponseDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(response.Content);
            var downloadSourceString = string.Empty;
            // If the key is absent, TryGetValue sets downloadSourceString to null, Uri.TryCreate
            // then fails, and null is returned.
            jsonResponseDict.TryGetValue("DownloadUrl", out downloadSourceString);

            // Build URL for downloading asset
            if (Uri.TryCreate(downloadSourceString, UriKind.Absolute, out var sourceAddress))
            {
                return sourceAddress;
            }

            return null;
        }
    }
}
