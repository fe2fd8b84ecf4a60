/*
 * Keeps loaded plugin features in a list guarded by a lock and lets callers query their modules by
 * type. AddFeatures initializes each feature with an app-context provider built around the plugin
 * context passed to the constructor, stores it, and then raises ModulesAdded once for the whole
 * batch. GetModules reads under the same lock and skips disabled features.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TechSmith.ExtensibilityFramework;
using TechSmith.ExtensibilityFramework.Composition;
using TechSmith.ExtensibilityFramework.Plugins;

namespace SnagitCommonDotNet.Outputs.Resolver
{
    public sealed class ThreadSafeFeatureProvider : IThreadSafeFeatureProvider
    {
        private readonly IAppContextProvider _appContextProvider;
        private readonly List<IFeature> _features = new List<IFeature>();
        private readonly object _featureLock = new object();

        public ThreadSafeFeatureProvider(IPluginContext pluginContext)
        {
            var mappings = new AppContextProvider();
            mappings.Add(pluginContext);

            _appContextProvider = mappings;
        }

        public event EventHandler<ModulesAddedEventArgs> ModulesAdded;

        public void AddFeatures(IEnumerable<IFeature> features)
        {
            var featuresList = features.ToList();

            foreach (var feature in featuresList)
            {
                // Initialize runs outside the lock, so a feature reaches GetModules only after it
                // has been initialized.
                feature.Initialize(_appContextProvider);

                lock (_featureLock)
                {
                    _features.Add(feature);
                }
            }

            // The event lists the modules of every added feature, enabled or not, and is raised
            // outside the lock, even for an empty batch.
            var modules = featuresList.SelectMany(x => x.GetModules()).ToList();
            ModulesAdded?.Invoke(this, new ModulesAddedEventArgs(modules));
        }

        public IReadOnlyList<T> GetModules<T>() where T : IFeatureModule
        {
            var modules = new List<T>();

            lock (_featureLock)
            {
                foreach (var feature in _features)
                {
                    if (feature.IsEnabled)
                    {
                        modules.AddRange(feature.GetModules().OfType<T>());
                    }
                }
            }

            // A new list is returned, so callers can enumerate it without holding the lock.
            return modules;
        }
    }
}
