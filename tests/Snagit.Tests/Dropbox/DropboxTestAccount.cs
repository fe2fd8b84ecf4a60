/*
 * Sets up a temporary Dropbox account for the tests and records upload progress. The constructor
 * creates the folders, sets the environment variables and writes a token into freshly initialized
 * preferences. Only after that does it initialize DropboxApi. Dispose clears the variables and the
 * error-box handler, then deletes everything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dropbox;
using TechSmith.ExtensibilityFramework.Plugins.Output;
using TechSmith.WPF;

namespace Snagit.Tests
{
    /// <summary>
    /// A signed-in Dropbox account on the stand-in store: a temporary store folder (DROPBOX_LOCAL_FOLDER), settings
    /// folder and capture folder. The token is stored by the test itself, as a sign-in would.
    /// </summary>
    internal sealed class DropboxTestAccount : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DropboxTests-" + Guid.NewGuid().ToString("N"));

        public DropboxTestAccount(ulong? allocation = null)
        {
            Directory.CreateDirectory(Store);
            Directory.CreateDirectory(Captures);
            Environment.SetEnvironmentVariable("DROPBOX_LOCAL_FOLDER", Store);
            // A null allocation deletes the variable, so a previous test's limit does not carry
            // over.
            Environment.SetEnvironmentVariable("DROPBOX_LOCAL_ALLOCATION", allocation?.ToString());

            PreferencesManager.Initialize(Settings);
            PreferencesManager.Preferences.AccessToken2 = "token-from-test";
            PreferencesManager.Write();
            DropboxApi.Initialize(new OAuthHelper().Client);
        }

        public string Store => Path.Combine(_folder, "store");
        public string Settings => Path.Combine(_folder, "settings");
        public string Captures => Path.Combine(_folder, "captures");

        public string CreateCapture(string name, int size, byte fill = 1)
        {
            var path = Path.Combine(Captures, name);
            var bytes = new byte[size];
            for (var i = 0; i < size; i++)
                bytes[i] = (byte)(fill + i % 251);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        public void Dispose()
        {
            // Clears any dialog answer a test set, so it cannot answer prompts in later tests.
            ErrorMessageBox.ShowHandler = null;
            Environment.SetEnvironmentVariable("DROPBOX_LOCAL_FOLDER", null);
            Environment.SetEnvironmentVariable("DROPBOX_LOCAL_ALLOCATION", null);
            Directory.Delete(_folder, true);
        }
    }

    internal sealed class ProgressRecorder : IOutputListener
    {
        public List<int> Progress { get; } = new List<int>();

        public void ReportOutputProgress(int progress, int fileIdx) => Progress.Add(progress);
    }
}
