// Namespaces of the common library that the editor's files import without using a type of them
// (SnagitCommonDotNet.Configuration, .ExceptionReporter, .Profing, .VisualElements, .VisualProps, .Redirect,
// .Utilities.Cultures; Redirect's types live in SnagitCommonDotNet.Utilities).
// A namespace exists for `using` only with a type in it.
// Not here: SnagitCommonDotNet.Image and .Debug, which would hide System.Drawing.Image and System.Diagnostics.Debug
// inside SnagitCommonDotNet; their two importers' using lines are commented out instead.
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
