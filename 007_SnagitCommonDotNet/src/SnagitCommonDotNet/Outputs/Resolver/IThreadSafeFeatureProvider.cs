/*
 * Collects features, returns their modules of a requested IFeatureModule type as a read-only list,
 * and exposes a ModulesAdded event.
 */
using System;
using System.Collections.Generic;
using TechSmith.ExtensibilityFramework;

namespace SnagitCommonDotNet.Outputs.Resolver
{
    public interface IThreadSafeFeatureProvider
    {
        event EventHandler<ModulesAddedEventArgs> ModulesAdded;
        void AddFeatures(IEnumerable<IFeature> features);
        IReadOnlyList<T> GetModules<T>() where T : IFeatureModule;
    }
}
