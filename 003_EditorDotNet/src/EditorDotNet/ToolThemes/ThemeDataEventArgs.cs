/*
 * Immutable event payload for a theme change: the new and previous theme view models, whether the
 * theme is new, whether a theme property changed, and an optional drop-shadow setting that may be
 * null.
 */
using System;

namespace EditorDotNet.ToolThemes
{
    public class ThemeDataEventArgs : EventArgs
    {
        public ToolThemeDataVm ThemeDataVm { get; }
        public ToolThemeDataVm OldThemeDataVm { get; }
        public bool IsNewTheme { get; }
        public bool ThemePropertyChanged { get; }
        public bool? DropShadow { get; }

        public ThemeDataEventArgs(ToolThemeDataVm dataVm, ToolThemeDataVm oldDataVm, bool isNewTheme,
                                  bool themePropertyChanged, bool? dropShadow)
        {
            ThemeDataVm         = dataVm;
            OldThemeDataVm      = oldDataVm;
            IsNewTheme          = isNewTheme;
            ThemePropertyChanged = themePropertyChanged;
            DropShadow          = dropShadow;
        }
    }
}
