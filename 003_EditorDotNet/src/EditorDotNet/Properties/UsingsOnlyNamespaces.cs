// Namespaces that the product's files name in using directives only (no type of theirs is used).
namespace SnagitCommonDotNet.Configuration
{
}

namespace EditorDotNet.PictureEditor.UnmanagedInterop
{
}

namespace SnagitFeature.EditorDotNet.SensitiveInformation
{
}

namespace Networking
{
}

namespace EditorDotNet.TopPanel.WindowMenu
{
}
