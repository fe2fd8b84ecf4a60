// Namespaces that the product's files name in using directives only (no type of theirs is used).
// (SnagitCommonDotNet.Configuration is 007's: its Namespaces.cs.)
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
