// Namespaces of the common library that the editor's files import without using a type of them
// (SnagitCommonDotNet.Configuration, .ExceptionReporter, .Profing, .VisualElements, .VisualProps).
// A namespace exists for `using` only with a type in it.
namespace SnagitCommonDotNet.Configuration
{
    internal static class NamespaceMarker
    {
    }
}

namespace SnagitCommonDotNet.ExceptionReporter
{
    internal static class NamespaceMarker
    {
    }
}

namespace SnagitCommonDotNet.Profing
{
    internal static class NamespaceMarker
    {
    }
}

namespace SnagitCommonDotNet.VisualElements
{
    internal static class NamespaceMarker
    {
    }
}

namespace SnagitCommonDotNet.VisualProps
{
    internal static class NamespaceMarker
    {
    }
}
