using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using WPFCommonControls;
using WPFCommonControls.Themes;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// The host's start-up services for the .NET side (through the interop module): a WPF Application for the
    /// hosted windows, the UI language, the colour theme and the colour pickers' palette. Parts that draw themes
    /// follow ApplicationThemeSwitcher's current theme.
    /// </summary>
    public sealed class DotNetAppUtils : IDotNetAppUtils
    {
        /// <summary>Creates the WPF Application the hosted windows need, once; it lives until the host exits.</summary>
        public void EnsureApplication()
        {
            // WPF allows one Application per AppDomain and creating a second one throws, so one is
            // created only when none exists.
            if (Application.Current == null)
            {
                // With OnExplicitShutdown, closing the last hosted window doesn't end the
                // Application; only an explicit Shutdown does.
                new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            }
        }

        /// <summary>Shows text in the given language (e.g. "de-DE"); an unknown code leaves the language as it is.</summary>
        public void SetUICulture(string languageCode)
        {
            CultureInfo culture;
            try
            {
                // A null or unknown code throws and returns early, leaving every culture setting
                // unchanged.
                culture = CultureInfo.GetCultureInfo(languageCode);
            }
            catch (CultureNotFoundException)
            {
                return;
            }
            catch (ArgumentNullException)
            {
                return;
            }

            // Sets the UI culture for this thread and the default for new threads. The resource
            // class is given the culture too, so its lookups use it from any thread.
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            SnagitCommonDotNetRes.Resources.Culture = culture;
        }

        /// <summary>Makes the host's theme the application's: 0 is the light theme, any other number the dark one.</summary>
        public void LoadThemes(int themeNum)
        {
            // For example, 0 gives "Light", and 1 or -1 gives "Dark".
            ApplicationThemeSwitcher.Instance.SwitchTheme(new ThemeDictionary { ThemeName = themeNum == 0 ? "Light" : "Dark" });
        }

        /// <summary>
        /// The colour pickers offer the palette of the host's default mode: My Colors, the classic colours, or (any other
        /// mode) the theme colours; then reads My Colors.
        /// </summary>
        public void InitializeColorPicker(ColorPickerMode defaultMode)
        {
            // Any mode other than MyColors or Classic falls back to the theme colours.
            ColorPicker.DefaultPalette = defaultMode == ColorPickerMode.MyColors ? ColorPicker.Palette.MyColors
                : defaultMode == ColorPickerMode.Classic ? ColorPicker.Palette.Classic
                : ColorPicker.Palette.ThemeColors;
            // My Colors are loaded here whichever palette becomes the default.
            ReloadColorPickerMyColors();
        }

        /// <summary>Hands the colour pickers "My Colors" read again from its file (another process may have saved them).</summary>
        public void ReloadColorPickerMyColors()
        {
            ColorPicker.SetMyColors(MyColorSerialization.Instance.DeserializeFromFile().Colors);
        }
    }
}
