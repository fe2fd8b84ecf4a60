/*
 * Asynchronously resolves features found in a single directory or in a sequence of directories.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Outputs.Resolver
{
    public interface IFeatureResolver
    {
        Task ResolveFeaturesInDirectoriesAsync(IEnumerable<string> directories);

        Task ResolveFeaturesInDirectoryAsync(string directory);
    }
}
