// Stand-in for the maker's TechSmith.ExtensibilityFramework (≡ ObsaDex.ExtensibilityFramework): features found
// by MEF in plug-in folders, their modules, and the context objects the app hands to them.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;

namespace TechSmith.ExtensibilityFramework
{
    /// <summary>A unit the app discovers (MEF contract IFeature) and asks for its modules.</summary>
    public interface IFeature
    {
        bool IsEnabled { get; }
        void Initialize(IAppContextProvider appContextProvider);
        IEnumerable<IFeatureModule> GetModules();
    }

    /// <summary>One module of a feature, e.g. an output.</summary>
    public interface IFeatureModule
    {
        string Id { get; }
    }

    /// <summary>Gives features the context objects the app provides, by type.</summary>
    public interface IAppContextProvider
    {
        T Get<T>() where T : class;
    }

    /// <summary>The architecture version a feature was built against (read by the app with Mono.Cecil).</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public sealed class FeatureMetadataAttribute : Attribute
    {
        public FeatureMetadataAttribute(string architectureVersion) => ArchitectureVersion = architectureVersion;

        public string ArchitectureVersion { get; }
    }
}

namespace TechSmith.ExtensibilityFramework.Composition
{
    /// <summary>The app's context objects, stored by the type they are added as.</summary>
    public class AppContextProvider : IAppContextProvider
    {
        private readonly Dictionary<Type, object> _contexts = new Dictionary<Type, object>();

        public void Add<T>(T context) where T : class
        {
            lock (_contexts)
                _contexts[typeof(T)] = context;
        }

        public T Get<T>() where T : class
        {
            lock (_contexts)
            {
                if (_contexts.TryGetValue(typeof(T), out var exact))
                    return (T)exact;
                return _contexts.Values.OfType<T>().FirstOrDefault();
            }
        }
    }
}

namespace TechSmith.ExtensibilityFramework.Composition.Catalogs
{
    /// <summary>Chooses which files of a folder are loaded as parts.</summary>
    public interface ICatalogFilter
    {
        IEnumerable<string> FilterFiles(IEnumerable<string> filePaths);
    }

    /// <summary>A MEF catalog of the assemblies of one folder that the filter keeps.</summary>
    public class FilteredDirectoryCatalog : ComposablePartCatalog
    {
        private readonly AggregateCatalog _catalog = new AggregateCatalog();

        public FilteredDirectoryCatalog(string path, ICatalogFilter filter)
        {
            Path = path;
            var files = Directory.Exists(path)
                ? Directory.GetFiles(path, "*.*", SearchOption.TopDirectoryOnly)
                : new string[0];
            foreach (var file in filter.FilterFiles(files))
                _catalog.Catalogs.Add(new AssemblyCatalog(file));
        }

        public string Path { get; }

        public override IQueryable<ComposablePartDefinition> Parts => _catalog.Parts;

        public override IEnumerable<Tuple<ComposablePartDefinition, ExportDefinition>> GetExports(ImportDefinition definition) =>
            _catalog.GetExports(definition);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _catalog.Dispose();
            base.Dispose(disposing);
        }
    }
}
