// Namespaces of SnagitCommonDotNet that the editor imports without using a type of them (their types live elsewhere:
// Redirect's in SnagitCommonDotNet.Utilities). A namespace exists for `using` only with a type in it.
// Not here: SnagitCommonDotNet.Image and .Debug, which would hide System.Drawing.Image and System.Diagnostics.Debug
// inside SnagitCommonDotNet; their two importers' using lines are commented out instead.
namespace SnagitCommonDotNet.Redirect
{
    internal static class NamespaceMarker
    {
    }
}

namespace SnagitCommonDotNet.Utilities.Cultures
{
    internal static class NamespaceMarker
    {
    }
}
