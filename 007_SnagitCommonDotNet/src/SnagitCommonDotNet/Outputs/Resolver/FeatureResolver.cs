/*
 * Loads plugin features from directories on a thread-pool thread and passes them to the shared
 * feature provider. Each directory gets its own MefWrapper, and discovery runs inside Task.Run.
 * AddFeatures runs after the await, back on the caller's synchronization context when there is
 * one. ModulesAddedEventArgs carries the list of modules that the provider raises its event with.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TechSmith.ExtensibilityFramework;

namespace SnagitCommonDotNet.Outputs.Resolver
{
    public class ModulesAddedEventArgs : System.EventArgs
    {
        public ModulesAddedEventArgs(List<IFeatureModule> modules)
        {
            Modules = modules;
        }

        public List<IFeatureModule> Modules { get; }
    }

    internal class FeatureResolver : IFeatureResolver
    {
        private readonly IThreadSafeFeatureProvider _featureProvider;
        public FeatureResolver(IThreadSafeFeatureProvider featureProvider)
        {
            _featureProvider = featureProvider;
        }

        public async Task ResolveFeaturesInDirectoriesAsync(IEnumerable<string> directories)
        {
            var features = new List<IFeature>();
            // A single task covers every directory, so one failing directory throws out of the
            // await and no features from any directory are added.
            await Task.Run(() =>
            {
                foreach (var directory in directories)
                {
                    features.AddRange(ResolveFeatures(directory));
                }
            });

            _featureProvider.AddFeatures(features);
        }

        public async Task ResolveFeaturesInDirectoryAsync(string directory)
        {
            var features = new List<IFeature>();
            await Task.Run(() => features.AddRange(ResolveFeatures(directory)));

            _featureProvider.AddFeatures(features);
        }

        private static IEnumerable<IFeature> ResolveFeatures(string directory)
        {
            var wrapper = new MefWrapper();
            // ToList forces discovery to finish inside Task.Run rather than later, when the result
            // would be enumerated.
            return wrapper.ResolveFeaturesInDirectory(directory).ToList();
        }
    }
}
