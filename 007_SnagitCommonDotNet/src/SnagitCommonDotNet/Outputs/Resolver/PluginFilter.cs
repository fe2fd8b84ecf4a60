/*
 * Catalog filter that keeps at most one file per directory: the first .dll, in the given order,
 * that defines a type whose direct base type has the simple name TechSmithPlugin. Mono.Cecil reads
 * each candidate's metadata without loading the assembly into the process.
 */
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;
using TechSmith.ExtensibilityFramework;
using TechSmith.ExtensibilityFramework.Composition;
using TechSmith.ExtensibilityFramework.Composition.Catalogs;
using TechSmith.ExtensibilityFramework.Plugins;


namespace SnagitCommonDotNet.Outputs.Resolver
{
    internal sealed class PluginFilter : ICatalogFilter
    {
        public IEnumerable<string> FilterFiles(IEnumerable<string> filePaths)
        {
            // FirstOrDefault stops at the first match, so later DLLs are never read; the extension
            // check is case-sensitive, so a file ending in ".DLL" is skipped.
            string pluginDllFilePath = filePaths.FirstOrDefault(x => x.EndsWith(".dll") && DllContainsPlugin(x));

            if (!string.IsNullOrEmpty(pluginDllFilePath))
            {
                return new[] { pluginDllFilePath };
            }

            return new List<string>();
        }
        
        private static bool DllContainsPlugin(string dllFilePath)
        {
            // A file that is not a readable .NET assembly throws here, and the exception leaves
            // FilterFiles.
            AssemblyDefinition assemblyDefinition = AssemblyDefinition.ReadAssembly(dllFilePath);
            if (assemblyDefinition?.MainModule == null)
            {
                return false;
            }

            var types = assemblyDefinition?.MainModule?.GetTypes();
            foreach (var typeDefinition in types)
            {
                // Only the simple name of the direct base type is compared, not its namespace or
                // assembly, so an indirect subclass does not match.
                if (typeDefinition?.BaseType?.Name == typeof(TechSmithPlugin).Name)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
