/*
 * Keeps the application's list of share outputs and exposes it as a bindable view model. Built-in
 * outputs arrive through LoadBuiltInOutput. Installed plugin outputs are found by scanning the
 * install directory with the feature resolver. The feature provider's ModulesAdded event turns
 * each new output module into an OutputViewModel with options, uninstall and update commands.
 * Changes to the Outputs collection run on the UI thread and end with NotifyOutputsUpdated, so
 * bindings to Outputs, EnabledOutputs and ShareLinkOutput refresh. Other members map between
 * plugin ids and output ids, check document-type support, copy email and clipboard options to and
 * from the registry, and fix a default display order.
 */
using System;
using System.Linq;
using System.Windows.Data;
using TechSmith.DependencyInjection;
using TechSmith.ExtensibilityFramework.Plugins.Output;
using WPFCommonViewModel.Command;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using TechSmith.ExtensibilityFramework.Plugins;

namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// The constructor builds ViewModel and subscribes to ModulesAdded, so any module loaded after
    /// construction is added to the list automatically.
    /// </summary>
    public class OutputManager : IOutputManager, IOutputManagerInterop
    {
        public OutputsViewModel ViewModel { get; }

        /// <summary>
        /// Raised only by SetOutputEnabled, and only after the enabled state has really changed.
        /// </summary>
        public event EventHandler<OutputEnabledStateChangedEventArgs> OutputEnabledStateChanged;

        /// <summary>Turns an output on or off and tells those listening (the editor's toolbar drops disabled outputs).</summary>
        public void SetOutputEnabled(string outputId, bool enabled)
        {
            var output = GetOutputVmById(outputId);
            // Unknown ids and requests that change nothing return early, so neither the property
            // notifications nor the event fire. GetOutputVmById can also return the shared None
            // output, which this method will toggle like any other.
            if (output == null || output.IsEnabled == enabled)
            {
                return;
            }

            output.IsEnabled = enabled;
            // Property notifications go out first, then the event carries the changed view model
            // to its listeners.
            ViewModel.NotifyOutputsUpdated();
            OutputEnabledStateChanged?.Invoke(this, new OutputEnabledStateChangedEventArgs(output));
        }

        private readonly IOutputController _controller;
        private readonly IFeatureResolver _resolver;
        private readonly ISnagitPaths _snagitPaths;
        private readonly IThreadSafeFeatureProvider _featureProvider;
        private readonly IOutputInstaller _outputInstaller;
        private readonly IOutputUpdater _outputUpdater;
        private readonly IRegistryConfig _registry;
        private readonly IDirectory _directory;

        public OutputManager(
            IOutputController controller,
            IFeatureResolver resolver,
            ISnagitPaths snagitPaths,
            IThreadSafeFeatureProvider featureProvider,
            IOutputInstaller outputInstaller,
            IOutputUpdater outputUpdater,
            IRegistryConfig registry,
            IDirectory directory)
        {
            _controller = controller;
            _resolver = resolver;
            _snagitPaths = snagitPaths;
            _featureProvider = featureProvider;
            _outputInstaller = outputInstaller;
            _outputUpdater = outputUpdater;
            _registry = registry;
            _directory = directory;

            // The folder is created before the write check below, so CanWriteToDirectory tests an
            // existing directory rather than failing on a missing one.
            var outputInstallDir = _snagitPaths.OutputInstallDirectory;
            directory.CreateDirectoryIfItDoesntExists(outputInstallDir);

            // CanEditOutputs needs all three conditions: a writable install folder, an updater
            // that can update, and AllowOutputManager set in the registry. It is computed once
            // here and is not re-evaluated afterwards. The update-check command can run only while
            // it is true, and it passes the live Outputs collection without awaiting the returned
            // task.
            ViewModel = new OutputsViewModel()
            {
                CanEditOutputs = directory.CanWriteToDirectory(outputInstallDir) &&
                    _outputUpdater.CanUpdateOutputs() &&
                    _registry.GetValue(BoolItem.AllowOutputManager),
                CheckForOutputUpdates = new RelayCommand(
                    () => { _outputUpdater.CheckForOutputUpdatesAsync(ViewModel.Outputs); },
                    () => ViewModel.CanEditOutputs)
            };

            _featureProvider.ModulesAdded += OnModulesAdded;
        }

        /// <summary>
        /// The output is added on the UI thread only when no existing entry has the same id,
        /// compared case-sensitively. The icon handle is destroyed whether or not an output was
        /// added, so the caller gives up the handle with this call.
        /// </summary>
        public void LoadBuiltInOutput(string id, string title, string description, IntPtr iconHandle, DocumentShareType shareTypes)
        {
            UtilityMethods.CallOnUIThread(() =>
                                         {
                                             if (ViewModel.Outputs.All(y => y == null || (y != null && y.OutputId != id)))
                                             {
                                                 var outputVm = new OutputViewModel(id, title, description, iconHandle, shareTypes);
                                                 ViewModel.Outputs.Add(outputVm);
                                                 ViewModel.NotifyOutputsUpdated();
                                             }

                                             NativeMethods.DestroyIcon(iconHandle);
                                         });
        }

        /// <summary>
        /// Wrapper for callers that cannot await; it returns to the caller at the first await
        /// inside LoadInstalledOutputsAsync.
        /// </summary>
        public async void LoadInstalledOutputs()
        {
            await LoadInstalledOutputsAsync();
        }

        public async System.Threading.Tasks.Task LoadInstalledOutputsAsync()
        {
            try
            {
                // Every subfolder except the one named PendingInstall goes to the resolver in a
                // single call. Access-denied and missing-folder errors are swallowed, so the sort
                // below still runs.
                var dirs = _directory.GetDirectories(_snagitPaths.OutputInstallDirectory);
                var list = dirs.Where(dir => System.IO.Path.GetFileName(dir) != "PendingInstall").ToList();
                await _resolver.ResolveFeaturesInDirectoriesAsync(list);
            }
            catch (UnauthorizedAccessException)
            {
                //if a Portable Snagit is being used, the Outputs folder might not exist
            }
            catch(System.IO.DirectoryNotFoundException)
            {
                // directory doesn't exist
            }

            UtilityMethods.CallOnUIThread(() =>
                                         {
                                             // Sort key is the PluginId's position in
                                             // DefaultOutputOrder, matched case-sensitively.
                                             // Example: "25231" gets key 1, while an id not in the
                                             // list gets 19, the list's count, so it sorts after
                                             // every known output.
                                             ViewModel.Outputs.Sort(item =>
                                             {
                                                  int index = DefaultOutputOrder.IndexOf(item.PluginId);
                                                  if (index == -1)
                                                  {
                                                      // Puts newly installed outputs at the bottom of the list
                                                      return DefaultOutputOrder.Count;
                                                  }

                                                  return index;
                                             });

                                             ViewModel.NotifyOutputsUpdated();
                                         });
        }

        /// <summary>
        /// Only modules of the output type are taken. The whole batch is processed in one UI-thread
        /// call, and a single notification follows the loop even when nothing was added.
        /// </summary>
        private void OnModulesAdded(object sender, ModulesAddedEventArgs args)
        {
            var outputs = args.Modules.OfType<TechSmithOutput>();

            //Even though the OutputManager uses the dispatcher by default (explicitly declared here)
            //older version of build/CI machine may not have compiled in the dispatcher version of
            //Output Manager.
            UtilityMethods.CallOnUIThread(() =>
            {
                foreach (var output in outputs)
                {
                    //  don't add if already exists.
                    if (ViewModel.Outputs.All(y => y.PluginId != output.PluginId))
                    {
                        // A failure building one view model or its commands skips only that
                        // module; the rest of the batch is still added.
                        try
                        {
                            var outputVm = new OutputViewModel(output);
                            // The options command is enabled only while the view model reports
                            // HasOptions.
                            outputVm.ShowOptionsCommand = new RelayCommand(() => ShowOutputOptions(output), () => outputVm.HasOptions);
                            // IsPendingUninstall takes the installer's result. A true result keeps
                            // the output in Outputs but drops it from EnabledOutputs.
                            outputVm.UninstallOutputCommand = new RelayCommand(() => { outputVm.IsPendingUninstall = _outputInstaller.UninstallOutput(outputVm.PluginId, true); });
                            outputVm.UpdateOutputCommand = new RelayCommand(() => { _outputUpdater.UpdateOutputAsync(outputVm); });
                            ViewModel.Outputs.Add(outputVm);
                        }
                        catch
                        {
                            // don't add the output if there is an error creating the output view model
                            continue;
                        }
                    }
                }

                ViewModel.NotifyOutputsUpdated();
            }, keepModal: true);
        }

        public OutputViewModel GetOutputVmById(string outputId)
        {
            // The None sentinel is returned before the list search, so it resolves even though it
            // is never stored in Outputs. Other ids match case-insensitively, and null comes back
            // when nothing matches.
            if (outputId == OutputViewModel.None.OutputId)
            {
                return OutputViewModel.None;
            }
            return ViewModel.Outputs.FirstOrDefault(x => string.Equals(x.OutputId, outputId, StringComparison.OrdinalIgnoreCase));
        }
        private void ShowOutputOptions(TechSmithOutput output)
        {
            // This GUID equals OutputIdProvider.ScreencastId. Its options open only after the
            // controller's preparation returns true; false cancels silently.
            if (output.PluginId == "{672CDBDB-0270-4eb9-83EC-216377522D21}" && !_controller.PrepareScreencast())
            {
                return;
            }

            // This GUID equals OutputIdProvider.RelayId and follows the same prepare-then-show
            // rule.
            if (output.PluginId == "{094AE5CB-62E5-4845-8ED6-617D9FE893DD}" && !_controller.PrepareRelay())
            {
                return;
            }

            try
            {
                output.ShowOptions();
            }
            catch
            {
                // don't let a crash in an output plugin impact our ability to use the app.
            }
        }

        /// <summary>
        /// Apart from None, an id is accepted only when an output with exactly that id,
        /// case-sensitive, has every flag bit of docType. If docType combines two flags, both must
        /// be present. An unknown id gives false.
        /// </summary>
        public bool IdSupportsDocType(string outputId, DocumentShareType docType)
        {
            //Special case: the "None" output is always allowed to use any documentTypes
            if (outputId == OutputViewModel.None.OutputId)
            {
                return true;
            }

            return ViewModel.Outputs.Any(output => (output.OutputId == outputId) && output.ShareTypes.HasFlag(docType));
        }

        public void RefreshRegistryOutputOptions()
        {
            // "25231" and "25234" are OutputIdProvider.EmailId and ClipboardId. Either step is
            // skipped when that output is absent or its Options are of another type.
            // CommitRegistryOutputOptions writes the same three registry keys in the opposite
            // direction.
            var emailVm = GetOutputVmById("25231")?.Options as EmailOptionsViewModel;
            if (emailVm != null)
            {
                emailVm.PasteAsHTML =_registry.GetValue(BoolItem.EmailOutputOptionsUseHtml);
                emailVm.EmbedImagesInEmail = _registry.GetValue(BoolItem.EmailOutputOptionEmbedImages);
            }
            var clipboardVm = GetOutputVmById("25234")?.Options as ClipboardOptionsViewModel;
            if (clipboardVm != null)
            {
                clipboardVm.PreventClipboardTransparency = _registry.GetValue(BoolItem.ClipboardOutputOptionPreventTransparency);
            }
        }

        public void CommitRegistryOutputOptions()
        {
            var emailVm = GetOutputVmById("25231")?.Options as EmailOptionsViewModel;
            if (emailVm != null)
            {
                _registry.SetValue(BoolItem.EmailOutputOptionsUseHtml, emailVm.PasteAsHTML);
                _registry.SetValue(BoolItem.EmailOutputOptionEmbedImages, emailVm.EmbedImagesInEmail);
            }
            var clipboardVm = GetOutputVmById("25234")?.Options as ClipboardOptionsViewModel;
            if (clipboardVm != null)
            {
                _registry.SetValue(BoolItem.ClipboardOutputOptionPreventTransparency, clipboardVm.PreventClipboardTransparency);
            }
        }

        public string ConvertPluginIdToOutputId(string pluginId)
        {
            // Searches every module the provider has loaded, not just the view model list,
            // matching case-insensitively. Returns null when none match.
            return _featureProvider.GetModules<TechSmithOutput>().FirstOrDefault(x => string.Equals(x.PluginId, pluginId, StringComparison.OrdinalIgnoreCase))?.Id;
        }

        public StringListContainer GetSupportedImageExtensions(string pluginId)
        {
            // An empty container, with Values left null, is returned when the module is unknown,
            // lists no formats, or does not support images. Otherwise the extensions of all
            // image-type formats are flattened into one list.
            var techSmithOutput = _featureProvider.GetModules<TechSmithOutput>().FirstOrDefault(x => string.Equals(x.PluginId, pluginId, StringComparison.OrdinalIgnoreCase));
            if (techSmithOutput?.SupportedFileFormats == null || techSmithOutput.SupportsImages == false)
            {
                return new StringListContainer();
            }

            var imageFormats = techSmithOutput.SupportedFileFormats.Where(x => x.IsOfType(FileFormatType.Image));
            return new StringListContainer { Values = imageFormats.SelectMany(x => x.GetExtensions()).ToList() };
        }

        public bool IsValidPluginId(string pluginId)
        {
            // Only outputs already in the view model list count here, unlike the provider-wide
            // lookups above.
            return ViewModel.Outputs.Any(x => string.Equals(x.PluginId, pluginId, StringComparison.OrdinalIgnoreCase));
        }

        public bool CanEditOutputs()
        {
            return ViewModel.CanEditOutputs;
        }

        /// <summary>
        /// The argument is first matched as an output id in the view model list,
        /// case-insensitively. Only when that fails are the provider's modules searched by PluginId
        /// with an exact comparison, returning that module's Name or null.
        /// </summary>
        public string GetOutputTitleById(string pluginId)
        {
            // Check installed outputs
            var output = GetOutputVmById(pluginId);
            if (output == null)
            {
                // Check for uninstalled outputs
                return _featureProvider.GetModules<TechSmithOutput>().FirstOrDefault(x => x.PluginId == pluginId)?.Name;
            }
            return output.Title;
        }

        public string GetOutputIconLocationById(string outputId)
        {
            return Outputs.Utilities.TechSmithOutputUtils.GetIconLocationForOutput(outputId);
        }

        /// <summary>
        /// Position in this list is the sort key in LoadInstalledOutputsAsync. Ids missing from it
        /// sort after all of these.
        /// </summary>
        private static readonly System.Collections.Generic.List<string> DefaultOutputOrder = new System.Collections.Generic.List<string>
         {
             "25235",
             "25231",
             "25232",
             "25233",
             "25234",
             "25239",
             "{0BBFE402-CCA1-4f64-9322-13B66D841049}",
             "{25D005BF-FE63-4cce-AA25-CE952B1D9381}",
             "{54050FBB-F2AE-404b-8BFD-7EE3EC784A52}",
             "{7E230376-4C82-4539-A828-CE1BB88A8F9F}",
             "{672CDBDB-0270-4eb9-83EC-216377522D21}",
             "{293600C7-E7B6-4f06-9329-D8522A33C7E8}",
             "{094AE5CB-62E5-4845-8ED6-617D9FE893DD}",
             "{841BFDCA-6A9A-4EBC-BC7E-194AA5DCE428}",
             "{94330D48-EB33-49BB-87F1-AD8C0352C010}",
             "{F7CA46A9-ACA5-45A6-967E-03FF5A282D01}",
             "{808B71EE-F742-4561-9EEA-B75D85DFF706}",
             "{7A1E68F2-E5EA-41EC-B6C8-2507449513C4}",
             "{BFDBD8EA-0B06-4D4E-8A1B-86E4082D5166}"
         };
    }

    /// <summary>
    /// EnabledOutputs and ShareLinkOutput are recomputed on every read. Bindings see them change
    /// only when NotifyOutputsUpdated runs after Outputs, or an item's IsEnabled or
    /// IsPendingUninstall, changes.
    /// </summary>
    public class OutputsViewModel : WPFCommonViewModel.ViewModel.ViewModelBase
    {
        public System.Collections.ObjectModel.ObservableCollection<OutputViewModel> Outputs { get; } = new System.Collections.ObjectModel.ObservableCollection<OutputViewModel>();
        /// <summary>
        /// Raises change notifications for all three list-shaped properties. ShareLinkOutput
        /// matches on PluginId, or on OutputId when PluginId is null, ignoring case, and is
        /// searched only among enabled outputs.
        /// </summary>
        public void NotifyOutputsUpdated()
        {
            OnPropertyChanged("Outputs");
            OnPropertyChanged(nameof(EnabledOutputs));
            OnPropertyChanged(nameof(ShareLinkOutput));
        }

        public bool CanEditOutputs { get; set; }

        /// <summary>The outputs the user can share to (installed, enabled, not being uninstalled).</summary>
        public System.Collections.Generic.List<OutputViewModel> EnabledOutputs => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(Outputs, o => o.IsEnabled && !o.IsPendingUninstall));

        /// <summary>The output that makes a share link (Screencast), when installed.</summary>
        public OutputViewModel ShareLinkOutput => System.Linq.Enumerable.FirstOrDefault(EnabledOutputs, o => string.Equals(o.PluginId ?? o.OutputId, "{672CDBDB-0270-4eb9-83EC-216377522D21}", System.StringComparison.OrdinalIgnoreCase));

        public RelayCommand CheckForOutputUpdates { get; set; }
    }

    /// <summary>
    /// Fixed output ids: built-in outputs use short numeric strings and plugin outputs use braced
    /// GUIDs. OutputManager repeats several of these same strings as literals.
    /// </summary>
    class OutputIdProvider : IOutputIdProvider
    {
        public string EmailId => "25231";
        public string FtpId => "25232";
        public string ProgramId => "25233";
        public string ClipboardId => "25234";
        public string FileId => "25235";
        public string PrintId => "25239";
        public string WordId => "{0BBFE402-CCA1-4f64-9322-13B66D841049}";
        public string PowerpointId => "{25D005BF-FE63-4cce-AA25-CE952B1D9381}";
        public string ExcelId => "{54050FBB-F2AE-404b-8BFD-7EE3EC784A52}";
        public string Onenote2013Id => "{7E230376-4C82-4539-A828-CE1BB88A8F9F}";
        public string ScreencastId => "{672CDBDB-0270-4eb9-83EC-216377522D21}";
        public string CamtasiaId => "{293600C7-E7B6-4f06-9329-D8522A33C7E8}";
        public string YoutubeId => "{841BFDCA-6A9A-4EBC-BC7E-194AA5DCE428}";
        public string GoogleDriveId => "{94330D48-EB33-49BB-87F1-AD8C0352C010}";
        public string EvernoteId => "{96A3DC28-0C3E-4CB3-95C7-F751ABC27F5D}";
        public string FacebookId => "{b8b1e86e-bbf8-4e45-a94e-423604c9b12c}";
        public string TwitterId => "{2485098E-1ACB-4f7c-9D6D-F207A433AC60}";
        public string RelayId => "{094AE5CB-62E5-4845-8ED6-617D9FE893DD}";
        public string DropboxId => "{F7CA46A9-ACA5-45A6-967E-03FF5A282D01}";
        public string SlackId => "{BFDBD8EA-0B06-4D4E-8A1B-86E4082D5166}";
        public string BoxId => "{7A1E68F2-E5EA-41EC-B6C8-2507449513C4}";
    }

    /// <summary>
    /// Values is null unless it is set, as in the empty result of GetSupportedImageExtensions.
    /// </summary>
    public class StringListContainer
    {
        public System.Collections.Generic.List<string> Values { get; set; }
    }

    [ValueConversion(typeof(string), typeof(OutputViewModel))]
    public class PluginIdToOutputTitleConverter : IValueConverter
    {
        /// <summary>
        /// Resolves the manager from the dependency container on each call and returns the title,
        /// or null for an unknown id.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string pluginId = (string)value;
            return Dependency.DependencyContainer.Resolve<IOutputManager>().GetOutputTitleById(pluginId);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // A null selection maps back to the None output's id rather than null.
            OutputViewModel output = (OutputViewModel)value;
            if (output == null)
            {
                return OutputViewModel.None.OutputId;
            }

            return output.OutputId;
        }
    }
}
