/*
 * Runs a single MEF composition over one directory and collects every exported IFeature from the
 * files that PluginFilter lets through.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using TechSmith.ExtensibilityFramework;
using TechSmith.ExtensibilityFramework.Composition.Catalogs;

namespace SnagitCommonDotNet.Outputs.Resolver
{
    /// <summary>
    /// Composition fills this instance's field, so FeatureResolver creates a new wrapper for each
    /// directory.
    /// </summary>
    internal sealed class MefWrapper
    {
        [ImportMany(typeof(IFeature))]
        private IEnumerable<IFeature> _features;

        public IEnumerable<IFeature> ResolveFeaturesInDirectory(string directory)
        {
            using (var catalog = new FilteredDirectoryCatalog(directory, new PluginFilter()))
            {
                using (var container = new CompositionContainer(catalog))
                {
                    container.ComposeParts(this);
                    // When nothing was imported, an empty list takes the place of a null field.
                    return _features ?? new List<IFeature>();
                }
            }
        }
    }
}
