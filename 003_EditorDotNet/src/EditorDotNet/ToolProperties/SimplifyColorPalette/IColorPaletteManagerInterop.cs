using System.Collections.Generic;
using CodeGeneration;
using SnagitCommonDotNet;

namespace EditorDotNet.ToolProperties.SimplifyColorPalette
{
    /// <summary>The host gives the simplify tool its palettes: the colours it found in the image, the user's custom colours, .snagpalette files to import.</summary>
    [GenerateInteropInterface]
    public interface IColorPaletteManagerInterop
    {
        void SetCustomColorPalette(List<InteropColor> colors);
        void SetImageColorPalette(List<InteropColor> colors);
        void ImportColorPalettes(List<string> filePaths);
    }
}
