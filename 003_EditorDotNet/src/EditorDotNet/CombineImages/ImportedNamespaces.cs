// Namespaces of the editor that the combine-images controls import without using a type of them
// (CombineClassicControl: EditorDotNet.CombineImages.Models; CombineToTemplateControl: EditorDotNet.ViewModels).
// A namespace exists for `using` only with a type in it.
namespace EditorDotNet.CombineImages.Models
{
    internal static class NamespaceMarker
    {
    }
}

namespace EditorDotNet.ViewModels
{
    internal static class NamespaceMarker
    {
    }
}
