// Stand-in for namespaces of the maker's TechSmith.* libraries that callers import without using any type of them
// (TechSmith.Hyde.Common, TechSmith.WPF.PerceptiveCommon.Models.Common; the editor's bottom panel and tray:
// TechSmith.PredefinedColors, ZoomAndPanCanvasLib). A namespace exists for `using` only with a type in it.
namespace TechSmith.Hyde.Common
{
    internal static class NamespaceMarker
    {
    }
}

namespace TechSmith.WPF.PerceptiveCommon.Models.Common
{
    internal static class NamespaceMarker
    {
    }
}

// TechSmith.SnagitEditor.Core.Templates and TechSmith.SnagitEditor.Documents: imported by 003's ITemplateImporter.
namespace TechSmith.SnagitEditor.Core.Templates
{
    internal static class NamespaceMarker
    {
    }
}

namespace TechSmith.SnagitEditor.Documents
{
    internal static class NamespaceMarker
    {
    }
}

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
