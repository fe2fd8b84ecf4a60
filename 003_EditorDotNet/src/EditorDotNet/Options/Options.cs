/*
 * Three thumbnail sizes, from small to large.
 */
namespace EditorDotNet.Options
{
    public enum ThumbnailSize
    {
        SmallThumbnails,
        MediumThumbnails,
        LargeThumbnails
    }
}
