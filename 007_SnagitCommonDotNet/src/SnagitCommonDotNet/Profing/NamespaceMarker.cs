// SnagitCommonDotNet.Profing: callers import it without using a type of it (the editor's combine videos);
// a namespace exists for `using` only with a type in it.
namespace SnagitCommonDotNet.Profing
{
    internal static class NamespaceMarker
    {
    }
}
