/*
 * Uploads one file to Dropbox as a host output plugin, and supplies the plugin's menu, options and
 * account windows. Output runs a fixed chain of checks before uploading: file path and size,
 * internet connection, authentication, an optional settings dialog, and account space. The upload
 * itself then runs in a rename-and-retry loop. The settings dialog is held in a static property so
 * the view model and RequestManager can reach it while it is open. Preferences are shared through
 * PreferencesManager.
 */
using Dropbox.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using OutputUtils;
using TechSmith.ExtensibilityFramework;
using TechSmith.ExtensibilityFramework.Plugins;
using TechSmith.ExtensibilityFramework.Plugins.Output;
using TechSmith.WPF;

namespace Dropbox
{
    public class DropboxOutput : TechSmithOutput
    {
        /// <summary>
        /// Preferences must be initialized here, before any menu action or Output call, because
        /// every later step reads PreferencesManager.Preferences.
        /// </summary>
        public DropboxOutput(TechSmithPlugin plugin, IAppContextProvider appContextProvider, string moduleId) : base(
            plugin, appContextProvider, moduleId)
        {
            AsyncHelper.SetThreadCultureInfo();
            PreferencesManager.Initialize(SettingsDirectory);
        }

        public override bool CanCancel => true;

        public override bool CanReportProgress => true;

        public override bool CanShowOptions => true;

        public override bool CanOutputMultiple => false;

        public override bool HasMenu => true;

        public override OutputThreadingMode ThreadingMode => OutputThreadingMode.ForceMainThread;

        public override IEnumerable<FileFormat> SupportedFileFormats => new List<FileFormat>
        {
            FileFormat.Avi,
            FileFormat.Bmp,
            FileFormat.Gif,
            FileFormat.Jpg,
            FileFormat.Mkv,
            FileFormat.Mov,
            FileFormat.Mp4,
            FileFormat.Png,
            FileFormat.Rec,
            FileFormat.Tscproj,
            FileFormat.Camrec,
            FileFormat.Smproj,
            FileFormat.Snagx,
            FileFormat.Wmv,
            FileFormat.Mp3,
            FileFormat.M4a,
            FileFormat.M4v,
            FileFormat.Tif,
            FileFormat.Pdf,
            FileFormat.Trec
        };

        /// <summary>
        /// Non-null only while the settings dialog is open, because the Closed handler clears it;
        /// HasOpenWindow and CloseAllWindows rely on that.
        /// </summary>
        public static UploadSettingsDialog UploadSettingsWindow { get; private set; }

        public override List<IOutputMenuItem> GetMenu()
        {
            return new List<IOutputMenuItem>
            {
                new ButtonOutputMenuItem(Properties.Resources.UploadingWindowTitle, null),
                new SeparatorOutputMenuItem(),
                new ButtonOutputMenuItem(Properties.Resources.MenuItemAccount, ShowAccountForm),
                new ButtonOutputMenuItem(Properties.Resources.MenuItemOptions, ShowOptions)
            };
        }

        public override void ShowOptions()
        {
            if (AuthenticateIfNecessary())
            {
                ShowUploadSettingsDialog(false);
            }
        }

