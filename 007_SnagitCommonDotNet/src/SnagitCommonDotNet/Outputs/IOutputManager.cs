using TechSmith.ExtensibilityFramework;

namespace SnagitCommonDotNet.Outputs
{
    public interface IOutputManager
    {
        OutputsViewModel ViewModel { get; }
        /// <summary>
        /// Looks the id up as an output id first. Only if that fails does it search loaded modules
        /// by plugin id.
        /// </summary>
        string GetOutputTitleById(string pluginId);
        OutputViewModel GetOutputVmById(string outputId);
        /// <summary>
        /// The None output's id accepts every document type.
        /// </summary>
        bool IdSupportsDocType(string outputId, DocumentShareType docType);
        void RefreshRegistryOutputOptions();
        void CommitRegistryOutputOptions();
        string ConvertPluginIdToOutputId(string pluginId);

        /// <summary>Raised when an output is turned on or off in the output preferences.</summary>
        event System.EventHandler<OutputEnabledStateChangedEventArgs> OutputEnabledStateChanged;
    }
}
