/*
 * Runs Uploader against a DropboxTestAccount and checks the stored bytes, the returned link, the
 * progress reports and the shouldRetry flag. It covers single-call and chunked uploads, the
 * rename-or-overwrite prompt for an existing file, a full account and a missing upload folder.
 * Prompts are answered through ErrorMessageBox.ShowHandler.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Dropbox;
using TechSmith.ExtensibilityFramework.Plugins.Output;
using TechSmith.WPF;
using Xunit;

namespace Snagit.Tests
{
    [Collection("Dropbox")]
    public class DropboxUploaderTests
    {
        /// <summary>
        /// Each upload uses a fresh Uploader with no cancellation, so shouldRetry comes only from
        /// the uploader's own outcome.
        /// </summary>
        private static OutputResultInfo Upload(string capture, string name, ProgressRecorder listener, out bool shouldRetry) =>
            new Uploader(listener).Upload(capture, name, CancellationToken.None, out shouldRetry);

        [Fact]
        public void SmallCaptureIsStoredInOneCallAndLinked()
        {
            using (var account = new DropboxTestAccount())
            {
                var capture = account.CreateCapture("capture.png", 1000);
                var listener = new ProgressRecorder();

                var result = Upload(capture, "My Capture", listener, out var shouldRetry);

                var stored = Path.Combine(account.Store, "My Capture.png");
                Assert.Equal(OutputResult.Completed, result.Result);
                Assert.False(shouldRetry);
                Assert.Equal(File.ReadAllBytes(capture), File.ReadAllBytes(stored));
                // The link is the file URI of the stored copy, and the same value goes to the
                // clipboard.
                Assert.Equal(new Uri(stored).AbsoluteUri, result.OutputLocation);
                Assert.Equal(result.OutputLocation, result.ClipboardData);
                // A one-call upload reports progress once, at 100.
                Assert.Equal(new[] { 100 }, listener.Progress);
            }
        }

        [Fact]
        public void LargeCaptureIsStoredInChunksInTheChosenFolder()
        {
            using (var account = new DropboxTestAccount())
            {
                // The chosen folder must already exist in the store; the next line points uploads
                // at it.
                Directory.CreateDirectory(Path.Combine(account.Store, "Captures"));
                PreferencesManager.Preferences.UploadFolderPath = "/Captures";
                // 2,621,440 bytes is two full 1 MB chunks plus half a megabyte, so more than one
                // call is needed.
                var capture = account.CreateCapture("video.mp4", 2 * 1024 * 1024 + 512 * 1024);
                var listener = new ProgressRecorder();

                var result = Upload(capture, "video", listener, out _);

                var stored = Path.Combine(account.Store, "Captures", "video.mp4");
                Assert.Equal(OutputResult.Completed, result.Result);
                Assert.Equal(File.ReadAllBytes(capture), File.ReadAllBytes(stored));
                Assert.Equal(new Uri(stored).AbsoluteUri, result.OutputLocation);
                Assert.Equal(new[] { 40 }, listener.Progress); // after the second of three 1 MB chunks
            }
        }

        [Fact]
        public void ExistingFileIsRenamedOrOverwrittenAsTheUserChooses()
        {
            using (var account = new DropboxTestAccount())
            {
                var stored = Path.Combine(account.Store, "shot.png");
                // Stores shot.png with a first byte of 1, so a later overwrite shows up in byte 0.
                Upload(account.CreateCapture("a.png", 10, 1), "shot", new ProgressRecorder(), out _);
                string shownBody = null;

                // Button 1 keeps the stored file: the upload returns Cancelled with shouldRetry
                // set, and the prompt names shot.png.
                ErrorMessageBox.ShowHandler = (title, header, body, rename, overwrite) => { shownBody = body; return ReturnType.ClickedButton1; };
                var renamed = Upload(account.CreateCapture("b.png", 10, 2), "shot", new ProgressRecorder(), out var shouldRetry);
                Assert.Equal(OutputResult.Cancelled, renamed.Result);
                Assert.True(shouldRetry);
                Assert.Contains("shot.png", shownBody);
                Assert.Equal(1, File.ReadAllBytes(stored)[0]);

                // Button 2 overwrites: the result is Completed with no retry, and byte 0 becomes 3
                // from capture c.png.
                ErrorMessageBox.ShowHandler = (title, header, body, rename, overwrite) => ReturnType.ClickedButton2;
                var overwritten = Upload(account.CreateCapture("c.png", 10, 3), "shot", new ProgressRecorder(), out shouldRetry);
                Assert.Equal(OutputResult.Completed, overwritten.Result);
                Assert.False(shouldRetry);
                Assert.Equal(3, File.ReadAllBytes(stored)[0]);
            }
        }

        [Fact]
        public void FullAccountIsReportedAndRefusesTheUpload()
        {
            // A 1000-byte allocation is filled exactly by old.png, so used equals allocated.
            using (var account = new DropboxTestAccount(allocation: 1000))
            {
                File.WriteAllBytes(Path.Combine(account.Store, "old.png"), new byte[1000]);

                // DropboxOutput.Output fails with ErrorDropboxNoSpace on this condition before it starts an upload.
                var spaceUsage = DropboxApi.GetUserSpaceUsage();
                Assert.True(spaceUsage.Used >= spaceUsage.Allocation.AsIndividual.Value.Allocated);

                // The Uploader itself also refuses: the result is Failed and new.png is never
                // written.
                var result = Upload(account.CreateCapture("new.png", 500), "new", new ProgressRecorder(), out _);
                Assert.Equal(OutputResult.Failed, result.Result);
                Assert.False(File.Exists(Path.Combine(account.Store, "new.png")));
            }
        }

        [Fact]
        public void MissingUploadFolderCancelsWhenTheUserDoesNotPickAnother()
        {
            using (var account = new DropboxTestAccount())
            {
                PreferencesManager.Preferences.UploadFolderPath = "/Gone";
                // Cancelled stands for the user choosing no other folder.
                ErrorMessageBox.ShowHandler = (title, header, body, selectFolder, none) => ReturnType.Cancelled;

                var result = Upload(account.CreateCapture("a.png", 10), "a", new ProgressRecorder(), out var shouldRetry);

                Assert.Equal(OutputResult.Cancelled, result.Result);
                Assert.False(shouldRetry);
                // Nothing is written, and the missing /Gone folder is not created.
                Assert.Empty(Directory.GetFileSystemEntries(account.Store));
            }
        }
    }
}