        protected override IEnumerable<OutputResultInfo> Output(IEnumerable<FileMetadata> files,
            IOutputListener listener,
            CancellationToken cancelToken)
        {
            // Only the first file is uploaded, matching CanOutputMultiple; a null list or an empty
            // path fails at once.
            var fileMetadata = files?.FirstOrDefault();
            if (string.IsNullOrEmpty(fileMetadata?.FilePath)) return FailedResult(Properties.Resources.ErrorNoFilePath);

            // The limit is 10 × 1024 × 1024 × 1024 = 10,737,418,240 bytes, and a file of exactly
            // that size passes.
            if (fileMetadata.FileSize > 10L * 1024 * 1024 * 1024)
                return FailedResult(Properties.Resources.ErrorFileTooLarge);

            // Keeps asking until a connection is found; any answer other than OK cancels the whole
            // output.
            while (!NativeMethods.IsConnectedToInternet())
                if (MessageBox.Show(Properties.Resources.ErrorCommunicatingNoInternet,
                        Properties.Resources.ErrorDropboxCommunicatingHeader, MessageBoxButton.OKCancel,
                        MessageBoxImage.Exclamation) != MessageBoxResult.OK)
                    return CancelledResult;

            if (!AuthenticateIfNecessary())
                return CancelledResult;

            var fileName = UtilityMethods.GetUploadFileName(fileMetadata.FilePath);

            var preferences = PreferencesManager.Preferences;
            // After OK, the view model has copied the typed name into preferences.FileName, which
            // is kept in memory only; an empty name becomes the default resource name.
            if (preferences.PromptForSettings)
            {
                if (!ShowUploadSettingsDialog(true, fileName))
                    return CancelledResult;

                fileName = preferences.FileName == "" ? Properties.Resources.DefaultEmptyFileName : preferences.FileName;
            }

            var spaceUsage = DropboxApi.GetUserSpaceUsage();
            if (spaceUsage == null)
                return FailedResult(Properties.Resources.ErrorDropboxCommunicatingBody);

            // Uses the individual allocation when present and the team allocation otherwise; an
            // account at or over its quota fails before any upload starts.
            var allocation = spaceUsage.Allocation.IsIndividual
                ? spaceUsage.Allocation.AsIndividual.Value.Allocated
                : spaceUsage.Allocation.AsTeam.Value.Allocated;
            if (spaceUsage.Used >= allocation)
                return FailedResult(Properties.Resources.ErrorDropboxNoSpace);

            var uploader = new Uploader(listener);
            OutputResultInfo result;
            // Each pass uploads with the current name. When the uploader asks for a retry, the
            // settings dialog reopens with that name and the new name is read from preferences;
            // cancelling the dialog cancels the output.
            while (true)
            {
                result = uploader.Upload(fileMetadata.FilePath, fileName, cancelToken, out var shouldRetry);
                if (!shouldRetry)
                    break;

                if (!ShowUploadSettingsDialog(true, fileName))
                    return CancelledResult;

                fileName = preferences.FileName == "" ? Properties.Resources.DefaultEmptyFileName : preferences.FileName;
            }

            return new List<OutputResultInfo>
            {
                result
            };
        }

        /// <summary>
        /// Builds a client from the saved token, or shows the login dialog when there is none. It
        /// then hands the client to DropboxApi on every call, and returns false if no client could
        /// be obtained.
        /// </summary>
        private bool AuthenticateIfNecessary()
        {
            var oAuthHelper = new OAuthHelper();
            if (!oAuthHelper.IsAuthenticated)
                if (!oAuthHelper.Login(PluginContext.GetParentWindowHwnd()))
                    return false;

            DropboxApi.Initialize(oAuthHelper.Client);
            return oAuthHelper.IsAuthenticated;
        }

        /// <summary>
        /// Runs on the UI dispatcher and blocks in ShowDialog until the window closes, so the
        /// Closed handler has set result before Invoke returns. It first resets RequestManager so a
        /// failure prompt from an earlier dialog does not carry over. Result is true only when the
        /// view model set DialogResult to true.
        /// </summary>
        private static bool ShowUploadSettingsDialog(bool promptForFileName, string fileName = "")
        {
            var result = false;
            Application.Current.Dispatcher.Invoke(() =>
            {
                RequestManager.Reset();
                UploadSettingsWindow =
                    new UploadSettingsDialog(new DropboxUploadSettingsVm(promptForFileName, fileName));
                UploadSettingsWindow.Closed += (s, a) =>
                {
                    result = UploadSettingsWindow.DialogResult == true;
                    UploadSettingsWindow = null;
                };
                UploadSettingsWindow.ShowDialog();
            });

            return result;
        }

        private void ShowAccountForm()
        {
            // The account window reopens, after authentication is checked again, each time it
            // closes with a true result; any other result, or a failed login, ends the loop.
            Application.Current.Dispatcher.Invoke(() =>
            {
                bool? dialogResult;
                do
                {
                    if (!AuthenticateIfNecessary())
                        return;

                    var accountForm = new AccountWindow();
                    new WindowInteropHelper(accountForm).Owner = PluginContext.GetParentWindowHwnd();

                    dialogResult = accountForm.ShowDialog();
                } while (dialogResult == true);
            });
        }

        public static bool HasOpenWindow()
        {
            return UploadSettingsWindow != null;
        }

        public static void CloseAllWindows()
        {
            UploadSettingsWindow?.Dispatcher.Invoke(() => { UploadSettingsWindow.Close(); });
        }
    }
}
