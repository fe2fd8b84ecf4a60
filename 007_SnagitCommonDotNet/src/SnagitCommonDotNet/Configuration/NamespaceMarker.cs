// SnagitCommonDotNet.Configuration: editor files import it without using a type of it (combine-images settings,
// drop-zone hint); a namespace exists for `using` only with a type in it.
namespace SnagitCommonDotNet.Configuration
{
    internal static class NamespaceMarker
    {
    }
}
