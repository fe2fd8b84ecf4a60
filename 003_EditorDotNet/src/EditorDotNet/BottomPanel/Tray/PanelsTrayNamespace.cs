// Panels.Tray: the generated tray interop imports it without using a type of it; a namespace exists for `using`
// only with a type in it.
namespace Panels.Tray
{
    internal static class NamespaceMarker
    {
    }
}
