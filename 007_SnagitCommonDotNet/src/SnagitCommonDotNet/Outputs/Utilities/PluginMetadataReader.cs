/*
 * Reads plugin facts from the DLLs in a folder through Mono.Cecil metadata, without loading the
 * assemblies. The constructor checks the plugin's architecture version first, so construction
 * throws IncompatiblePluginException when that check fails, or InvalidPluginException when no DLL
 * carries the feature attribute. Each lookup rereads the DLLs in the order Directory.GetFiles
 * returns them, and the first match wins.
 */
using System;
using System.IO;
using Mono.Cecil;
using System.Reflection;
using TechSmith.ExtensibilityFramework;

namespace SnagitCommonDotNet.Outputs.Utilities
{
    internal class PluginMetadataReader
    {
        private readonly string[] _dlls;

        public PluginMetadataReader(string outputDirectory)
        {
            // Only top-level DLLs are scanned. An empty folder makes the constructor throw
            // InvalidPluginException.
            _dlls = Directory.GetFiles(outputDirectory, "*.dll", SearchOption.TopDirectoryOnly);
            VerifyPluginPackage();
        }

        private void VerifyPluginPackage()
        {
            // The supports flag from the check is passed into the exception.
            if (!TechSmithOutputUtils.SnagitCanUseThisArchitectureVersion(GetPluginArchitectureVersion(), out bool supports))
            {
                throw new IncompatiblePluginException(supports);
            }
        }

        public string GetPluginId()
        {
            foreach (var dll in _dlls)
            {
                // Takes the first constructor argument of PluginMetadataAttribute. The first DLL
                // yielding a non-empty value wins.
                var pluginId = GetAttributeConstructorParameterIfExists(dll, typeof(TechSmith.ExtensibilityFramework.Plugins.PluginMetadataAttribute), 0);
                if (!string.IsNullOrEmpty(pluginId))
                {
                    return pluginId;
                }
            }

            throw new InvalidPluginException();
        }

        private Version GetPluginArchitectureVersion()
        {
            foreach (var dll in _dlls)
            {
                var versionStr = GetAttributeConstructorParameterIfExists(dll, typeof(FeatureMetadataAttribute), 0);
                // Unparseable text moves the search on to the next DLL. For example, "1.2" is
                // returned, but "abc" is skipped.
                if (!string.IsNullOrEmpty(versionStr) && Version.TryParse(versionStr, out Version version))
                {
                    return version;
                }
            }

            throw new InvalidPluginException();
        }

        public string GetMainPluginDllPath()
        {
            foreach (var dll in _dlls)
            {
                // A file Cecil can't read throws here, and this method doesn't catch it.
                var assemblyDefinition = AssemblyDefinition.ReadAssembly(dll);
                if (assemblyDefinition?.MainModule != null)
                {
                    foreach (var typeDefinition in assemblyDefinition?.MainModule?.GetTypes())
                    {
                        // Compares only the short name of the direct base type, so a class
                        // deriving through an intermediate type doesn't match.
                        if (typeDefinition?.BaseType?.Name == typeof(TechSmith.ExtensibilityFramework.Plugins.TechSmithPlugin).Name)
                        {
                            return dll;
                        }
                    }
                }
            }

            throw new InvalidPluginException();
        }

        private static string GetAttributeConstructorParameterIfExists(string filePath, Type attributeType, int parameterConstructorIdx)
        {
            var assemblyDefinition = AssemblyDefinition.ReadAssembly(filePath);
            if (assemblyDefinition?.MainModule == null)
            {
                return string.Empty;
            }

            // The first matching attribute found decides the result; later types aren't examined.
            foreach (var typeDefinition in assemblyDefinition?.MainModule?.GetTypes())
            {
                foreach (var customAttribute in typeDefinition.CustomAttributes)
                {
                    if (customAttribute?.AttributeType?.FullName != attributeType.FullName)
                    {
                        continue;
                    }

                    try
                    {
                        // An index past the argument list yields an empty string instead of an
                        // exception.
                        return (string)(customAttribute?.ConstructorArguments[parameterConstructorIdx].Value);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        return string.Empty;
                    }
                }
            }

            // No type in the assembly carries the attribute.
            return string.Empty;
        }
    }
}
