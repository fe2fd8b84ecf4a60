// Test data: an output plug-in that "shares" a file by copying it into its settings folder.
using System.Collections.Generic;
using System.IO;
using System.Threading;
using TechSmith.ExtensibilityFramework;
using TechSmith.ExtensibilityFramework.Plugins;
using TechSmith.ExtensibilityFramework.Plugins.Output;

namespace SamplePlugin
{
    [PluginMetadata("{5A3C1E0B-7A51-4C6B-9C1D-0E4B7C2F9A11}", "Sample Folder", "Copies the capture into a folder")]
    [FeatureMetadata("2.0.0")]
    public class SampleFolderPlugin : TechSmithPlugin
    {
        private List<IFeatureModule> _modules;

        /// <summary>
        /// The list is built on the first call and cached, so every later call returns the same
        /// list holding the same SampleFolderOutput instance.
        /// </summary>
        public override IEnumerable<IFeatureModule> GetModules() =>
            _modules ?? (_modules = new List<IFeatureModule> { new SampleFolderOutput(this, AppContextProvider) });
    }

    public class SampleFolderOutput : TechSmithOutput
    {
        public SampleFolderOutput(TechSmithPlugin plugin, IAppContextProvider appContextProvider)
            : base(plugin, appContextProvider, "{0B8E4D2A-3F6C-4E1B-8A7D-5C9F1E2B3D44}") { }

        public override bool CanReportProgress => true;

        public override IEnumerable<FileFormat> SupportedFileFormats => new[] { FileFormat.Png, FileFormat.Jpg, FileFormat.Mp4 };

        protected override IEnumerable<OutputResultInfo> Output(IEnumerable<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken)
        {
            var results = new List<OutputResultInfo>();
            foreach (var file in files)
            {
                // Checked before each copy: cancelling stops ahead of the next file, files already
                // copied stay in the folder, and the exception means no results are returned.
                cancelToken.ThrowIfCancellationRequested();
                // Only the file name is kept, so two inputs with the same name from different
                // folders reach one path; overwrite is on, so the later copy replaces the earlier
                // one, yet each still gets a Completed result.
                var destination = Path.Combine(SettingsDirectory, Path.GetFileName(file.FilePath));
                File.Copy(file.FilePath, destination, true);
                // The value is 100 after every file rather than a share of the batch, so with
                // three files progress reads 100 three times.
                listener.ReportOutputProgress(100);
                results.Add(new OutputResultInfo { Result = OutputResult.Completed, OutputLocation = destination, Message = "Copied" });
            }
            return results;
        }
    }
}
