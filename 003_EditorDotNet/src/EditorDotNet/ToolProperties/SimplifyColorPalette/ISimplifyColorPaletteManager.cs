/*
 * Manages simplify color palettes. It provides the palette view model and tool controls, names the
 * image and custom palettes, and gets or sets the active palette. It also fills image and custom
 * palettes from interop colors, creates custom palettes from color view models, and imports
 * palette files.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SnagitCommonDotNet;
using ToolsManager;
using EditorDotNet.ToolsManager;
using WPFCommonControls;

namespace EditorDotNet.ToolProperties.SimplifyColorPalette
{
  internal interface ISimplifyColorPaletteManager
  {
    ToolControlsVm ToolControls { get; set; }

    SimplifyColorPaletteVm ColorPalettesVm { get; }

    string ImageColorPaletteName();
    string CustomColorPaletteName();

    SimplifyColorPaletteDataVm ActiveColorPalette();
    void SetActiveColorPalette(SimplifyColorPaletteDataVm colorPalette);

    /// <summary>
    /// Looks up a palette by its type together with its string ID.
    /// </summary>
    SimplifyColorPaletteDataVm FindColorPalette(SimplifyPaletteType paletteType, string paletteId);

    void SetCustomColorPalette(List<InteropColor> colors);
    void SetImageColorPalette(List<InteropColor> colors);

    void CreateCustomColorPalette(ObservableCollection<ColorVm> colors, bool isActivePalette);

    void ImportColorPalettes(List<string> filePaths);
  }
}
