/*
 * Extends the shared video-from-images interop with a callback for recorder state changes, and
 * defines the recorder states it reports.
 */
using CodeGeneration;
using SnagitCommonDotNet.VideoFromImages;

namespace EditorDotNet.VideoFromImages
{
    [GenerateInteropInterface]
    public interface IEditorVideoFromImagesInterop : IVideoFromImagesInterop
    {
        void OnCurrentRecorderStateChanged(VideoFromImagesRecorderStates state);
    }

    [GenerateInteropDataObject]
    public enum VideoFromImagesRecorderStates
    {
        Initialized,
        Counting,
        Recording,
        Pausing,
        Stopping,
        Reselecting,
        Starting,
        /// <summary>
        /// Values follow declaration order, so StartReceived comes after Starting, and reordering
        /// the members changes their numeric values.
        /// </summary>
        StartReceived,
    }
}
