// The library's gallery view models; the editor imports this namespace (ToolBarItemVisibilityConverter) without
// using a type of it. A namespace exists for `using` only with a type in it.
namespace Library.ViewModels.Gallery
{
    internal static class NamespaceMarker
    {
    }
}
