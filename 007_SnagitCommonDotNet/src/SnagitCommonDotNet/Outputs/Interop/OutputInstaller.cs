/*
 * Installs and removes output plugins that ship as zip packages with the plugin extension. Install
 * requests are queued and handled one at a time on a background thread. Each package is unzipped
 * into a fixed temp folder, the main DLL's signature is checked and the plugin id is read. The
 * folder is then moved into the install directory at once, or staged under a pending-install
 * folder when that plugin is already installed and overwriting isn't forced. Removing or replacing
 * an installed plugin is deferred through empty marker files, and DoPendingOutputOperations
 * applies them on a later run, deleting marked folders before moving staged ones into place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows;
using SnagitCommonDotNet.Outputs.Dialogs;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using TechSmith.ExtensibilityFramework.Plugins.Output;
using Unity.Interception.Utilities;
using MessageBoxResult = SnagitCommonDotNet.Utilities.MessageBoxResult;

namespace SnagitCommonDotNet.Outputs
{
    [Serializable]
    internal class InvalidPluginException : Exception
    {
        public InvalidPluginException() { }
    }

    [Serializable]
    internal class IncompatiblePluginException : Exception
    {
        public bool PluginIsNewer { get; }

        public IncompatiblePluginException(bool pluginIsNewer)
        {
            PluginIsNewer = pluginIsNewer;
        }
    }

    internal class OutputInstaller: IOutputInstaller, IOutputInstallerInterop
    {
        /// <summary>
        /// Name of the empty marker file; a plugin folder in the install directory that holds it is
        /// deleted by DoPendingDeleteOperations.
        /// </summary>
        private const string PendingDeleteMarker = "pending.delete";
        /// <summary>
        /// Marker written into a staged folder last; only staged folders that hold it are promoted,
        /// and the others are removed along with the staging directory.
        /// </summary>
        private const string PendingInstallMarker = "pending.install";
        public const string PackageExtension = ".tscplugin";
        public const string PendingInstallDirectoryName = "PendingInstall";

        private readonly string _pendingInstallDirectory;
        private readonly IOutputController _controller;
        private readonly IFeatureResolver _resolver;
        private readonly IThreadSafeFeatureProvider _featureProvider;
        private readonly ParentHandleProvider _parentHandleProvider;
        private readonly IDirectory _directory;
        private readonly ISnagitPaths _snagitPaths;
        private readonly IErrorDialog _errorDialog;
        /// <summary>
        /// The worker thread; it is read and replaced only under _queueLock, and null or a dead
        /// thread means no worker is running.
        /// </summary>
        private Thread _installationThread;

        /// <summary>
        /// Raised on whichever thread processed the request, once per dequeued package, whether or
        /// not the install succeeded.
        /// </summary>
        public event EventHandler InstallationComplete;

        private readonly object _queueLock = new object();
        private readonly Queue<OutputInstallParameters> _queuedOutputs = new Queue<OutputInstallParameters>();

        public OutputInstaller(
            IOutputController controller,
            IFeatureResolver resolver, 
            IThreadSafeFeatureProvider featureProvider,
            ParentHandleProvider parentHandleProvider,
            IDirectory directory,
            ISnagitPaths snagitPaths,
            IErrorDialog errorDialog)
        {
            _controller = controller;
            _resolver = resolver;
            _featureProvider = featureProvider;
            _parentHandleProvider = parentHandleProvider;
            _directory = directory;
            _snagitPaths = snagitPaths;
            _errorDialog = errorDialog;

            _pendingInstallDirectory = Path.Combine(_snagitPaths.OutputInstallDirectory, PendingInstallDirectoryName);
        }

        public void InstallOutput(string packageFilePath, bool showUI)
        {
            // Plain string equality is ordinal and case-sensitive, so only an exact lower-case
            // extension is accepted; any other file is rejected, and silently when showUI is
            // false.
            if(Path.GetExtension(packageFilePath) == PackageExtension)
            {
                // Public requests never force overwriting, so a plugin that is already installed
                // gets staged for the next run rather than replaced.
                QueueOutputInstallation(packageFilePath, false, showUI);
            }
            else
            {
                if(showUI)
                {
                    _errorDialog.Show(GenericError.OldPlugin);
                }
            }
        }

        private void QueueOutputInstallation(string packageFilePath, bool forceInstallOverExisting, bool showUI)
        {
            lock (_queueLock)
            {
                _queuedOutputs.Enqueue(new OutputInstallParameters(packageFilePath, forceInstallOverExisting, showUI));
                // Under the lock: the worker clears _installationThread under it when it finds the queue empty.
                if (_installationThread == null || !_installationThread.IsAlive)
                {
                    _installationThread = new Thread(InstallQueuedOutputs);
                    _installationThread.Start();
                }
            }
        }

        private void InstallQueuedOutputs()
        {
            OutputInstallParameters outputToInstall = null;
            lock (_queueLock)
            {
                if (_queuedOutputs.Any())
                {
                    outputToInstall = _queuedOutputs.Dequeue();
                }
                else if (_installationThread == Thread.CurrentThread)
                {
                    _installationThread = null;
                }
            }
            if (outputToInstall != null)
            {
                // Runs outside the lock, so new requests can be queued while a long install is in
                // progress.
                DoOutputInstallation(outputToInstall.FilePath, outputToInstall.OverwriteExisting, outputToInstall.ShowUI);
                InstallationComplete?.Invoke(this, EventArgs.Empty);
                InstallQueuedOutputs();
            }
        }

        private void DoOutputInstallation(string packageFilePath, bool forceInstallOverExisting, bool showUI)
        {
            // A relative path is resolved against the process's current working directory.
            if(!Path.IsPathRooted(packageFilePath))
            {
                packageFilePath = Path.GetFullPath(packageFilePath);
            }

            string unzippedPackage;
            // If extraction fails (missing file, bad archive), the request ends here with no
            // message, even when showUI is true.
            if(UnzipPackageIntoTemp(packageFilePath, out unzippedPackage))
            {
                string pluginId;
                try
                {
                    var reader = new PluginMetadataReader(unzippedPackage);
                    // Without UI an unsigned plugin is discarded quietly. With UI the user is
                    // asked: No stops the install, and any other answer carries on as if the
                    // plugin were signed.
                    if(!_controller.VerifySignature(reader.GetMainPluginDllPath()))
                    {
                        if(!showUI)
                        {
                            _directory.DeleteIfExists(unzippedPackage);
                            return;
                        }
                        string pluginFileName = Path.GetFileName(packageFilePath);
                        var result = _errorDialog.Show(ContextSensitiveError.PluginNotSigned, pluginFileName);

                        if(result == MessageBoxResult.No)
                        {
                            return;
                        }
                    }
                    // The plugin id becomes the folder name both in the install directory and
                    // under the staging directory.
                    pluginId = reader.GetPluginId();
                }
                catch(InvalidPluginException)
                {
                    _directory.DeleteIfExists(unzippedPackage);
                    if(showUI)
                    {
                        _errorDialog.Show(GenericError.InvalidPlugin);
                    }
                    return;
                }
                catch(IncompatiblePluginException ex)
                {
                    _directory.DeleteIfExists(unzippedPackage);
                    if(showUI)
                    {
                        _errorDialog.Show(ex.PluginIsNewer ? GenericError.NewPlugin : GenericError.OldPlugin);
                    }
                    return;
                }

                string outputInstallDir = Path.Combine(_snagitPaths.OutputInstallDirectory, pluginId);
                // An existing folder means this plugin is already installed and may be loaded, so
                // unless overwriting is forced the new copy is staged.
                if(_directory.Exists(outputInstallDir))
                {
                    if(forceInstallOverExisting)
                    {
                        // Forced path, used for bundled defaults: the old folder is deleted and
                        // the new one is moved in right away.
                        _directory.DeleteIfExists(outputInstallDir);
                        InstallOutputNow(unzippedPackage, pluginId, outputInstallDir, showUI);
                    }
                    else
                    {
                        InstallOutputOnNextRun(unzippedPackage, pluginId, outputInstallDir, showUI);
                    }
                }
                else
                {
                    InstallOutputNow(unzippedPackage, pluginId, outputInstallDir, showUI);
                }
            }
        }

        /// <summary>
        /// Each step's boolean result gates the next: make sure the staging directory exists, clear
        /// any stale staging folder for this id, move the extracted package there, write the
        /// marker, then mark the old install for deletion. A false from any step falls through to
        /// the permissions error.
        /// </summary>
        private void InstallOutputOnNextRun(string unzippedPackage, string pluginId, string oldOutputInstallDir, bool showUI)
        {
            string pluginPendingInstallDir = Path.Combine(_pendingInstallDirectory, pluginId);
            if(_directory.CreateDirectoryIfItDoesntExists(_pendingInstallDirectory))
            {
                if(_directory.DeleteIfExists(pluginPendingInstallDir))
                {
                    if(_directory.Move(unzippedPackage, pluginPendingInstallDir))
                    {
                        using(File.Create(Path.Combine(pluginPendingInstallDir, PendingInstallMarker))) {}
                        // On the next run, deletions happen before promotions, so the old folder
                        // is gone before the staged one takes its name.
                        UninstallOutputOnNextRun(oldOutputInstallDir);
                        if(showUI)
                        {
                            PromptToRestartSnagit(pluginId);
                        }
                        return;
                    }
                }
            }

            // Some part of the sequence failed because we don't have permissions
            if(showUI)
            {
                ShowInstallPermissionsError();
            }
        }

        /// <summary>
        /// Shows the installed dialog on the UI thread with the restart option. The module passed
        /// in is looked up by plugin id among the modules currently loaded.
        /// </summary>
        private void PromptToRestartSnagit(string pluginId)
        {
            UtilityMethods.CallOnUIThread(() =>
            {
                bool? dialogResult = new OutputInstalledDialog(_featureProvider.GetModules<TechSmithOutput>().FirstOrDefault(x => x.PluginId == pluginId), true).ShowDialog(_parentHandleProvider.Handle);
                if(dialogResult == true)
                {
                    lock (_queueLock)
                    {
                        // Before restarting, remaining queued requests are muted so they are
                        // processed without dialogs.
                        _queuedOutputs.ForEach(x => x.ShowUI = false);
                    }

                    // Drains the rest of the queue on this thread before the restart is requested,
                    // so every queued package has been handled first.
                    InstallQueuedOutputs();
                    _controller.TryToRestartSnagit();
                }
            }, true);
        }

        /// <summary>
        /// Immediate install: the extracted folder is moved into place and then resolved
        /// asynchronously. A failed move shows the permissions error only when showUI is true.
        /// </summary>
        private void InstallOutputNow(string unzippedPackage, string pluginId, string outputInstallDir, bool showUI)
        {
            if(_directory.Move(unzippedPackage, outputInstallDir))
            {
                if(showUI)
                {
                    // Subscribed before the async resolve starts, so the ModulesAdded notification
                    // for this folder cannot be missed.
                    _featureProvider.ModulesAdded += OnModulesAdded;
                }
                _resolver.ResolveFeaturesInDirectoryAsync(outputInstallDir);
                // The controller is told as soon as resolving has started, not when it has
                // finished.
                _controller.NotifyOutputInstalled(pluginId);
            }
            else
            {
                if(showUI)
                {
                    ShowInstallPermissionsError();
                }
            }
        }

        /// <summary>
        /// Loads a plugin that is already on disk, using the same folder-per-id layout as installs.
        /// </summary>
        public void LoadInstalledOutput(string pluginId)
        {
            string pluginDir = Path.Combine(_snagitPaths.OutputInstallDirectory, pluginId);
            _resolver.ResolveFeaturesInDirectoryAsync(pluginDir);
        }

        /// <summary>
        /// Deletions run before installs so a staged replacement can take the name of the folder it
        /// replaces. An IO or access error stops the remaining work without any report.
        /// </summary>
        public void DoPendingOutputOperations()
        {
            try
            {
                DoPendingDeleteOperations();
                DoPendingInstallOperations();
            }
            catch(IOException) {}
            catch(UnauthorizedAccessException) {}
        }

        /// <summary>
        /// One-time setup guarded by a registry flag. The flag is set even if every step failed, so
        /// this setup is never retried.
        /// </summary>
        public void InstallDefaultOutputs()
        {
            if(RegistryConfig.GetValue(BoolItem.DefaultOutputsInstalled))
            {
                return;
            }

            try
            {
                string previousVersionDir = _snagitPaths.PreviousOutputInstallDirectory;
                if(_directory.Exists(previousVersionDir))
                {
                    // The previous version's outputs are copied first, so bundled packages with
                    // the same id then replace them through the forced path.
                    _directory.Copy(previousVersionDir, _snagitPaths.OutputInstallDirectory);
                }

                var outputsDir = new DirectoryInfo(_snagitPaths.DefaultOutputsDirectory);
                foreach(var file in outputsDir.GetFiles($"*{PackageExtension}"))
                {
                    try
                    {
                        // Called directly on the current thread, bypassing the queue. Each package
                        // is wrapped so that one bad package does not stop the rest.
                        DoOutputInstallation(file.FullName, true, false);
                    }
                    catch {}
                }
            }
            catch {}

            RegistryConfig.SetValue(BoolItem.DefaultOutputsInstalled, true);
        }

        /// <summary>
        /// Removes every installed output. The root directory is removed too, but only if it holds
        /// no other subdirectories; files do not count.
        /// </summary>
        public void UninstallOutputs()
        {
            _directory.DeleteIfExists(_snagitPaths.OutputInstallDirectory);

            // Delete the parent directory if it's empty
            string parentDir = _snagitPaths.OutputInstallRootDirectory;
            if(!_directory.GetDirectories(parentDir).Any())
            {
                _directory.DeleteIfExists(parentDir);
            }
        }

        // Return true if the plugin was (or will be) uninstalled
        public bool UninstallOutput(string pluginId, bool showUI)
        {
            // A loaded plugin is only marked for deletion on the next run, while one that was not
            // found among the loaded modules is deleted at once. The null-conditional covers
            // GetModules returning null.
            var output = _featureProvider.GetModules<TechSmithOutput>()?.FirstOrDefault(x => x.PluginId == pluginId);
            string outputInstallDir = Path.Combine(_snagitPaths.OutputInstallDirectory, pluginId);
            if(output != null)
            {
                if(showUI)
                {
                    var dialog = new UninstallOutputDialog(output.Name);
                    dialog.ShowDialog();

                    if(dialog.Result == UninstallOutputDialogResult.UninstallAndRestart)
                    {
                        UninstallOutputOnNextRun(outputInstallDir);
                        _controller.TryToRestartSnagit();
                        return true;
                    }
                    else if(dialog.Result == UninstallOutputDialogResult.Uninstall)
                    {
                        UninstallOutputOnNextRun(outputInstallDir);
                        return true;
                    }

                    // Any other dialog result, such as cancelling, marks nothing and reports
                    // false.
                    return false;
                }
                else
                {
                    UninstallOutputOnNextRun(outputInstallDir);
                }
            }
            else
            {
                // This is probably a malformed output so let's just try to delete it
                _directory.DeleteIfExists(outputInstallDir);
            }
            return true;
        }

        public void ShowInstallPermissionsError()
        {
            _errorDialog.Show(GenericError.NoPermissionToInstallPlugin);
        }

        #region Deletion

        /// <summary>
        /// File.Create throws if the folder does not exist, so this needs an existing install
        /// folder. The using statement closes the empty file straight away.
        /// </summary>
        private static void UninstallOutputOnNextRun(string outputDir)
        {
            using(File.Create(Path.Combine(outputDir, PendingDeleteMarker))) { }
        }

        private void DoPendingDeleteOperations()
        {
            var installsDir = new DirectoryInfo(_snagitPaths.OutputInstallDirectory);
            // Only the presence of the marker decides a deletion; the contents of the folder are
            // never checked.
            foreach(var outputDir in installsDir.GetDirectories())
            {
                if(outputDir.GetFiles(PendingDeleteMarker).Length > 0)
                {
                    // Recursive, so the whole plugin folder goes, including the marker.
                    outputDir.Delete(recursive: true);
                }
            }
        }

        #endregion
        #region PendingInstall

        private void DoPendingInstallOperations()
        {
            if(!_directory.Exists(_pendingInstallDirectory))
            {
                return;
            }

            var sourcesDir = new DirectoryInfo(_pendingInstallDirectory);
            foreach(var pendingInstallDir in sourcesDir.GetDirectories())
            {
                var markers = pendingInstallDir.GetFiles(PendingInstallMarker);
                if(markers.Length > 0)
                {
                    // The marker is deleted before the move so the promoted folder does not carry
                    // it into the install directory.
                    markers.ForEach(x => x.Delete());

                    string newInstallDir = Path.Combine(_snagitPaths.OutputInstallDirectory, pendingInstallDir.Name);
                    // Clears anything still holding the target name so that MoveTo can succeed.
                    _directory.DeleteIfExists(newInstallDir);
                    pendingInstallDir.MoveTo(newInstallDir);
                }
            }
            sourcesDir.Delete(true);
        }

        #endregion
        #region Post-installation

        /// <summary>
        /// Subscribed once per UI install in InstallOutputNow. Shows the dialog for the first
        /// output in the added modules, then unsubscribes so later resolves do not show it again.
        /// </summary>
        private void OnModulesAdded(object sender, ModulesAddedEventArgs args)
        {
            var outputs = args.Modules.OfType<TechSmithOutput>().ToList();

            UtilityMethods.CallOnUIThread(() =>
            {
                new OutputInstalledDialog(outputs.First(), false).ShowDialog(_parentHandleProvider.Handle);
            }, true);

            _featureProvider.ModulesAdded -= OnModulesAdded;
        }

        #endregion
        #region Helpers

        private bool UnzipPackageIntoTemp(string packageFilePath, out string unzippedPackage)
        {
            // The same temp path is used for every package. It is cleared first so leftovers from
            // an earlier extraction neither merge with the new contents nor make the extraction
            // fail.
            unzippedPackage = Path.Combine(Path.GetTempPath(), "TscOutputTemp");
            _directory.DeleteIfExists(unzippedPackage);

            try
            {
                ZipFile.ExtractToDirectory(packageFilePath, unzippedPackage);
                return true;
            }
            catch
            {
                // Any exception during extraction is reduced to false, which DoOutputInstallation
                // treats as the end of the request.
                return false;
            }
        }

        /// <summary>
        /// One queued request. ShowUI is settable so that PromptToRestartSnagit can mute requests
        /// that are still waiting.
        /// </summary>
        private class OutputInstallParameters
        {
            public OutputInstallParameters(string filePath, bool overwriteExisting, bool showUI)
            {
                FilePath = filePath;
                OverwriteExisting = overwriteExisting;
                ShowUI = showUI;
            }

            public string FilePath { get; }
            public bool OverwriteExisting { get; }
            public bool ShowUI { get; set; }
        }

        #endregion
    }
}
