/*
 * Editor view kinds, with NoView as the default first value.
 */
using CodeGeneration;

namespace EditorDotNet.Utils
{
    [GenerateInteropDataObject]
    public enum ViewType
    {
        NoView,
        ImageView,
        VideoView,
        LibraryView
    }
}
