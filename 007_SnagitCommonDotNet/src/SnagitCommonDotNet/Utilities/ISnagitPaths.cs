/*
 * Gives read-only directory and file locations for user settings, roaming app data, installed
 * outputs with their common root plus previous and legacy folders, default outputs, default and
 * user templates, the presets XML file, and custom fonts, grouped into regions by use.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface ISnagitPaths
    {
        #region User Data Locations

        string UserSettingsDirectory { get; }
        string UserSettingsDirectoryMajorSpecific { get; }
        string AppDataRoamingSnagitDirectory { get; }

        #endregion

        #region Output Install Locations

        string OutputInstallRootDirectory { get; }
        string PreviousOutputInstallDirectory { get; }
        string OutputInstallDirectory { get; }
        string LegacyOutputInstallDirectory { get; }

        #endregion

        #region Presets

        string DefaultOutputsDirectory { get; }
        string DefaultTemplatesDirectory { get; }
        string UserTemplatesDirectory { get; }
        string PresetsXmlFilePath { get; }

        #endregion

        /// <summary>Fonts installed for Snagit only (from imported tool themes), one folder per family.</summary>
        string CustomFontsDirectory { get; }
    }
}
