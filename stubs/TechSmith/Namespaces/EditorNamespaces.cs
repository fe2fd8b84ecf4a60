// Stand-in for namespaces of the maker's libraries that the editor's bottom panel and tray import without using any
// type of them (TechSmith.PredefinedColors, ZoomAndPanCanvasLib). A namespace exists for `using` only with a type in it.
namespace TechSmith.PredefinedColors
{
    internal static class NamespaceMarker
    {
    }
}

namespace ZoomAndPanCanvasLib
{
    internal static class NamespaceMarker
    {
    }
}
