// Stand-in for the maker's WPFCommonControls.Themes (library not available): the application's light/dark
// theme. ThemeDictionary is a resource dictionary with a name ("Light", "Dark"); the switcher holds the current one.
using System.Windows;

namespace WPFCommonControls.Themes
{
    public class ThemeDictionary : ResourceDictionary
    {
        public string ThemeName { get; set; }
    }

    public class ApplicationThemeSwitcher
    {
        public static ApplicationThemeSwitcher Instance { get; } = new ApplicationThemeSwitcher();

        public ThemeDictionary CurrentTheme { get; private set; }

        public void SwitchTheme(ThemeDictionary theme)
        {
            CurrentTheme = theme;
        }
    }
}
