/*
 * Defines the plugin's settings and a static wrapper that loads and saves them as
 * DropboxSettings.xml through a generic preferences manager. Initialize must be called first;
 * before it, Preferences, Write and ClearPreferences dereference a null manager.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Dropbox.Properties;
using OutputUtils;

namespace Dropbox
{
    public class Preferences
    {
        public List<string> PreviousUsers { get; set; } = new List<string>();

        public Preferences()
        {
            SetDefaults();
        }

        /// <summary>
        /// Defaults put uploads at the Dropbox root and prompt for settings on every upload.
        /// FirstRun being true makes the settings dialog run its first-run folder setup.
        /// </summary>
        private void SetDefaults()
        {
            AccessToken2 = "";
            UploadFolderPath = "/";
            UploadFolderName = Resources.RootFolderName;
            PromptForSettings = true;
            UserEmail = "";
            UserId = "";
            FirstRun = true;
        }

        public string AccessToken2 { get; set; }
        public string UploadFolderPath { get; set; }
        public string UploadFolderName { get; set; }
        public bool PromptForSettings { get; set; }
        public bool FirstRun { get; set; }
        public string UserEmail { get; set; }
        public string UserId { get; set; }

        /// <summary>
        /// Marked XmlIgnore, so the name typed for an upload is never written to the settings file.
        /// </summary>
        [XmlIgnore] public string FileName { get; set; }

        /// <summary>
        /// True once the current UserId is in PreviousUsers, which the settings view model adds
        /// during first-run setup.
        /// </summary>
        [XmlIgnore] public bool CurrentUserHasLoggedInBefore => PreviousUsers.Contains(UserId);
    }

    public static class PreferencesManager
    {
        private const string XmlFileName = "DropboxSettings.xml";
        private static string _pathWithFileName;
        private static string _directory;
        private static PreferencesManager<Preferences> _prefManager;

        public static void Initialize(string directory)
        {
            _directory = directory;
            _pathWithFileName = System.IO.Path.Combine(_directory, XmlFileName);
            _prefManager = new PreferencesManager<Preferences>(_pathWithFileName);
        }

        public static Preferences Preferences
        {
            get { return _prefManager.Preferences; }
        }


        public static void Write()
        {
            _prefManager.Write();
        }

        public static void ClearPreferences()
        {
            _prefManager.ResetPreferences();
        }
    }
}
