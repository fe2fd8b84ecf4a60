using System.Collections.Generic;
using TechSmith.ExtensibilityFramework;
using TechSmith.ExtensibilityFramework.Plugins;

namespace Dropbox
{
    /// <summary>
    /// The Dropbox plug-in the host's output framework finds (by its base class and attributes) and asks for its output.
    /// The plug-in id is 007's OutputIds.DropboxId; the architecture version is the one Snagit accepts (2.0.0).
    /// </summary>
    [PluginMetadata("{F7CA46A9-ACA5-45A6-967E-03FF5A282D01}", "Dropbox", "Uploads captures to Dropbox and copies a link to them.")]
    [FeatureMetadata("2.0.0")]
    public class DropboxPlugin : TechSmithPlugin
    {
        public const string OutputModuleId = "{3E5C8B1A-7D2F-4A96-B0C4-9F1E6D2A8C57}";

        private DropboxOutput _output;

        public override IEnumerable<IFeatureModule> GetModules()
        {
            return new List<IFeatureModule> { _output ?? (_output = new DropboxOutput(this, AppContextProvider, OutputModuleId)) };
        }
    }
}
