/*
 * Writes Dropbox preferences to a temporary settings folder and reinitializes from that folder to
 * show which values persist. It then clears them and reinitializes again to check the defaults.
 */
using System;
using System.IO;
using Dropbox;
using Xunit;

namespace Snagit.Tests
{
    [Collection("Dropbox")]
    public class DropboxPreferencesTests
    {
        [Fact]
        public void PreferencesSurviveARestartAndResetToDefaults()
        {
            // A fresh GUID-named folder per run keeps leftovers from earlier runs from being read
            // as saved settings.
            var folder = Path.Combine(Path.GetTempPath(), "DropboxPrefs-" + Guid.NewGuid().ToString("N"));
            try
            {
                PreferencesManager.Initialize(folder);
                var preferences = PreferencesManager.Preferences;
                preferences.AccessToken2 = "token";
                preferences.UserEmail = "someone@example.com";
                preferences.UploadFolderPath = "/Captures";
                preferences.UploadFolderName = "Captures";
                preferences.PromptForSettings = false;
                preferences.PreviousUsers.Add("dbid:1");
                preferences.UserId = "dbid:1";
                // FileName is set only to prove, after the reload, that it is not persisted.
                preferences.FileName = "not kept";
                PreferencesManager.Write();
                Assert.True(File.Exists(Path.Combine(folder, "DropboxSettings.xml")));

                // Initializing again on the same folder reads DropboxSettings.xml back in place of
                // the in-memory values.
                PreferencesManager.Initialize(folder);
                preferences = PreferencesManager.Preferences;
                Assert.Equal("token", preferences.AccessToken2);
                Assert.Equal("someone@example.com", preferences.UserEmail);
                Assert.Equal("/Captures", preferences.UploadFolderPath);
                Assert.False(preferences.PromptForSettings);
                // Holds here because the test made UserId an entry of PreviousUsers before
                // writing.
                Assert.True(preferences.CurrentUserHasLoggedInBefore);
                Assert.Null(preferences.FileName);

                // Clearing and then reinitializing must give an empty token, the root upload path,
                // the Dropbox folder name and first-run prompting.
                PreferencesManager.ClearPreferences();
                PreferencesManager.Initialize(folder);
                preferences = PreferencesManager.Preferences;
                Assert.Equal("", preferences.AccessToken2);
                Assert.Equal("/", preferences.UploadFolderPath);
                Assert.Equal("Dropbox", preferences.UploadFolderName);
                Assert.True(preferences.PromptForSettings && preferences.FirstRun);
                Assert.Empty(preferences.PreviousUsers);
                // With the token cleared, a fresh OAuthHelper is expected to report no sign-in.
                Assert.False(new OAuthHelper().IsAuthenticated);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
