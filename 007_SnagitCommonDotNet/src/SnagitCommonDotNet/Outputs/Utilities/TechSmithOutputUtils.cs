/*
 * Helpers for output plugins: locating an output's icon file, turning it into a WPF bitmap, and
 * checking plugin architecture versions. The icon path comes from finding the output's id among
 * the TechSmithOutput modules of enabled features, then joining the output install directory, that
 * module's plugin id and Icon.ico. Both lookups resolve their services from the dependency
 * container on every call.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using static TechSmith.DependencyInjection.Dependency;
using TechSmith.ExtensibilityFramework.Plugins.Output;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Outputs.Utilities
{
    internal static class TechSmithOutputUtils
    {
        public static BitmapSource GetIconForOutput(TechSmithOutput output)
        {
            if (output != null)
            {
                // An unknown id gives an empty path, which File.Exists treats as false, so the
                // method returns null.
                var iconFileName = GetIconLocationForOutput(output.Id);
                if (File.Exists(iconFileName))
                {
                    return Imaging.CreateBitmapSourceFromHIcon(Icon.ExtractAssociatedIcon(iconFileName).Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                }

            }

            return null;
        }

        public static string GetIconLocationForOutput(string outputId)
        {
            var threadSafeFeatureProvider = DependencyContainer.Resolve<IThreadSafeFeatureProvider>();
            var snagitPaths = DependencyContainer.Resolve<ISnagitPaths>();

            // Ids are matched ignoring case; if several modules share an id, the first one found
            // wins.
            var feature = threadSafeFeatureProvider.GetModules<TechSmithOutput>().FirstOrDefault(x => string.Equals(x.Id, outputId, System.StringComparison.OrdinalIgnoreCase));
            if (feature != null)
            {
                return Path.Combine(snagitPaths.OutputInstallDirectory, feature.PluginId, "Icon.ico");
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks if Snagit can use this Architecture version
        /// </summary>
        /// <param name="architectureVersion">The version we want to check if Snagit can use</param>
        /// <returns>True if Snagit can use this architecture version, false otherwise</returns>
        public static bool SnagitCanUseThisArchitectureVersion(System.Version architectureVersion, out bool pluginIsNewer)
        {
            // The host is at 2.0.0. A plugin at 2.0.0 or 2.0 is usable and not newer. A plugin at
            // 1.5.0 fails because its major version differs. A plugin at 2.1.0 fails and sets
            // pluginIsNewer, as does 3.0.0.
            System.Version mineVersion = System.Version.Parse("2.0.0");

            pluginIsNewer = architectureVersion > mineVersion;

            var sameMajorVersion = mineVersion.Major == architectureVersion.Major;
            return sameMajorVersion && mineVersion >= architectureVersion;
        }


    }
}
