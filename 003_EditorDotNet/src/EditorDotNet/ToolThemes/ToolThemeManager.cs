namespace EditorDotNet.ToolThemes
{
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Media;
    using System.Windows.Threading;
    using global::CodeGeneration;
    using global::ToolsManager;
    using WPFCommonControls;
    using WPFCommonViewModel.Command;
    using SnagitCommonDotNet;
    using SnagitCommonDotNet.Redirect;
    using SnagitCommonDotNet.Registry;
    using SnagitCommonDotNet.ToolThemes;
    using SnagitCommonDotNet.Trackerbird;
    using SnagitCommonDotNet.Utilities;
    using SnagitCommonDotNet.Utilities.MessageBoxes;
    using SnagitCommonDotNet.Utilities.Wrappers;
    using Resources = SnagitCommonDotNetRes.Resources;

    using System;

    using Microsoft.Win32;

    using System.Windows;

    using System.ComponentModel;

    using static TechSmith.DependencyInjection.Dependency;

    using EditorDotNet.Utils;

    using TechSmith.Win32;

   /// <summary>
   /// Tool Organization: Tool Themes <br/>
   /// Tool Name         : Editor <br/>
   /// Sub-Modules       : - ThemeNameVersion
   ///                     - ToolThemeColorEditor
   ///                     - ColorHexCodeValidationRule
   ///                     - TextMaxCharsValidationRule <br/>
   ///
   /// Description       :  <br/>
   /// This class serves to keep track of all the tool theme data. It will load the theme list
   /// and automatically load the checked  theme. When a theme is selected it will pass the chosen
   /// theme into the tool gallery controller that loads all the data it needs for each tool.
   /// It will also pass back a theme changed event so that if the theme returns back to the black
   /// and white theme it can uncheck all selected tools. This class also adds a quickstyle from
   /// the current galleries and adds it to the current tool theme and serializes it out so that it
   /// can keep track of all changes a user makes to their theme tools.
   /// This class will handle deserializing and serializing all the data from the user's saved theme file.
   /// </summary> <br/>
    public sealed class ToolThemeManager : IToolThemeManager, IThemeManagerInterop
    {
        public event EventHandler ThemeChanged;

        public ToolThemesVm ThemesVm { get; }

        private static readonly Guid StarterThemeId = Guid.Parse("dda8f802-448a-4b75-a7e9-25e24bf1a749");

        private static readonly Guid BasicThemeId = Guid.Parse("9b3ad279-dd50-45af-8f21-1aabda7d92a6");

        private static readonly Guid BasicThemeOldId = Guid.Empty;

        internal static readonly Guid IndustrialThemeId = Guid.Parse("dd1dc970-7ae3-4d3a-bab6-82cd39a3dbd0");

        private const string InstallerThemesFolder = "Themes";

        private const string StarterThemeName = "Starter.snagtheme";

        private readonly ITrackerbirdController _trackerbird;

        private readonly IQuickstyleProvider _quickstyleProvider;

        private readonly ThemeNameVersioner _themeNameVersioner;

        private readonly IToolGalleryController _toolGalleryController;

        private readonly IDirectory _directory;

        private readonly IFileAccessor _fileAccessor;

        private readonly IMessageBoxFactory _messageBoxFactory;

        private readonly ISerializer<ToolThemeDataVm> _themeSerializer;

        private readonly ToolThemeConstants _themeConstants;

        private readonly IRedirect _redirect;

        private readonly ITrackerbirdController _trackerbirdController;

        private readonly IParentWindowWrapper _parentWindowWrapper;

        private readonly IRegistryConfig _registryConfig;

        private Guid _lastSelectedThemeId = Guid.Empty;

        private bool _ignoreHandlingThemeSelection;

        /// <params name="trackerbird">Instance to track user action</params>
        /// <params name="quickstyleProvider">Instance with the galleries that hold quickstyles for every mode</params>
        /// <params name="toolGalleryController">Instance of the tool gallery controller. It assists in updating the mode galleries properly</params>
        /// <params name="directory">Instance of the directory wrapper</params>
        /// <params name="fileAccessor">Instance of the file accessor wrapper</params>
        /// <params name="messageBoxFactory">Instance of the message box factory to handle pop ups</params>
        /// <params name="themeSerializer">Instance of the theme serializer. It is specific for serializing/deserializing Tool Themes. It helps for mocks</params>
        /// <params name="themeConstants">This is an instance of the theme constants.</params>
        /// <params name="redirect">Instance of the redirect object. Used to launch the asset store</params>
        /// <params name="parentWindowWrapper">Instance of the parent window wrapper</params>
        /// <params name="registryConfig">Instance of the registry config</params>
        public ToolThemeManager(ITrackerbirdController trackerbird,
            IQuickstyleProvider quickstyleProvider,
            IToolGalleryController toolGalleryController,
            IDirectory directory,
            IFileAccessor fileAccessor,
            IMessageBoxFactory messageBoxFactory,
            ISerializer<ToolThemeDataVm> themeSerializer,
            ToolThemeConstants themeConstants,
            IRedirect redirect,
            ITrackerbirdController trackerbirdController,
            IParentWindowWrapper parentWindowWrapper,
            IRegistryConfig registryConfig)
        {
            _trackerbird = trackerbird;
            _quickstyleProvider = quickstyleProvider;
            _toolGalleryController = toolGalleryController;
            _directory = directory;
            _fileAccessor = fileAccessor;
            _messageBoxFactory = messageBoxFactory;
            _themeSerializer = themeSerializer;
            _themeConstants = themeConstants;
            _redirect = redirect;
            _trackerbirdController = trackerbirdController;
            _parentWindowWrapper = parentWindowWrapper;
            _registryConfig = registryConfig;

            ThemesVm = new ToolThemesVm
            {
                ToolThemeSelectedCommand = new RelayCommand<ToolThemeDataVm>(HandleToolThemeSelectionChanged),
                OpenThemeOptionsCommand = new RelayCommand<ToolThemeDataVm>(OpenThemeOptions),
                EditThemeCommand = new RelayCommand<ToolThemeDataVm>(EditTheme),
                DuplicateThemeCommand = new RelayCommand<ToolThemeDataVm>(DuplicateTheme),
                ExportThemeCommand = new RelayCommand<ToolThemeDataVm>(ExportSelectedTheme),
                DeleteThemeCommand = new RelayCommand<ToolThemeDataVm>(DeleteSelectedTheme)
            };

            // These entries have an empty id and live only in ThemeMenuItems, not in Themes.
            // HandleToolThemeSelectionChanged tells them apart by id and label.
            ThemesVm.ThemeMenuItems.Add(ToolThemesVm.CreateSeparator());
            ThemesVm.ThemeMenuItems.Add(new ToolThemeDataVm(Guid.Empty) {Name = Resources.ToolThemeCreateMenuOptionLabel});
            ThemesVm.ThemeMenuItems.Add(new ToolThemeDataVm(Guid.Empty) {Name = Resources.ToolThemeImportMenuOptionLabel});
            if (registryConfig.GetValue(BoolItem.ShowThemeStore))
            {
                ThemesVm.ThemeMenuItems.Add(new ToolThemeDataVm(Guid.Empty) {Name = Resources.ToolThemeDownloadThemesLabel});
            }

            // The versioner shares the live Themes collection, so it sees themes added later.
            _themeNameVersioner = new ThemeNameVersioner(ThemesVm.Themes);

            _quickstyleProvider.QuickstyleAdded += (_, args) => AddCustomQuickStyleToTheme(args.Properties, args.AddedToFront);
            _quickstyleProvider.QuickstyleDeleted += (_, _) => SaveThemeQuickStyleChanges();

            // This is subscribed before the current theme is set below, so that setting it runs
            // LoadToolTheme and fills the galleries.
            ThemesVm.PropertyChanged += OnThemesVmPropertyChanged;

            var selectedIndex = LoadThemes();
            if (selectedIndex != -1)
            {
                ThemesVm.CurrentToolTheme = ThemesVm.Themes[selectedIndex];
                // ForceLastSelectedThemeSelection falls back to this id.
                _lastSelectedThemeId = ThemesVm.CurrentToolTheme.Id;
            }
        }

        private void OnThemesVmPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(ThemesVm.CurrentToolTheme))
            {
                LoadToolTheme(ThemesVm.CurrentToolTheme);
            }
        }

        public ToolThemeDataVm LoadDefaultTheme()
        {
            // The starter theme file is read from the Themes folder next to the executing
            // assembly. If it is missing or unreadable, an empty default theme with the localized
            // starter name is used.
            var installDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var starterThemeFilePath = Path.Combine(installDirectory, InstallerThemesFolder, StarterThemeName);
            var theme = DeserializeTheme(starterThemeFilePath);
            if (theme == null)
            {
                theme = new ToolThemeDataVm {IsDefault = true, ThemeColors = new List<Color>(), QuickStyles = new List<PaintPropertiesVm>(), Name = Resources.ToolThemeStarterMenuOptionLabel};
            }

            return theme;
        }

        private void LoadToolTheme(ToolThemeDataVm theme)
        {
            // Menu entries and themes that are not in the list are ignored.
            if (theme?.QuickStyles == null || !ThemesVm.Themes.Contains(theme))
            {
                return;
            }

            var allToolModes = ((ToolMode[]) Enum.GetValues(typeof(ToolMode)))
                               .Where(QuickstyleProvider.CanHaveQuickstyles);
            foreach (var mode in allToolModes)
            {
                var quickstyleListVm = _quickstyleProvider.GetGallery(mode);
                // Every gallery is cleared, so modes that have no quickstyles in this theme end up
                // empty.
                quickstyleListVm.Quickstyles.Clear();

                var themeQsForMode = theme.QuickStyles.Where(s => s?.ToolMode == mode);
                foreach (var quickstyle in themeQsForMode)
                {
                    quickstyleListVm.Quickstyles.Add(quickstyle);
                }
            }

            if (theme.ThemeColors == null)
            {
                // A theme without its own colors resets the global picker to the classic colors.
                ColorPicker.SetThemeColorsToClassicColors(ColorPicker.GlobalThemeColorsId);
            }
            else
            {
                ColorPicker.SetThemeColors(ColorPicker.GlobalThemeColorsId, theme.ThemeColors);
            }
        }

        private int LoadThemes()
        {
            // Changes are collected here and written out once at the end.
            bool anyChanges = false;
            DeserializeAllSavedThemes();
            if (MigrateBasicTheme())
            {
                // The Industrial fix runs only on the load that migrates the basic theme.
                MigrateIndustrialTheme();
                anyChanges = true;

                // If there are multiple themes loaded, we need to make sure only one is checked, so we unmark all of them.
                foreach (var theme in ThemesVm.Themes)
                {
                    theme.IsChecked = false;
                }
            }

            if (FixTextCalloutType())
            {
                anyChanges = true;
            }

            // This guarantees a default theme exists. It is also given a backup so it can be reset
            // later.
            if (ThemesVm.Themes.All(x => !x.IsDefault))
            {
                var starterTheme = LoadDefaultTheme();
                if (starterTheme != null)
                {
                    LocalizeThemeName(starterTheme);
                    AddOrReplaceTheme(starterTheme);
                    anyChanges = true;
                    CreateBackup(starterTheme);
                }
            }

            // A missing Version counts as older than the current one.
            var staleThemes = ThemesVm.Themes.Where(theme => theme.Version == null || theme.Version < ToolThemeDataVm.CurrentVersion).ToList();
            if (staleThemes.Count > 0)
            {
                // Cursor quickstyles from the starter file are the source for filling in themes
                // that lack them.
                var cursorDefaults = LoadDefaultTheme()?.QuickStyles?.Where(style => style?.ToolMode == ToolMode.Cursor).ToList();
                foreach (var theme in staleThemes)
                {
                    anyChanges |= MigrateCursorQuickstyles(theme, cursorDefaults);

                    // If the theme has a backup file, migrate the backup as well.
                    if (_fileAccessor.Exists(GetBackupFilenameForTheme(theme.Id)))
                    {
                        var backup = GetBackupForTheme(theme);
                        if (MigrateCursorQuickstyles(backup, cursorDefaults))
                        {
                            CreateBackup(backup);
                        }
                    }
                }
            }

            if (anyChanges)
            {
                SerializeAllSaveableThemes();
            }

            // Only the first checked theme stays checked. Option panels always start closed.
            ToolThemeDataVm toolTheme = null;
            foreach (var theme in ThemesVm.Themes)
            {
                if (toolTheme == null && theme.IsChecked)
                {
                    toolTheme = theme;
                }
                else
                {
                    theme.IsChecked = false;
                }

                theme.IsOptionsOpen = false;
            }

            if (toolTheme == null)
            {
                // If nothing is checked, the first default theme is selected. The result is -1
                // when the list is empty.
                toolTheme = ThemesVm.Themes.FirstOrDefault(x => x.IsDefault);
                if (toolTheme != null)
                {
                    toolTheme.IsChecked = true;
                }
            }

            return ThemesVm.Themes.IndexOf(toolTheme);
        }

        private bool MigrateBasicTheme()
        {
            // The default theme ID of the basic theme was Guid.Empty. This was how we identified the Starter theme so no validation was required.
            // This is now the default Basic theme in the installer, we need to migrate existing users with the old basic theme to the new default.
            var oldBasicTheme = ThemesVm.Themes.FirstOrDefault(theme => theme.Id == BasicThemeOldId);
            if (oldBasicTheme != null)
            {
                // The id changes before DeleteThemeFile runs, so its RemoveTheme finds nothing
                // under the old id and this theme stays in the list. The serialize at the end of
                // LoadThemes then writes it under the new id.
                oldBasicTheme.Id = BasicThemeId;
                oldBasicTheme.IsDefault = false;

                // The migrated theme gets a fixed set of four colors.
                oldBasicTheme.ThemeColors = new List<Color> {
                                                                Color.FromArgb(0xff, 0xfc, 0x42, 0x42),
                                                                Color.FromArgb(0xff, 0x63, 0x22, 0x89),
                                                                Color.FromArgb(0xff, 0x06, 0xaf, 0x8f),
                                                                Color.FromArgb(0xff, 0xf7, 0xac, 0x08)
                                                            };

                // This deletes both the theme file and the backup stored under the old id.
                DeleteThemeFile(BasicThemeOldId);
                return true;
            }

            return false;
        }

        private void MigrateIndustrialTheme()
        {
            var underlayFix = ThemesVm.Themes.FirstOrDefault(theme => theme.Id == IndustrialThemeId);
            if (underlayFix?.QuickStyles != null && underlayFix.ThemeColors != null)
            {
                foreach (var quickstyle in underlayFix.QuickStyles)
                {
                    if (quickstyle?.IsDefault == false)
                    {
                        // Only quickstyles that are currently non-default are changed. They become
                        // default when their tool color is one of the theme colors.
                        quickstyle.IsDefault = underlayFix.ThemeColors.Contains(ThemeUtils.QuickstyleToolColor(quickstyle));
                    }
                }
            }
        }

        private bool FixTextCalloutType()
        {
            var serializeChanges = false;
            foreach (var theme in ThemesVm.Themes)
            {
                if (theme.QuickStyles != null)
                {
                    // Every Text-mode quickstyle is forced to CTBalloon6. The return value tells
                    // LoadThemes that the files must be rewritten.
                    foreach (var quickstyle in theme.QuickStyles.Where(qs => qs != null && qs.ToolMode == ToolMode.Text && qs.CalloutShape != CalloutShape.CTBalloon6))
                    {
                        quickstyle.CalloutShape = CalloutShape.CTBalloon6;
                        serializeChanges = true;
                    }
                }
            }

            return serializeChanges;
        }

        /// <summary>
        /// Migrate a theme to have the new-style cursor quickstyles.
        /// Themes from before the current version do not have quickstyles for the cursor mode.
        /// We need to add these in.
        /// </summary>
        /// <param name="theme">The theme to migrate.</param>
        /// <param name="cursorDefaults">Optional list of default cursor quickstyles to use, in case the new-style theme generation fails.</param>
        internal static bool MigrateCursorQuickstyles(ToolThemeDataVm theme, IReadOnlyCollection<PaintPropertiesVm> cursorDefaults)
        {
            // Because && binds tighter than ||, this skips a null theme, a theme whose version is
            // set and current, or an empty or null default list.
            if (theme is null || theme.Version is not null && theme.Version >= ToolThemeDataVm.CurrentVersion || cursorDefaults is not { Count: > 0 })
            {
                // Can't migrate or has a new-enough version, skip
                return false;
            }

            theme.QuickStyles ??= new List<PaintPropertiesVm>();
            if (theme.QuickStyles.All(style => style?.ToolMode != ToolMode.Cursor))
            {
                // Every style is copied so themes never share PaintPropertiesVm instances with the
                // default list.
                var cursorQuickstyles = theme.Id == StarterThemeId
                    // The Starter theme has hard-coded quickstyles, so we don't need to migrate quickstyles, just add them.
                    ? cursorDefaults.Select(style => new PaintPropertiesVm(style)).ToList()
                    // Generate a fresh set of quickstyles using the non-cursor quickstyles.
                    : ToolThemeGenerator.GenerateNewThemeStyles(theme, cursorDefaults.Select(style => new PaintPropertiesVm(style)).ToList(), false)
                   // Fall back to the default ones if the theme generation doesn't work.
                   ?? cursorDefaults.Select(style => new PaintPropertiesVm(style)).ToList();
                theme.QuickStyles.AddRange(cursorQuickstyles);
            }

            // The version is raised even when cursor quickstyles already exist, so the method
            // returns true and the theme is saved.
            theme.Version = ToolThemeDataVm.CurrentVersion;
            return true;
        }

        private static void LocalizeThemeName(ToolThemeDataVm theme)
        {
            if (theme.Id == StarterThemeId)
            {
                theme.Name = Resources.ToolThemeStarterMenuOptionLabel;
            }
            else if (theme.Id == BasicThemeId)
            {
                theme.Name = Resources.ToolThemeBasicMenuOptionLabel;
            }
            else if (theme.Id == IndustrialThemeId)
            {
                theme.Name = Resources.ToolThemeUrbanMenuOptionLabel;
            }
        }

        /// <summary>
        /// Adds the untracked quickstyles to the current tool theme.
        /// </summary>
        /// <param name="customQuickStyle">This is the untracked quickstyle. It can be null if there are no untracked quickstyles in the gallery</param>
        /// <param name="addToFront">Adds the new quickstyle to the front of the list instead of the end</param>
        private void AddCustomQuickStyleToTheme(PaintPropertiesVm customQuickStyle, bool addToFront = false)
        {
            if (customQuickStyle == null)
            {
                return;
            }

            if (addToFront)
            {
                // With no current theme, or no quickstyle list, the style is dropped.
                // AddOrReplaceTheme below then ignores the null theme.
                ThemesVm.CurrentToolTheme?.QuickStyles?.Insert(0, customQuickStyle);
            }
            else
            {
                ThemesVm.CurrentToolTheme?.QuickStyles?.Add(customQuickStyle);
            }

            if (!ThemesVm.Themes.Contains(ThemesVm.CurrentToolTheme))
            {
                AddOrReplaceTheme(ThemesVm.CurrentToolTheme);
            }

            SerializeAllSaveableThemes();
        }

        public void SaveThemeQuickStyleChanges()
        {
            // The theme's quickstyles are rebuilt from all galleries, in gallery order, so the
            // theme mirrors what the galleries show.
            ThemesVm.CurrentToolTheme?.QuickStyles?.Clear();
            foreach (var quickstyleList in _quickstyleProvider.GetGalleriesThatCanHaveQuickStyles())
            {
                ThemesVm.CurrentToolTheme?.QuickStyles?.AddRange(quickstyleList.Quickstyles);
            }

            if (!ThemesVm.Themes.Contains(ThemesVm.CurrentToolTheme))
            {
                AddOrReplaceTheme(ThemesVm.CurrentToolTheme);
            }

            SerializeAllSaveableThemes();
        }

        /// <summary>
        /// Tells if the current tool theme is not the theme with the empty id.
        /// </summary>
        public bool IsCustomToolTheme()
        {
            return ThemesVm.CurrentToolTheme?.Id != Guid.Empty;
        }

        /// <summary>
        /// This forwards the installer passed in themes to be imported into the tool theme manager.
        /// </summary>
        public void ImportToolThemes(List<string> filePaths, bool areUserThemes, bool areBuiltInThemes)
        {
            ImportThemes(filePaths.ToArray(), areUserThemes, areBuiltInThemes);
            // Clears the flag in case a forced reselection during import left it set with no
            // selection left to consume it.
            _ignoreHandlingThemeSelection = false;
        }

        /// <summary>
        /// This saves the installer themes based off of if they have a previous theme
        /// associated with it which is what the backupFilenameForTheme function would
        /// check to see if there is a theme
        /// </summary>
        public void SaveThemeAsBackup(List<string> filePaths)
        {
            foreach (var themePath in filePaths)
            {
                ToolThemeDataVm theme = null;
                try
                {
                    theme = _themeSerializer.Deserialize(themePath);
                }
                catch (Exception)
                {
                    // failed theme
                }

                // Install existing built-in themes as backups only
                if (theme != null && _fileAccessor.Exists(GetBackupFilenameForTheme(theme.Id)))
                {
                    SanitizeTheme(theme);
                    LocalizeThemeName(theme);
                    CreateBackup(theme);
                }
            }
        }

        public bool ImportThemeFromStore(string filePath)
        {
            var result = ImportThemes(new[] { filePath }, isFromStore: true);
            _ignoreHandlingThemeSelection = false;
            return result;
        }

        private void SerializeAllSaveableThemes()
        {
            foreach (var theme in ThemesVm.Themes)
            {
                var themeFilePath = Path.Combine(_themeConstants.ThemesDir, string.Format(_themeConstants.FileNameFormat, theme.Id));
                try
                {
                    // Failures are ignored per file, so one unwritable theme does not stop the
                    // rest.
                    _themeSerializer.Serialize(themeFilePath, false, theme);
                }
                catch {}
            }
        }

        private void DeserializeAllSavedThemes()
        {
            // Only the top directory is read. If files share an id, the last one read replaces the
            // earlier ones.
            var themeFiles = _directory.GetFiles(_themeConstants.ThemesDir, $"*{_themeConstants.FileExtension}", SearchOption.TopDirectoryOnly);
            foreach (var file in themeFiles)
            {
                var theme = DeserializeTheme(file);
                if (theme != null)
                {
                    AddOrReplaceTheme(theme);
                }
            }
        }

        public ToolThemeDataVm DeserializeTheme(string filePath)
        {
            ToolThemeDataVm theme = null;
            try
            {
                theme = _themeSerializer.Deserialize(filePath);
            }
            catch
            {
            }

            // Returns null when the file cannot be read or fails validation.
            if (theme == null || !theme.IsValid())
            {
                return null;
            }

            SanitizeTheme(theme);

            return theme;
        }

        private void SanitizeTheme(ToolThemeDataVm theme)
        {
            // The mac migration runs before the platform is stamped "win", so a theme is migrated
            // only once.
            if (theme.ExportedFromPlatform == "mac")
            {
                ThemeUtils.MigrateThemeFromMac(theme);
            }

            theme.ExportedFromPlatform = "win";
            ThemeUtils.EnforcePaintPropertyRanges(theme);
            ThemeUtils.SetCalloutTailCountIfNotInitialized(theme);
            // A null name stays null.
            theme.Name = theme.Name?.Trim();
        }

        public void AddOrReplaceTheme(ToolThemeDataVm theme)
        {
            if (theme?.IsValid() != true)
            {
                return;
            }

            // The replacement is appended, so a replaced theme moves to the end of the list.
            RemoveTheme(theme.Id);
            ThemesVm.Themes.Add(theme);
        }

        private void RemoveTheme(Guid themeId)
        {
            var item = ThemesVm.Themes.FirstOrDefault(t => t.Id == themeId);
            if (item != null)
            {
                ThemesVm.Themes.Remove(item);
            }
        }

        private void DeleteThemeFile(Guid themeId)
        {
            var themeFilePath = Path.Combine(_themeConstants.ThemesDir, string.Format(_themeConstants.FileNameFormat, themeId));
            _fileAccessor.DeleteIfExists(themeFilePath);
            var backupPath = Path.Combine(_themeConstants.BackupDir, string.Format(_themeConstants.FileNameFormat, themeId));
            _fileAccessor.DeleteIfExists(backupPath);
            // The theme file, its backup and the list entry are all removed.
            RemoveTheme(themeId);
        }

        private void DeleteThemeByName(string themeName)
        {
            if (!DoesThemeNameExist(themeName))
            {
                return;
            }

            var themeToDelete = ThemesVm.Themes.FirstOrDefault(theme => theme.Name.Equals(themeName));
            DeleteThemeFile(themeToDelete.Id);
        }

        private bool DoesThemeIdExists(Guid themeId)
        {
            return ThemesVm.Themes.Any(theme => themeId == theme.Id);
        }

        public bool DoesThemeNameExist(string themeName)
        {
            // Names are compared trimmed and ordinally. Theme names must not be null.
            return ThemesVm.Themes.Any(theme => string.CompareOrdinal(themeName?.Trim(), theme.Name.Trim()) == 0);
        }

        #region Create Theme and Theme Backup
        /// <summary>
        /// This function creates a backup file of the tool theme based off of the passed in tool theme's id.
        /// This will help reset the theme to its original quick styles if a user messes up on preferences they
        /// previously had set.
        /// </summary>
        /// <param name="theme"></param>
        private void CreateBackup(ToolThemeDataVm theme)
        {
            // Make a backup of current theme with the theme id and serialize it out to the backup directory
            var backupFile = Path.Combine(_themeConstants.BackupDir, string.Format(_themeConstants.FileNameFormat, theme.Id));
            try
            {
                _themeSerializer.Serialize(backupFile, false, theme);
            }
            catch
            {
            }
        }

        /// <summary>
        /// This function gets the corresponding backup file name for a tool theme based off of
        /// the theme's id in which it will return the file path.
        /// </summary>
        private string GetBackupFilenameForTheme(Guid id)
        {
            // Backups use the same file name format as theme files, but in the backup directory.
            return Path.Combine(_themeConstants.BackupDir, string.Format(_themeConstants.FileNameFormat, id.ToString()));
        }

        /// <summary>
        /// This function gets the corresponding backup tool theme associated with a tool theme
        /// based off of its theme id.
        /// </summary>
        private ToolThemeDataVm GetBackupForTheme(ToolThemeDataVm theme)
        {
            var backupPath = GetBackupFilenameForTheme(theme.Id);
            return DeserializeTheme(backupPath);
        }
        #endregion

        #region Importing Methods
        /// <summary>
        /// Imports tool theme(s) in bulk and serializes it out to a saved directory.
        /// Passes in a list of strings containing the filenames, and for each file
        /// it tries to unzip it and see if a .snagtheme file has been found. If one is
        /// found, it will try to deserialize it out into a tool theme and if data is
        /// still valid in that tool theme after deserialization it proceeds to add the
        /// tool theme into the list and serializing it out into the saved directory.
        /// </summary>
        /// <param name="fileNames">List of theme filenames to import</param>
        /// <param name="areUserThemes">Value that states if these are user themes instead of built in themes to
        /// track the import</param>
        private bool ImportThemes(IEnumerable<string> fileNames, bool areUserThemes = true, bool areBuiltInThemes = false, bool isFromStore = false)
        {
            if (fileNames == null)
            {
                return false;
            }

            var result = new InstallResult();

            foreach (var fileName in fileNames)
            {
                // The running IsSelected value is passed on, so only the first imported theme is
                // selected.
                var futureResult = InstallTheme(fileName, areUserThemes, areBuiltInThemes, result.IsSelected);
                result.IsImported = result.IsImported || (futureResult?.IsImported ?? false);
                result.IsSelected = result.IsSelected || (futureResult?.IsSelected ?? false);
            }

            // Tracking happens only when user themes were imported. Otherwise the previous
            // selection is put back.
            if (result.IsImported && areUserThemes)
            {
                if (!isFromStore)
                {
                    _trackerbird.TrackEventUnderGroup(TrackerGroup.Downloading, TrackerEvent.ToolThemeImportClicked);
                }

                TrackToolThemeChanged();
            }
            else
            {
                ForceLastSelectedThemeSelection();
            }

            if (result.IsSelected)
            {
                SerializeAllSaveableThemes();
            }

            // The result is always true once fileNames is not null.
            return true;
        }

        private InstallResult InstallTheme(string fileName, bool isUserTheme = true, bool isBuiltInTheme = false, bool themeAlreadySelected = false)
        {
            var result = new InstallResult();
            var themeToImportFileName = string.Empty;
            // The temp folder is named after the file and is cleared before and after use.
            var unzippedDirectory = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(fileName));
            _directory.DeleteIfExists(unzippedDirectory);
            try
            {
                using (var zip = ZipFile.OpenRead(fileName))
                {
                    var entries = zip?.Entries;

                    // Check if there are .snagtheme files
                    if (entries == null || !entries.Any(x => Path.GetExtension(x.Name) == _themeConstants.FileExtension))
                    {
                        // A zip with no theme entries returns without showing the failure message.
                        return result;
                    }

                    var fontFileHelpers = DependencyContainer.Resolve<IFontFileHelpers>();

                    ZipFile.ExtractToDirectory(fileName, unzippedDirectory);
                    foreach (var tempFileName in _directory.GetFiles(unzippedDirectory, "*", SearchOption.AllDirectories))
                    {
                        var extension = Path.GetExtension(tempFileName);
                        if (extension == _themeConstants.FileExtension)
                        {
                            // If the archive holds several theme files, the last one found is
                            // imported.
                            themeToImportFileName = tempFileName;
                        }
                        else
                        {
                            // install this file as a "snag only" font
                            fontFileHelpers.InstallSnagitOnlyFont(tempFileName);
                        }
                    }
                }
            }
            catch
            {
                // Not a usable zip file, try to deserialize the file itself
                themeToImportFileName = fileName;
            }

            ToolThemeDataVm themeBeingImported = null;

            try
            {
                themeBeingImported = _themeSerializer.Deserialize(themeToImportFileName);
            }
            catch (Exception)
            {
                // failed deserialization
            }

            _directory.DeleteIfExists(unzippedDirectory);

            if (themeBeingImported == null)
            {
                _messageBoxFactory.ShowMessageBox(MessageBoxType.FailedOnThemeImport);
                ForceLastSelectedThemeSelection();
                return result;
            }

            SanitizeTheme(themeBeingImported);
            LocalizeThemeName(themeBeingImported);

            // Themes that are neither user nor built-in are added only when both their id and name
            // are new.
            if (isBuiltInTheme || isUserTheme || (!DoesThemeIdExists(themeBeingImported.Id) && !DoesThemeNameExist(themeBeingImported.Name)))
            {
                if (HandleCollisionAndAddTheme(themeBeingImported, true, isBuiltInTheme))
                {
                    result.IsImported = true;
                    // Built-in themes are never selected. Only the first theme of a batch is
                    // selected.
                    if (!isBuiltInTheme && !themeAlreadySelected)
                    {
                        result.IsSelected = true;
                        SelectTheme(themeBeingImported);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// This is used to force the last selected theme and asks the gallery combo box
        /// on what was previously selected
        /// </summary>
        private void ForceLastSelectedThemeSelection()
        {
            // Sets the previously selected theme combo box item to be selected in the case of failure on file picker, or theme import etc, or if last selection was selected.
            var previousTool = ThemesVm.Themes.FirstOrDefault(item => item.Id == _lastSelectedThemeId);
            if (previousTool != null && ThemesVm.CurrentToolTheme != previousTool)
            {
                // The flag makes the next HandleToolThemeSelectionChanged call return without
                // acting. Setting CurrentToolTheme also raises PropertyChanged, which reloads the
                // galleries.
                _ignoreHandlingThemeSelection = true;
                ThemesVm.CurrentToolTheme = previousTool;
            }
        }
        #endregion

        #region Collision Handling
        /// <summary>
        /// Checks to see if a collision occurs and asks the user how to save the theme,
        /// then adds the theme to the list.
        /// </summary>
        /// <param name="theme"></param>
        private bool HandleCollisionAndAddTheme(ToolThemeDataVm theme, bool createBackup = false, bool isBuiltInTheme = false)
        {
            var themeName = theme.Name;

            // Prevent starter tool theme name from happening pre-emptively
            if (themeName.Equals(Resources.ToolThemeStarterMenuOptionLabel))
            {
                // A theme carrying the starter name is reported as handled but is never added.
                return true;
            }

            // Built in themes skip collision so we just overwrite existing builtins every time
            if (isBuiltInTheme)
            {
                // A built-in theme whose id already exists only refreshes its backup. Otherwise it
                // falls through and is added or replaced by id.
                if (DoesThemeIdExists(theme.Id) && createBackup)
                {
                    CreateBackup(theme);
                    return true;
                }
            }
            else
            {
                // User themes and manual theme creation should share name collision logic

                // Check if a theme has the same name
                var nameCollisionResult = MessageUserIfCollision(theme.Name);

                switch (nameCollisionResult)
                {
                    case NameCollisionResult.SaveCopy:
                        // The new id keeps the copy from replacing the theme it collided with.
                        theme.Name = _themeNameVersioner.Version(themeName.Trim());
                        theme.Id = Guid.NewGuid();
                        break;
                    case NameCollisionResult.Overwrite:
                        DeleteThemeByName(theme.Name);
                        ThemesVm.Themes.Remove(ThemesVm.Themes.FirstOrDefault(themeData => themeData.Name.Equals(themeName)));
                        break;
                    case NameCollisionResult.Cancel:
                        return false;
                }
            }

            theme.IsChecked = false;

            // For NoCollision, a theme with the same id but a different name is replaced here.
            UpdateThemeListWithNewChanges(theme, createBackup);

            return true;
        }

        /// <summary>
        /// Checks to see if any name collision exists, if that is true it asks the user what
        /// option to do to handle the collision and returns a result.
        /// </summary>
        /// <param name="themeName"></param>
        private NameCollisionResult MessageUserIfCollision(string themeName)
        {
            var starterThemeName = Resources.ToolThemeStarterMenuOptionLabel;
            var newThemeName = themeName.Trim();

            if (DoesThemeNameExist(newThemeName) || newThemeName.Equals(starterThemeName))
            {
                // The starter name always counts as a collision, and overwriting it is never
                // offered.
                var allowOverwrite = !newThemeName.Equals(starterThemeName);
                var message = string.Format(Resources.ImportNameExistsMessage, themeName,
                    allowOverwrite ? Resources.ImportNameExistsMessageCopyOverwrite : Resources.ImportNameExistsMessageCopyOnly);
                var buttonInfoList = new List<ButtonInfo>
                                     {
                                         new ButtonInfo(Resources.CancelButtonText, (uint)NameCollisionResult.Cancel, true, false),
                                         new ButtonInfo(Resources.CopyOverWriteDialogueSaveCopy, (uint)NameCollisionResult.SaveCopy, false, true)
                                     };
                if (allowOverwrite)
                {
                    buttonInfoList.Add(new ButtonInfo(Resources.CopyOverWriteDialogueOverwrite, (uint)NameCollisionResult.Overwrite));
                }

                var overWriteDialog = _messageBoxFactory.ShowMessageBox(message, Resources.ImportNameExistsTitle, buttonInfoList, false);
                // The button values are NameCollisionResult values, so the dialog result can be
                // cast back to the enum.
                return (NameCollisionResult)overWriteDialog;
            }

            return NameCollisionResult.NoCollision;
        }

        /// <summary>
        /// This function updates the current tool theme list with the new theme by removing it if it exists.
        /// Also serializes out all themes and creates a tool themes backup if specified.
        /// </summary>
        /// <param name="changedTheme">The tool theme being changed into the tool theme list, or created.</param>
        /// <param name="createBackup">Indicates whether or not to create a backup</param>
        private void UpdateThemeListWithNewChanges(ToolThemeDataVm changedTheme, bool createBackup = false)
        {
            changedTheme.Name = changedTheme.Name.Trim();

            // Remove previous tool theme
            var oldThemeToRemove = ThemesVm.Themes.FirstOrDefault(item => item.Id == changedTheme.Id);
            if (oldThemeToRemove != null)
            {
                ThemesVm.Themes.Remove(oldThemeToRemove);
            }

            ThemesVm.Themes.Add(changedTheme);

            if (createBackup)
            {
                // Backup theme file
                CreateBackup(changedTheme);
            }

            // Saves the deserialized theme files
            SerializeAllSaveableThemes();
        }

        /// <summary>
        /// This function selects a theme and the resulting function tells the gallery
        /// to update with the new theme.
        /// </summary>
        /// <param name="theme"></param>
        private void SelectTheme(ToolThemeDataVm theme)
        {
            if (ThemesVm.Themes.IndexOf(theme) == -1)
            {
                return;
            }

            // This id must be set before ForceLastSelectedThemeSelection so that it moves
            // CurrentToolTheme to this theme.
            _lastSelectedThemeId = theme.Id;

            ForceLastSelectedThemeSelection();

            UpdateThemeSelectedCheckMark(theme);
            ThemeChanged?.Invoke(this, EventArgs.Empty);

            // Saving the deserialized theme files
            SerializeAllSaveableThemes();
        }

        /// <summary>
        /// This function opens the file picker in the case that the Tool theme selected on the gallery
        /// is the "Import" tool theme and creates a new theme based off of the selected filename path.
        /// Assuming a collision does not occur, it will proceed to save the file out.
        /// </summary>
        private void ImportThemesFromFilePicker()
        {
            // If a dispatcher pikes off, failed to import!
            try
            {
                var dispatcher = System.Windows.Application.Current?.Dispatcher;

                // The picker is only shown on the UI thread. Otherwise the method returns and
                // nothing is imported.
                if (dispatcher == null || !dispatcher.CheckAccess())
                {
                    return;
                }

                dispatcher.Invoke(() =>
                                  {
                                      // Prompt user with a file picker to select a tool theme to choose
                                      var fileDiag = new OpenFileDialog {Multiselect = true, Filter = _themeConstants.FilePickerFilter};

                                      // If cancelled
                                      if (fileDiag.ShowDialog(System.Windows.Application.Current.MainWindow) == false)
                                      {
                                          ForceLastSelectedThemeSelection();
                                          return;
                                      }

                                      ImportThemes(fileDiag.FileNames);
                                  });
            }
            catch
            {
                _messageBoxFactory.ShowMessageBox(MessageBoxType.ImportThemeFilePickerFail);
            }
        }

        private void UpdateThemeSelectedCheckMark(ToolThemeDataVm theme)
        {
            foreach (var themeDataVm in ThemesVm.Themes)
            {
                themeDataVm.IsChecked = themeDataVm == theme;
            }
        }

        private void CreateNewTheme(ToolThemeDataVm theme)
        {
            if (theme == null)
            {
                return;
            }

            // The theme passed in is only null-checked. The editor starts from a versioned default
            // name.
            var toolThemeColorEditor = new ToolThemeColorEditorVm(_themeNameVersioner.Version(Resources.ToolThemeCreateWindowDefaultName), _themeConstants.MaxColorsPerTheme, _parentWindowWrapper, _redirect, _trackerbirdController, _messageBoxFactory, this, _registryConfig);
            toolThemeColorEditor.ThemeDataChangedEvent += ThemeDataUpdatedEvent;
            toolThemeColorEditor.ShowWindow();
        }

        private void ThemeDataUpdatedEvent(object sender, ThemeDataEventArgs e)
        {
            if (e?.ThemeDataVm == null)
            {
                return;
            }

            if (e.ThemePropertyChanged)
            {
                // A new theme gets generated quickstyles, and a backup of them so it can be reset
                // later. An edited theme has its styles remapped from its old colors.
                if (e.IsNewTheme)
                {
                    ThemeUtils.GenerateQuickStylesForTheme(e.ThemeDataVm, this);
                    CreateBackup(e.ThemeDataVm);
                }
                else
                {
                    // Since we're updating the theme, update the themes colors
                    ThemeUtils.UpdateQuickStylesForTheme(e.ThemeDataVm, this, e.OldThemeDataVm?.ThemeColors, e.DropShadow);
                }
            }

            UpdateThemeListWithNewChanges(e.ThemeDataVm);
            // A checked theme is selected again so the galleries reload. Otherwise the previous
            // selection is put back.
            if (e.IsNewTheme || e.ThemeDataVm.IsChecked)
            {
                SelectTheme(e.ThemeDataVm);
            }
            else
            {
                ForceLastSelectedThemeSelection();
            }

            if (e.IsNewTheme)
            {
                _trackerbird.TrackEventUnderGroup(TrackerGroup.ThemeEditor, TrackerEvent.ThemeCreated);
                TrackToolThemeChanged();
            }
        }
        #endregion
        #region Quickstyle Operations

        public void ResetQuickStyles()
        {
            // A backup takes priority. Regenerating from colors applies only when there is no
            // backup.
            if (ThemesVm.CurrentToolTheme != null && _fileAccessor.Exists(GetBackupFilenameForTheme(ThemesVm.CurrentToolTheme.Id)))
            {
                RestoreBackupQuickStyles();
                return;
            }

            if (IsCustomToolTheme())
            {
                // generate from theme colors
                RegenerateThemeQuickStyles();
            }
        }

        /// <summary>
        /// This function is for resetting the backup quickstyles if there existed a backup for
        /// the corresponding tool theme. It will pop up a message of the user wanting to reset
        /// their quick styles to their backup.
        /// </summary>
        private void RestoreBackupQuickStyles()
        {
            var resetQuickStyles = _messageBoxFactory.ShowMessageBox(MessageBoxType.ResetBackupQuickstyles);
            if (resetQuickStyles.MessageBoxResponse != MessageBoxResponse.Yes)
            {
                return;
            }

            var currentToolTheme = ThemesVm.CurrentToolTheme;
            var backupTheme = GetBackupForTheme(currentToolTheme);
            // The user is asked before the backup is read. If the backup is missing, the answer
            // has no effect.
            if (backupTheme == null || currentToolTheme == null)
            {
                return;
            }

            // These lists come from a freshly read backup object, so they are not shared with it
            // afterwards.
            currentToolTheme.ThemeColors = backupTheme.ThemeColors;
            currentToolTheme.QuickStyles = backupTheme.QuickStyles;
            currentToolTheme.FontFamily = backupTheme.FontFamily;
            UpdateThemeListWithNewChanges(currentToolTheme);
            // Selecting the theme reloads the galleries with the restored styles.
            SelectTheme(currentToolTheme);
        }

        /// <summary>
        /// This function is for resetting the quickstyles for a tool theme if its a built in theme
        /// or a customized theme or whatever the difference is. It asks the user if they want to
        /// reset their quickstyles and recreates the theme based off of the theme colors resetting
        /// the quickstyles to the theme colors.
        /// </summary>
        private void RegenerateThemeQuickStyles()
        {
            var resetQuickStyles = _messageBoxFactory.ShowMessageBox(MessageBoxType.ResetTheme);
            if (resetQuickStyles.MessageBoxResponse != MessageBoxResponse.Yes)
            {
                return;
            }

            var currentToolTheme = ThemesVm.CurrentToolTheme;
            currentToolTheme.QuickStyles.Clear();
            ThemeUtils.GenerateQuickStylesForTheme(currentToolTheme, this);
            UpdateThemeListWithNewChanges(currentToolTheme);
            if (currentToolTheme.IsChecked)
            {
                SelectTheme(currentToolTheme);
            }
        }
        #endregion

        #region Operation for Theme Entry
        private void HandleToolThemeSelectionChanged(ToolThemeDataVm theme)
        {
            // A forced reselection sets the flag. It is consumed here so that a single call is
            // skipped.
            if (theme == null || _ignoreHandlingThemeSelection)
            {
                _ignoreHandlingThemeSelection = false;
                return;
            }

            // Entries that are not in Themes are the menu commands added in the constructor.
            if (ThemesVm.Themes.IndexOf(theme) == -1)
            {
                // If its the create button
                if (theme.Id.Equals(Guid.Empty) && theme.Name == Resources.ToolThemeCreateMenuOptionLabel)
                {
                    // The previous theme is selected again before the editor opens, so the combo
                    // box does not stay on the menu entry.
                    ForceLastSelectedThemeSelection();
                    CreateNewTheme(theme);
                }
                // Else if its the import button
                else if (theme.Id.Equals(Guid.Empty) && theme.Name == Resources.ToolThemeImportMenuOptionLabel)
                {
                    ImportThemesFromFilePicker();
                }
                else if (theme.Id.Equals(Guid.Empty) && theme.Name == Resources.ToolThemeDownloadThemesLabel)
                {
                    ForceLastSelectedThemeSelection();
                    _redirect.LaunchRedirect(Redirects.AssetStoreThemes);
                    _trackerbird.TrackEventUnderGroup(TrackerGroup.AssetStore, TrackerEvent.ToolThemesClicked);
                }
            }
            else
            {
                SelectTheme(theme);
                TrackToolThemeChanged();
            }
        }

        private void OpenThemeOptions(ToolThemeDataVm theme)
        {
            foreach (var themeOption in ThemesVm.Themes)
            {
                // Only one theme's options panel can be open at a time.
                themeOption.IsOptionsOpen = themeOption == theme;
            }
        }

        private void EditTheme(ToolThemeDataVm theme)
        {
            if (theme == null)
            {
                return;
            }

            theme.IsOptionsOpen = false;
            // The editor works on a deep copy. Changes reach the list only through
            // ThemeDataUpdatedEvent.
            var toolThemeColorEditor = new ToolThemeColorEditorVm(theme.DeepCopyThemeDataVm(), _themeConstants.MaxColorsPerTheme, _parentWindowWrapper, _redirect, _trackerbirdController, _messageBoxFactory, this, _registryConfig);
            toolThemeColorEditor.ThemeDataChangedEvent += ThemeDataUpdatedEvent;
            toolThemeColorEditor.ShowWindow();
        }

        private void DuplicateTheme(ToolThemeDataVm theme)
        {
            theme.IsOptionsOpen = false;
            var themeCopy = theme.DeepCopyThemeDataVm();
            // The new id keeps the copy from replacing the original in
            // UpdateThemeListWithNewChanges. Clearing IsDefault keeps the LoadThemes fallback on
            // the real default.
            themeCopy.Id = Guid.NewGuid();
            themeCopy.Name = _themeNameVersioner.Version(themeCopy.Name);
            themeCopy.IsDefault = false;
            UpdateThemeListWithNewChanges(themeCopy);
            SelectTheme(themeCopy);
            CreateBackup(themeCopy);
            TrackToolThemeChanged();
        }

        private void ExportSelectedTheme(ToolThemeDataVm theme)
        {
            var wasChecked = theme.IsChecked;
            // IsChecked is cleared so the exported file is not marked as selected. It is restored
            // on every path.
            theme.IsChecked = false;
            theme.IsOptionsOpen = false;
            var themeFonts = ThemeUtils.GetThemeFontFilePaths(theme);
            if (!ThemeFontCopyrightCheckPassed(themeFonts))
            {
                theme.IsChecked = wasChecked;
                return;
            }

            var themeName = theme.Name;
            var themeFullFilename = GetThemeFilenameFromUser(themeName);
            if (!string.IsNullOrEmpty(themeFullFilename))
            {
                ExportThemeToFile(theme, themeFonts, themeFullFilename);
            }

            theme.IsChecked = wasChecked;
        }

        private bool ThemeFontCopyrightCheckPassed(List<string> themeFonts)
        {
            // No fonts to check, continue.
            if (!(themeFonts?.Any() == true))
            {
                return true;
            }

            var fontFiles = themeFonts.Select(fontFileName => Path.GetFileName(fontFileName));
            var fontsMessage = string.Join(", ", fontFiles);
            return _messageBoxFactory.ShowContextualMessageBox(ContextualMessageBoxType.FontCopyrights, fontsMessage).MessageBoxResponse == MessageBoxResponse.Yes;
        }

        private string GetThemeFilenameFromUser(string defaultFilename)
        {
            const string toolthemeExtension = "tooltheme";
            var fileLocation = string.Empty;
            try
            {
                var dispatcher = System.Windows.Application.Current?.Dispatcher;
                if (dispatcher == null || !dispatcher.CheckAccess())
                {
                    // Returns empty on cancel, on failure, or when not on the UI thread. The
                    // caller treats empty as "do not export".
                    return string.Empty;
                }
                
                dispatcher.Invoke(() =>
                                  {
                                      var saveDiag = new SaveFileDialog
            {
                AddExtension = true, DefaultExt = toolthemeExtension, FileName = defaultFilename, Filter = _themeConstants.FilePickerFilter
            };

                                      if (saveDiag.ShowDialog(System.Windows.Application.Current.MainWindow) == true)
                                      {
                                          fileLocation = saveDiag.FileName;
                                      }
                                  });
            }
            catch
            {
                _messageBoxFactory.ShowMessageBox(MessageBoxType.ImportThemeFilePickerFail);
            }

            return fileLocation;
        }


        private void ExportThemeToFile(ToolThemeDataVm theme, List<string> themeFonts, string themeFullFilename)
        {
            if (string.IsNullOrWhiteSpace(themeFullFilename))
            {
                return;
            }

            var themeName = Path.GetFileNameWithoutExtension(themeFullFilename);
            // The theme and its fonts are staged in a temp folder named after the chosen file.
            // That folder is zipped to a temp file, which is then moved over the destination.
            var tempDirectory = Path.Combine(Path.GetTempPath(), themeName);
            var tempThemeFilename = Path.Combine(Path.GetTempPath(), Path.GetFileName(themeFullFilename));
            try
            {
                _directory.DeleteIfExists(tempDirectory);
                _directory.CreateDirectoryIfItDoesntExist(tempDirectory);
                var themeFile = Path.Combine(tempDirectory, Path.GetFileName(themeFullFilename));
                _themeSerializer.Serialize(themeFile, false, theme);
                // Copy fonts
                if (themeFonts != null && themeFonts.Any())
                {
                    foreach (var themeFont in themeFonts)
                    {
                        var themeFontFilename = Path.GetFileName(themeFont);
                        _fileAccessor.Copy(themeFont, Path.Combine(tempDirectory, themeFontFilename));
                    }

                    _trackerbird.TrackEventUnderGroup(TrackerGroup.ThemeEditor, TrackerEvent.ThemeFontExported);
                }

                ZipFile.CreateFromDirectory(tempDirectory, tempThemeFilename);
                _fileAccessor.MoveToReplace(tempThemeFilename, themeFullFilename);
                _trackerbird.TrackEventUnderGroup(TrackerGroup.ThemeEditor, TrackerEvent.ToolThemeExported);
            }
            catch
            {
            }

            _directory.DeleteIfExists(tempDirectory);
            _fileAccessor.DeleteIfExists(tempThemeFilename);
        }

        private void DeleteSelectedTheme(ToolThemeDataVm theme)
        {
            theme.IsOptionsOpen = false;
            if (!UserConfirmedDeletingTheme(theme.Name))
            {
                return;
            }

            if (theme.IsChecked)
            {
                theme.IsChecked = false;
                // If the deleted theme was selected, the selection falls back to the starter
                // theme, provided it is still in the list.
                _lastSelectedThemeId = StarterThemeId;
                TrackToolThemeChanged();
            }

            DeleteThemeFile(theme.Id);

            ForceLastSelectedThemeSelection();
        }

        private bool UserConfirmedDeletingTheme(string themeName)
        {
            return _messageBoxFactory.ShowContextualMessageBox(ContextualMessageBoxType.ThemeDelete, themeName).MessageBoxResponse == MessageBoxResponse.Yes;
        }

        private void TrackToolThemeChanged()
        {
            _trackerbird.TrackEventUnderGroup(TrackerGroup.ThemeEditor, TrackerEvent.ToolThemeEntrySelected);
            _toolGalleryController.SetToolThemeChanged(true);
        }
        #endregion

        /// <summary>
        /// If the current theme has theme colors, they are returned. Otherwise the color picker's
        /// global theme colors are returned without the fixed theme colors at the start of the list.
        /// </summary>
        public List<Color> GetCurrentToolThemeColors()
        {
            if (ThemesVm.CurrentToolTheme?.ThemeColors?.Count > 0)
            {
                // This returns the theme's own list, not a copy.
                return ThemesVm.CurrentToolTheme.ThemeColors;
            }

            var themeColors = ColorPicker.GetThemeColorsCopy(ColorPicker.GlobalThemeColorsId);
            if (themeColors.Count > ColorPicker.NumberFixedThemeColors)
            {
                // For example, with 3 fixed colors and 7 global colors, the last 4 are returned. A
                // list with no more than the fixed count is returned whole.
                themeColors.RemoveRange(0, ColorPicker.NumberFixedThemeColors);
            }

            return themeColors;
        }

        /// <summary>
        /// This function returns the current tool theme's font:
        /// the Urban theme uses Trebuchet MS, all others Arial.
        /// </summary>
        public string GetCurrentToolThemeFont()
        {
            return ThemesVm?.CurrentToolTheme?.Id != IndustrialThemeId ? "Arial" : "Trebuchet MS";
        }
        #region Internal Classes
        /// <summary>
        /// These values double as dialog button ids and are cast back from the dialog result.
        /// </summary>
        private enum NameCollisionResult : uint
        {
            Cancel,
            Overwrite,
            SaveCopy,
            NoCollision
        }

        /// <summary>
        /// Records whether an import added a theme and whether it selected one. ImportThemes
        /// combines these across files.
        /// </summary>
        private class InstallResult
        {
            public InstallResult(bool isSelected = false, bool isImported = false)
            {
                IsSelected = isSelected;
                IsImported = isImported;
            }

            public bool IsSelected { get; set; }
            public bool IsImported { get; set; }
        }

        #endregion
    }
}
