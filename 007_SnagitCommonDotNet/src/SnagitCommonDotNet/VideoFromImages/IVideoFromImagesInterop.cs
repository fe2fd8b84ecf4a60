using System.Windows.Media;

namespace SnagitCommonDotNet.VideoFromImages
{
    /// <summary>The state of the editor's "video from images" mode, as the host reports it.</summary>
    public enum VideoFromImagesStates
    {
        Off,
        Ready,
        Recording,
        Paused,
        VideoSaving
    }

    /// <summary>Where the current image stands in the sequence (which of Previous/Next can go on).</summary>
    public enum VideoFromImagesPosition
    {
        None,
        First,
        Middle,
        Last,
        Only
    }

    /// <summary>What the host calls on the video-from-images view model.</summary>
    public interface IVideoFromImagesInterop
    {
        void PreviousImage();
        void NextImage();
        void ChangeColor(Color backgroundColor);
        void OnCurrentStateChanged(VideoFromImagesStates state);
        void OnCurrentImageChanged(VideoFromImagesPosition pos);
    }
}
