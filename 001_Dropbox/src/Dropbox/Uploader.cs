/*
 * Uploads a local file to the Dropbox folder stored in preferences and turns the outcome into an
 * OutputResultInfo. Upload first makes sure that folder exists, asking the user to pick one if it
 * does not. It then builds the destination path and, if a file already lives there, asks whether
 * to rename or overwrite. Only then does it call TryUpload, which wraps DoUpload. DoUpload sends
 * the file in 1 MB chunks, either as one call or as a session, and reports progress to the
 * listener given to the constructor.
 */
using Dropbox.Api.Files;
using FileSystemUI;
using FileSystemUI.ViewModels;
using OutputUtils;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TechSmith.ExtensibilityFramework.Plugins.Output;
using TechSmith.WPF;

namespace Dropbox
{
    public class Uploader
    {
        /// <summary>
        /// Receives progress percentages from DoUpload; no other method here uses it.
        /// </summary>
        private readonly IOutputListener _uploadListener;

        public Uploader(IOutputListener uploadListener)
        {
            _uploadListener = uploadListener;
        }

        public OutputResultInfo Upload(string filePath, string fileName, CancellationToken cancelToken,
            out bool shouldRetry)
        {
            // A missing folder that the user declines to replace ends the upload as Cancelled with
            // no retry.
            if (!EnsureUploadFolderExists())
            {
                shouldRetry = false;
                return new OutputResultInfo {Result = OutputResult.Cancelled};
            }

            var preferences = PreferencesManager.Preferences;
            var fileNameWithExt = fileName + Path.GetExtension(filePath);
            // The root case avoids a doubled slash: "/" gives "/clip.mp4", while "/Videos" gives
            // "/Videos/clip.mp4". After SelectUploadFolder, UploadFolderPath holds the chosen
            // item's Id, so the path is built from that value.
            var uploadDestination = preferences.UploadFolderPath == "/"
                ? preferences.UploadFolderPath + fileNameWithExt
                : preferences.UploadFolderPath + "/" + fileNameWithExt;

            // A false result means the user cancelled or chose Rename. shouldRetry, already set by
            // HandleFileNameExists, tells the caller which of the two happened.
            if (!HandleFileNameExists(fileNameWithExt, uploadDestination, out shouldRetry))
                return new OutputResultInfo {Result = OutputResult.Cancelled};

            var uploadSucceeded = TryUpload(filePath, uploadDestination, cancelToken, out var captureLink);

            // The token is checked after the attempt whatever its result, so anything that reached
            // the destination is deleted once cancellation was requested.
            if (cancelToken.IsCancellationRequested)
                DropboxApi.DeleteItem(uploadDestination);

            if (!uploadSucceeded)
            {
                // TryUpload reports every failure as false, so the token alone separates a cancel
                // from an error.
                return cancelToken.IsCancellationRequested
                    ? new OutputResultInfo {Result = OutputResult.Cancelled}
                    : new OutputResultInfo
                    {
                        Result = OutputResult.Failed,
                        Message = Properties.Resources.ErrorGeneral
                    };
            }

            // An empty link still counts as Completed; only a non-empty link is offered for the
            // clipboard and for opening with Process.Start.
            return string.IsNullOrWhiteSpace(captureLink)
                ? new OutputResultInfo
                {
                    Result = OutputResult.Completed,
                    Message = Properties.Resources.ErrorUploadSuccessClipboardFail
                }
                : new OutputResultInfo
                {
                    Result = OutputResult.Completed,
                    Message = Properties.Resources.ToasterUploadSuccess,
                    OutputLocation = captureLink,
                    ClipboardData = captureLink,
                    OpenOutputDestinationAction = () => { Process.Start(captureLink); }
                };
        }

        /// <summary>
        /// Returns true when the upload may go ahead: either no live file sits at the destination,
        /// or the user picked Overwrite. Rename returns false with shouldRetry true. Closing or
        /// cancelling the box returns false with no retry.
        /// </summary>
        private static bool HandleFileNameExists(string fileName, string uploadDestination, out bool shouldRetry)
        {
            var metadata = DropboxApi.GetMetadata(uploadDestination);
            if (metadata != null && metadata.IsFile && !metadata.IsDeleted)
            {
                var result = ErrorMessageBox.ShowMessageBox(Properties.Resources.ErrorFileExistsFormTitle,
                    Properties.Resources.ErrorFileExistsHeader,
                    string.Format(Properties.Resources.ErrorFileExistsBody, fileName),
                    Properties.Resources.ButtonTextRename,
                    Properties.Resources.ButtonTextOverwrite);

                if (result == ReturnType.Cancelled || result == ReturnType.None)
                {
                    shouldRetry = false;
                    return false;
                }

                // Rename is passed as the first button, so ClickedButton1 means rename. Overwrite,
                // and any other result, falls through to return true.
                if (result == ReturnType.ClickedButton1)
                {
                    shouldRetry = true;
                    return false;
                }
            }
            shouldRetry = false;
            return true;
        }

