using System;
using System.Linq;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.ShareHistory;
using SnagitCommonDotNet.Utilities;
using TechSmith.ExtensibilityFramework.Plugins.Output;

namespace SnagitCommonDotNet.Outputs
{
    /// <summary>The host's entry to sharing: it names the output by id, the Outputter finds the loaded output module.</summary>
    public sealed partial class Outputter : IOutputterInterop
    {
        private readonly IThreadSafeFeatureProvider _featureProvider;

        /// <summary>The container's constructor (the longest): the original dependencies plus the loaded outputs.</summary>
        public Outputter(
            IOutputController controller,
            SharingStateViewModel sharingState,
            IShareHistory shareHistory,
            IToaster toaster,
            IErrorDialog errorDialog,
            SnagitCommonDotNet.Utilities.Wrappers.IFileAccessor fileAccessor,
            IThreadSafeFeatureProvider featureProvider)
            : this(controller, sharingState, shareHistory, toaster, errorDialog, fileAccessor)
        {
            _featureProvider = featureProvider;
        }

        /// <summary>The loaded output module with this output id (or, failing that, this plug-in id); null if none.</summary>
        public TechSmithOutput FindOutput(string id)
        {
            var outputs = _featureProvider?.GetModules<TechSmithOutput>() ?? Array.Empty<TechSmithOutput>();
            return outputs.FirstOrDefault(x => string.Equals(x.Id, id, StringComparison.OrdinalIgnoreCase))
                   ?? outputs.FirstOrDefault(x => string.Equals(x.PluginId, id, StringComparison.OrdinalIgnoreCase));
        }

        async void IOutputterInterop.OutputAsync(string id, DocumentInfo docInfo)
        {
            var output = FindOutput(id);
            if (output == null)
            {
                return;
            }
            await OutputAsync(output, docInfo);
        }
    }
}
