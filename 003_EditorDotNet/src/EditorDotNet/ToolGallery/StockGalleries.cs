/*
 * Each loader clears the given gallery and refills it with built-in quickstyles marked IsDefault.
 * Calling a loader again therefore replaces the list instead of appending to it. The order of the
 * arrays, or of the enum values, is the order shown in the gallery.
 */
using ToolsManager;

namespace EditorDotNet
{
    /// <summary>The fixed quickstyles of the tools whose galleries the user cannot change: eraser sizes, blur kinds, cut-out edges.</summary>
    public static class StockGalleries
    {
        private static readonly double[] EraserWidths = { 4, 7, 12, 20, 30, 50 };
        /// <summary>
        /// Six styles: three pixelate intensities, then the same three as smooth.
        /// </summary>
        private static readonly (BlurType Type, double Intensity)[] Blurs =
        {
            (BlurType.BlurTypePixelate, 25), (BlurType.BlurTypePixelate, 50), (BlurType.BlurTypePixelate, 75),
            (BlurType.BlurTypeSmooth, 25), (BlurType.BlurTypeSmooth, 50), (BlurType.BlurTypeSmooth, 75),
        };

        public static void LoadStockEraserGallery(QuickstyleListVm gallery)
        {
            gallery.Quickstyles.Clear();
            foreach (var width in EraserWidths)
            {
                gallery.Quickstyles.Add(new PaintPropertiesVm { ToolMode = ToolMode.Eraser, StrokeWidth = width, IsDefault = true });
            }
        }

        public static void LoadStockBlurGallery(QuickstyleListVm gallery)
        {
            gallery.Quickstyles.Clear();
            foreach (var (type, intensity) in Blurs)
            {
                gallery.Quickstyles.Add(new PaintPropertiesVm { ToolMode = ToolMode.Blur, BlurType = type, BlurIntensity = intensity, IsDefault = true });
            }
        }

        public static void LoadStockCutOutGallery(QuickstyleListVm gallery)
        {
            gallery.Quickstyles.Clear();
            // One style per CutOutType value, in the order Enum.GetValues returns them, which is
            // sorted by value. Adding a member to the enum adds a quickstyle.
            foreach (CutOutType type in System.Enum.GetValues(typeof(CutOutType)))
            {
                gallery.Quickstyles.Add(new PaintPropertiesVm { ToolMode = ToolMode.CutOut, CutOutStyle = type, IsDefault = true });
            }
        }
    }
}
