/*
 * Decides which installed outputs have newer packages in a downloaded manifest, and installs a
 * chosen one on request. CheckForOutputUpdatesAsync parses the manifest, sets each matching
 * output's latest version and state, and records the package URL per plugin id in a shared
 * dictionary. UpdateOutputAsync reads that dictionary, so it only succeeds after a check has seen
 * the output's id. It downloads the package and hands it to the installer, and the installer's
 * completion event moves the output to PendingRestart and deletes the downloaded file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using System.IO;

namespace SnagitCommonDotNet.Outputs.Updater
{
    sealed class OutputUpdater : IOutputUpdater
    {
        private readonly IOutputInstaller _outputInstaller;
        private readonly IRegistryConfig _registry;
        private readonly IAppUtilsController _appUtils;
        private readonly IOutputDownloader _downloader;
        private readonly IErrorDialog _errorDialog;
        /// <summary>
        /// Maps plugin id to package URL from parsed manifests. A later check overwrites an id's
        /// entry, and entries are never removed.
        /// </summary>
        private readonly Dictionary<string, string> _latestPackageFileLocations = new Dictionary<string, string>();

        public OutputUpdater(IOutputInstaller outputInstaller,
            IRegistryConfig registry,
            IAppUtilsController appUtils,
            IOutputDownloader downloader,
            IErrorDialog errorDialog)
        {
            _outputInstaller = outputInstaller;
            _registry = registry;
            _appUtils = appUtils;
            _downloader = downloader;
            _errorDialog = errorDialog;
        }

        public async Task CheckForOutputUpdatesAsync(IEnumerable<IOutputUpdateInfo> outputs)
        {
            // A failed download returns an empty string, which the parser rejects with
            // XmlException, so the outputs keep their current state.
            var manifest = await _downloader.DownloadOutputManifestXmlAsync();
            UpdateOutputUpdateInfo(manifest, outputs);
        }

        public async Task UpdateOutputAsync(IOutputUpdateInfo output)
        {
            // Returns without showing the error dialog and without touching the output's state.
            if (!CanUpdateOutputs())
            {
                return;
            }

            if (_latestPackageFileLocations.ContainsKey(output.PluginId))
            {
                try
                {
                    // Set before the download. Every path that doesn't reach the installer resets
                    // it to Available at the end of the method.
                    output.CurrentUpdateState = UpdateState.InProgress;
                    var packageUrl = _latestPackageFileLocations[output.PluginId];
                    string packageFile = await _downloader.DownloadOutputPackageAsync(packageUrl);
                    // An empty path means the download hit an HttpRequestException.
                    if (!string.IsNullOrEmpty(packageFile))
                    {
                        // Declared as null first so the lambda can refer to itself and unsubscribe
                        // after the first completion. A later installation then neither changes
                        // this output nor tries to delete its file again.
                        EventHandler updateFinishedHandler = null;
                        updateFinishedHandler = (s, a) =>
                            {
                                output.CurrentUpdateState = UpdateState.PendingRestart;
                                _outputInstaller.InstallationComplete -= updateFinishedHandler;

                                if (File.Exists(packageFile))
                                {
                                    File.Delete(packageFile);
                                }
                            };
                        _outputInstaller.InstallationComplete += updateFinishedHandler;
                        _outputInstaller.InstallOutput(packageFile, false);
                        // Skips the error path. PendingRestart is set only when the installer
                        // raises InstallationComplete.
                        return;
                    }
                }

                catch
                {
                    // Do Nothing
                }
            }

            // Reached when the id has no recorded URL, the download returned empty, or anything in
            // the try block threw.
            _errorDialog.Show(GenericError.PluginUpdateError);
            output.CurrentUpdateState = UpdateState.Available;
        }

        public bool CanUpdateOutputs()
        {
            // All three must allow updates: both registry flags false and no active beta. If a
            // beta is active, the result is false even with both flags cleared.
            var noAutoUpdate = _registry.GetValue(BoolItem.NoAutoUpdateSupport);
            var isLectoraMode = _registry.GetValue(BoolItem.LectoraMode);
            var isReleased = !_appUtils.IsBetaActive();

            return !noAutoUpdate && !isLectoraMode && isReleased;
        }

        private void UpdateOutputUpdateInfo(string manifest, IEnumerable<IOutputUpdateInfo> outputs)
        {

            OutputManifestParser parser;
            try
            {
                parser = new OutputManifestParser(manifest);
            }
            catch (XmlException)
            {
                // A malformed or empty manifest leaves every output unchanged.
                return;
            }

            foreach (var entry in parser.GetManifestEntries())
            {
                if (TechSmithOutputUtils.SnagitCanUseThisArchitectureVersion(entry.ArchitectureVersion, out bool supported))
                {
                    // Outputs with no manifest entry keep their existing state. Outputs in the
                    // manifest that aren't installed are ignored.
                    var output = outputs.FirstOrDefault(x => x.PluginId == entry.Id);
                    if (output != null)
                    {
                        output.LatestAvailableVersion = entry.Version;
                        // For example, current 2.1 against latest 2.3 gives Available, while an
                        // equal or newer local version gives UpToDate.
                        output.CurrentUpdateState = output.CurrentVersion < output.LatestAvailableVersion
                            ? UpdateState.Available
                            : UpdateState.UpToDate;

                        // If the manifest repeats an id, the last compatible entry wins for the
                        // URL, the version and the state.
                        _latestPackageFileLocations[entry.Id] = entry.PackageUrl;
                    }
                }
            }
        }
    }
}
