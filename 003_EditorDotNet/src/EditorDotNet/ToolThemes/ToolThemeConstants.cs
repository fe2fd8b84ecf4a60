using System.IO;
using SnagitCommonDotNet.Utilities;

namespace EditorDotNet.ToolThemes
{
    /// <summary>Where tool themes are kept and how their files are named (injected into ToolThemeManager, so tests can point it elsewhere).</summary>
    public class ToolThemeConstants
    {
        public ToolThemeConstants(ISnagitPaths snagitPaths)
            : this(Path.Combine(snagitPaths.UserSettingsDirectory, "Themes"))
        {
        }

        public ToolThemeConstants(string themesDir)
        {
            ThemesDir = themesDir;
            BackupDir = Path.Combine(themesDir, "Backup");
        }

        /// <summary>The user's theme files, one per theme.</summary>
        public string ThemesDir { get; }

        /// <summary>Copies of the themes as created, for resetting their quickstyles.</summary>
        public string BackupDir { get; }

        /// <summary>A theme's file name from its id.</summary>
        public string FileNameFormat { get; } = "{0}" + FileExtensionConst;

        public string FileExtension => FileExtensionConst;

        public string FilePickerFilter { get; } = "Snagit Theme (*.snagtheme)|*.snagtheme|Zip (*.zip)|*.zip";

        /// <summary>The most colours a theme can have.</summary>
        public int MaxColorsPerTheme { get; } = 6;

        private const string FileExtensionConst = ".snagtheme";
    }
}
