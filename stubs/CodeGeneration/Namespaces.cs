// Stand-in for namespaces of the maker's interop code generator that the generated files import without using
// any type of them (ComInterop). A namespace exists for `using` only with a type in it.
namespace ComInterop
{
    internal static class NamespaceMarker
    {
    }
}
