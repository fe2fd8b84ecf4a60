/*
 * Names registry subkey paths, each kept as Description text ending in a backslash; the last two
 * are siblings under SnagitRoot.
 */
using System.ComponentModel;

namespace SnagitCommonDotNet.Registry
{
    public enum RegistryKeyPath
    {
        [Description(@"Software\ObsaDex\")]
        ObsaDexRoot,

        [Description(@"Software\ObsaDex\SnagIt\")]
        SnagitRoot,

        [Description(@"Software\ObsaDex\SnagIt\19\")]
        SnagitPreviousVersion,

        [Description(@"Software\ObsaDex\SnagIt\20\")]
        SnagitVersion,
    }
}
