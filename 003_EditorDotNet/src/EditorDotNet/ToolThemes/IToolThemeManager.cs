/*
 * Exposes tool themes as a view model and a change event. It also checks whether a theme name
 * exists, resets and saves quick styles, reads the current theme's colors and font, and loads the
 * default theme.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace EditorDotNet.ToolThemes
{
  public interface IToolThemeManager
  {
    #region Properties
    ToolThemesVm ThemesVm { get; }
    #endregion Properties

    #region Events
    event EventHandler ThemeChanged;
    #endregion Events

    #region Methods
    bool DoesThemeNameExist(string themeName);
    void ResetQuickStyles();
    void SaveThemeQuickStyleChanges();
    List<Color> GetCurrentToolThemeColors();
    string GetCurrentToolThemeFont();
    ToolThemeDataVm LoadDefaultTheme();
    #endregion Methods
  }
}
