/*
 * Handles an incoming deep link. It parses the URL, checks the schema version and instruction, and
 * validates the asset query and its version against the controller's maximum. It then downloads
 * the asset to a temp file and hands that file to the controller to install. ProcessUrl starts
 * this work without awaiting it and, if the task faults, shows the error through the dispatcher of
 * the calling thread. Every rejection is reported in a message box and ends processing, and a
 * failed or canceled download deletes any file left behind.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Threading;
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.Utilities.MessageBoxes;

namespace EditorDotNet.Utils.DeepLink
{
    public class DeepLinkHandler : IDeepLinkInterop
    {
        /// <summary>
        /// Links whose host-derived schema version differs from this value are rejected.
        /// </summary>
        const int _supportedSchemaVersion = 1;
        /// <summary>
        /// Compared against the lowercased instruction, so the match ignores case.
        /// </summary>
        const string _assetImportInstruction = "assetimport";

        private ICommonMessageLogger _messageLogger;
        private IAssetStoreDownloader _downloader;
        private IDeepLinkController _deepLinkController;

        public DeepLinkHandler(ICommonMessageLogger messageLogger, IAssetStoreDownloader downloader, IDeepLinkController deepLinkController)
        {
            _messageLogger = messageLogger;
            _downloader = downloader;
            _deepLinkController = deepLinkController;
        }

        public void ProcessUrl(string url)
        {
            // Captured before the async work starts, so a continuation running on a pool thread
            // can still show the error on this thread.
            Dispatcher dispatchHandle = Dispatcher.CurrentDispatcher;
            var t = ProcessUrlAsync(url);
            // Faults are reported here because nothing awaits ProcessUrlAsync; GetBaseException
            // unwraps the AggregateException to the underlying error.
            t?.ContinueWith(t2 =>
            {
                if (t2.IsFaulted)
                {
                    string message = "Failed to process link: " + t2.Exception.GetBaseException().Message;
                    dispatchHandle.BeginInvoke(new Action(() => { _messageLogger.LogAndMessageError(MessageBoxType.OKAssert, message); }));
                }
            });
        }

        async private Task ProcessUrlAsync(string url)
        {
            var result = new DeepLinkData(url);
            // DeepLinkData leaves its fields unset for a URL that is not absolute, so IsValid
            // rejects that case too.
            if (!result.IsValid() || result.SchemaVersion != _supportedSchemaVersion)
            {
                _messageLogger.LogAndMessageError(MessageBoxType.OKAssert, "Invalid Data or unsupported Schema Version");
                return;
            }

            if (result.Instruction.ToLower() == _assetImportInstruction)
            {
                var queryData = new DownloadQueryData(result.Query);
                if (queryData.IsValid)
                {
                    // An unparseable string from the controller makes the Version constructor
                    // throw, which faults the task, and ProcessUrl then reports the error.
                    var maxSupportedVersion = new Version(_deepLinkController.GetMaxSupportedAssetVersion());
                    // Comparison is component-wise: with a maximum of 2.0, asset version 2.1 is
                    // rejected and 1.9 is accepted.
                    if (queryData.AssetVersion > maxSupportedVersion)
                    {
                        _messageLogger.LogAndMessageError(MessageBoxType.OKAssert, "Unsupported Asset Version");
                        return;
                    }

                    var destination = _downloader.GetUniqueDownloadDestination(queryData);

                    // Need a handle on the UI thread Dispatcher since we are about to send async dispatches
                    // back from the UI thread anyway to update things in the UI.
                    Dispatcher dispatchHandle = Dispatcher.CurrentDispatcher;
                    // Returns false for a lookup failure, a network error or a cancellation, and
                    // in those cases a partly written file may exist.
                    if (await _downloader.TryDownloadAssetAsync(queryData, destination))
                    {
                        // Invoke runs the install synchronously on the dispatcher, so this method
                        // finishes only after the install returns.
                        dispatchHandle.Invoke(new Action(() => { _deepLinkController.InstallDownloadedAsset(destination); }), new object[0]);
                    }
                    else if (File.Exists(destination))
                    {
                        File.Delete(destination);
                    }
                }
                else
                {
                    _messageLogger.LogAndMessageError(MessageBoxType.OKAssert, "Invalid download data");
                }
            }
            else
            {
                _messageLogger.LogAndMessageError(MessageBoxType.OKAssert, "Unsupported Instruction in Uri");
            }
        }
    }
}
