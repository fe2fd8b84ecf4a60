/*
 * Composes a MEF container from the DropboxPlugin type alone and checks that it exports exactly
 * one IFeature, a DropboxPlugin, with the plugin id and architecture version the output framework
 * reads.
 */
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using Dropbox;
using TechSmith.ExtensibilityFramework;
using TechSmith.ExtensibilityFramework.Plugins;
using Xunit;

namespace Snagit.Tests
{
    [Collection("Dropbox")]
    public class DropboxPluginTests
    {
        [Fact]
        public void DropboxPluginIsExportedWithTheMetadataTheOutputFrameworkReads()
        {
            using (var catalog = new TypeCatalog(typeof(DropboxPlugin))) // (an AssemblyCatalog would load the WPF windows too)
            using (var container = new CompositionContainer(catalog))
            {
                // Assert.Single fails when the catalog yields no IFeature export or more than one,
                // and Assert.IsType then demands the exact DropboxPlugin type.
                var plugin = Assert.IsType<DropboxPlugin>(Assert.Single(container.GetExportedValues<IFeature>()));

                Assert.Equal("{F7CA46A9-ACA5-45A6-967E-03FF5A282D01}", plugin.PluginId); // 007 OutputIds.DropboxId
                Assert.Equal("2.0.0", typeof(DropboxPlugin).GetCustomAttribute<FeatureMetadataAttribute>().ArchitectureVersion);
            }
        }
    }
}
