/*
 * Sets up the application, UI culture, themes, and the color picker with its My Colors.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface IDotNetAppUtils
    {
        void EnsureApplication();
        void SetUICulture(string languageCode);
        void LoadThemes(int themeNum);
        void InitializeColorPicker(ColorPickerMode defaultMode);
        void ReloadColorPickerMyColors();
    }
}
