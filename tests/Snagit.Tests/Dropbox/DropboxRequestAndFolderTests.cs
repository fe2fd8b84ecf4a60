/*
 * Covers RequestManager's retry rule, the folder tree DropboxFolderManager builds from the account
 * store, the first-run creation of a TechSmith upload folder, and how upload names drop the
 * extension. Tests that touch the store run inside a DropboxTestAccount, which points
 * DROPBOX_LOCAL_FOLDER at a temporary folder and removes it on dispose.
 */
using System.Linq;
using System.IO;
using System.Net.Http;
using System.Threading;
using Dropbox;
using Xunit;

namespace Snagit.Tests
{
    [Collection("Dropbox")]
    public class DropboxRequestAndFolderTests
    {
        [Fact]
        public void NetworkFailureIsRetriedAndDropboxErrorIsNot()
        {
            var calls = 0;
            Assert.True(RequestManager.DoRequest(() =>
            {
                // Only the first call throws, so DoRequest succeeds on its second attempt and
                // calls ends at 2.
                if (++calls == 1)
                    throw new HttpRequestException("connection reset");
            }));
            Assert.Equal(2, calls);

            calls = 0;
            Assert.False(RequestManager.DoRequest(() =>
            {
                calls++;
                // A DropboxException is not retried, which gives one call and a false result.
                throw new global::Dropbox.Api.DropboxException("invalid_access_token");
            }));
            Assert.Equal(1, calls);
        }

        [Fact]
        public void FolderTreeHoldsTheStoresFoldersAndFilesUnderTheRoot()
        {
            using (var account = new DropboxTestAccount())
            {
                Directory.CreateDirectory(Path.Combine(account.Store, "Work", "Shots"));
                Directory.CreateDirectory(Path.Combine(account.Store, "Archive"));
                File.WriteAllBytes(Path.Combine(account.Store, "Work", "a.png"), new byte[1]);

                var roots = DropboxFolderManager.Instance.GetFullDriveHierarchy();

                var root = Assert.Single(roots);
                Assert.Equal("/", root.Id);
                Assert.Equal("Dropbox", root.Name);
                // Archive comes before Work, so Work is Children[1] below.
                Assert.Equal(new[] { "Archive", "Work" }, root.Children.Select(c => c.Name));
                var work = root.Children[1];
                Assert.Equal("/Work", work.Id);
                // Work's children are the Shots folder and then the a.png file, and their ids are
                // built from the parent path.
                Assert.Equal(new[] { "/Work/Shots", "/Work/a.png" }, work.Children.Select(c => c.Id));
                Assert.Equal(FileSystemUI.ViewModels.FileSystemFolderViewModel.FileType.File, work.Children[1].Type);
            }
        }

        [Fact]
        public void FirstRunCreatesAndSelectsTheTechSmithFolder()
        {
            using (var account = new DropboxTestAccount())
            {
                var viewModel = new DropboxUploadSettingsVm(true, "capture");
                // SpinUntil gives the folder load up to five seconds and does not fail on timeout;
                // the asserts that follow do.
                SpinWait.SpinUntil(() => viewModel.DoneLoadingFolders, 5000);

                Assert.Equal("TechSmith", viewModel.FolderName);
                Assert.True(Directory.Exists(Path.Combine(account.Store, "TechSmith")));
                Assert.Equal("/TechSmith", PreferencesManager.Preferences.UploadFolderPath);
                Assert.False(PreferencesManager.Preferences.FirstRun);
            }
        }

        [Theory]
        [InlineData("/tmp/captures/My Capture.png", "My Capture")]
        [InlineData("/tmp/snag.it.mp4", "snag.it")]
        [InlineData("/tmp/what?.png", "what")]
        public void UploadFileNameIsTheFileNameWithoutExtension(string path, string expected) =>
            Assert.Equal(expected, UtilityMethods.GetUploadFileName(path));
    }
}