        private static bool EnsureUploadFolderExists()
        {
            var preferences = PreferencesManager.Preferences;

            // The root is taken to exist without a metadata call.
            if (preferences.UploadFolderPath == "/")
                return true;

            var folderMetadata = DropboxApi.GetMetadata(preferences.UploadFolderPath);
            // An entry that is absent, is not a folder, or is deleted is treated as a missing
            // folder.
            if (folderMetadata == null || !folderMetadata.IsFolder || folderMetadata.IsDeleted)
            {
                if (ErrorMessageBox.ShowMessageBox(Properties.Resources.ErrorFormTitle,
                        Properties.Resources.ErrorFolderNotFoundHeader, Properties.Resources.ErrorFolderNotFoundBody,
                        Properties.Resources.ButtonTextSelectFolder) != ReturnType.ClickedButton1)
                    return false;

                if (!SelectUploadFolder(preferences))
                    return false;
            }

            return true;
        }

        // Apart from EnsureUploadFolderExists so that an upload needs WPF (the dialog) only when a folder is chosen.
        private static bool SelectUploadFolder(Preferences preferences)
        {
            {
                var fileDialog = new FileSystemFileDialog(DropboxFolderManager.Instance,
                    preferences.UserEmail, "", FileSystemFileDialog.FileSystemApi.Dropbox)
                {
                    FileSelectionMode = SelectionMode.Single,
                    FileDialogMode = FileSystemFileDialog.DialogMode.SelectFolders
                };
                fileDialog.ShowDialog();

                // Only Ok changes the preferences, and Write persists them so later uploads use
                // the chosen folder. Any other result returns false, which Upload turns into
                // Cancelled.
                if (fileDialog.Result == FileSystemFileDialog.FileDialogResult.Ok)
                {
                    var folder = fileDialog.SelectedItems.First();
                    preferences.UploadFolderPath = folder.Id;
                    preferences.UploadFolderName = folder.Name;
                    PreferencesManager.Write();
                }
                else
                    return false;
            }

            return true;
        }

        private bool TryUpload(string filePath, string uploadDestination, CancellationToken cancelToken,
            out string captureLink)
        {
            // Any exception, including one thrown from a cancelled API call, becomes a plain false
            // with an empty link.
            try
            {
                return DoUpload(filePath, uploadDestination, cancelToken, out captureLink);
            }
            catch
            {
                captureLink = "";
                return false;
            }
        }

        private bool DoUpload(string filePath, string uploadDestination, CancellationToken cancelToken,
            out string captureLink)
        {
            var fileLength = new FileInfo(filePath).Length;

            const int chunkSize = 1 * 1024 * 1024; // 1 MB
            using (var stream = File.OpenRead(filePath))
            {
                // Example: a 2.5 MB file gives 3 chunks. Chunk 0 starts a session, chunk 1
                // continues at offset 1 MiB, and chunk 2 finishes at offset 2 MiB. A 0-byte file
                // gives 0 chunks.
                var numOfChunks = (int) Math.Ceiling((double) stream.Length / chunkSize);

                var buffer = new byte[chunkSize];
                string sessionId = null;
                for (var i = 0; i < numOfChunks; i++)
                {
                    if (cancelToken.IsCancellationRequested)
                    {
                        captureLink = "";
                        return false;
                    }

                    // The one buffer is reused for every chunk; the MemoryStream exposes only the
                    // bytes this read returned.
                    var byteLength = stream.Read(buffer, 0, chunkSize);
                    using (var branchStream = new MemoryStream(buffer, 0, byteLength))
                    {
                        if (numOfChunks == 1)
                        {
                            captureLink = DropboxApi.Upload(uploadDestination, branchStream, cancelToken);
                            _uploadListener.ReportOutputProgress(100);
                            return true;
                        }

                        if (i == 0)
                            sessionId = DropboxApi.StartUpload(branchStream).SessionId;
                        else
                        {
                            // The offset is chunkSize times i, which matches the bytes already
                            // sent only if every earlier read filled the whole buffer.
                            var cursor = new UploadSessionCursor(sessionId, (ulong) chunkSize * (ulong) i);

                            if (i == numOfChunks - 1)
                            {
                                // The finishing call returns the link; no progress is reported on
                                // this path.
                                captureLink =
                                    DropboxApi.FinishUpload(cursor, uploadDestination, branchStream, cancelToken);
                                return true;
                            }

                            DropboxApi.ContinueUpload(cursor, branchStream, cancelToken);
                            // Offset is the start of the chunk just sent. In the 2.5 MB example,
                            // after chunk 1 this gives 1 MiB / 2.5 MiB = 40%.
                            _uploadListener.ReportOutputProgress((int) ((double) cursor.Offset / fileLength * 100));
                        }
                    }
                }
            }

            // Reached only when the loop never runs, as for an empty file, so Upload reports
            // Failed.
            captureLink = "";
            return false;
        }
    }
}
