// Stand-in for Windows.Media.Editing/.MediaProperties/.Transcoding (WinRT; not served): a composition of clips that
// "renders" by copying the clips' bytes, one after another, into the output file (no transcoding here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Media.MediaProperties;
using Windows.Media.Transcoding;
using Windows.Storage;

namespace Windows.Media.Editing
{
    /// <summary>
    /// Every file is copied whole, so TrimTimeFromStart, TrimTimeFromEnd and the trimming
    /// preference are ignored here, unlike Windows, which renders only each clip's trimmed span.
    /// </summary>
    public enum MediaTrimmingPreference
    {
        Fast,
        Precise,
    }

    public sealed class MediaClip
    {
        private MediaClip(string path, VideoProperties properties)
        {
            FilePath = path;
            OriginalDuration = properties.Duration;
            EncodingProperties = new VideoEncodingProperties { Width = properties.Width, Height = properties.Height };
        }

        internal string FilePath { get; }

        internal VideoEncodingProperties EncodingProperties { get; }

        public TimeSpan OriginalDuration { get; }

        public TimeSpan TrimTimeFromStart { get; set; }

        public TimeSpan TrimTimeFromEnd { get; set; }

        public TimeSpan TrimmedDuration => OriginalDuration - TrimTimeFromStart - TrimTimeFromEnd;

        public static async Task<MediaClip> CreateFromFileAsync(StorageFile file)
        {
            return new MediaClip(file.Path, await file.Properties.GetVideoPropertiesAsync());
        }

        public VideoEncodingProperties GetVideoEncodingProperties() => EncodingProperties;
    }

    public sealed class MediaComposition
    {
        public IList<MediaClip> Clips { get; } = new List<MediaClip>();

        public TimeSpan Duration => Clips.Aggregate(TimeSpan.Zero, (total, clip) => total + clip.TrimmedDuration);

        /// <summary>Writes the clips into <paramref name="destination"/>, reporting progress 0–100.</summary>
        public AsyncOperationWithProgress<TranscodeFailureReason, double> RenderToFileAsync(StorageFile destination, MediaTrimmingPreference trimmingPreference, MediaEncodingProfile encodingProfile)
        {
            var clips = Clips.ToList();
            return new AsyncOperationWithProgress<TranscodeFailureReason, double>((progress, cancel) =>
            {
                if (clips.Count == 0 || encodingProfile?.Video == null)
                {
                    return TranscodeFailureReason.InvalidProfile;
                }

                using (var output = new FileStream(destination.Path, FileMode.Create, FileAccess.Write))
                {
                    for (var i = 0; i < clips.Count; i++)
                    {
                        cancel.ThrowIfCancellationRequested();
                        using (var input = File.OpenRead(clips[i].FilePath))
                        {
                            input.CopyTo(output);
                        }

                        progress(100.0 * (i + 1) / clips.Count);
                    }
                }

                cancel.ThrowIfCancellationRequested();
                return TranscodeFailureReason.None;
            });
        }
    }
}

namespace Windows.Media.MediaProperties
{
    public enum VideoEncodingQuality
    {
        Auto,
        HD1080p,
        HD720p,
        Wvga,
        Ntsc,
        Pal,
        Vga,
        Qvga,
        Uhd2160p,
        Uhd4320p,
    }

    public sealed class MediaPropertySet : Dictionary<Guid, object>
    {
    }

    public sealed class VideoEncodingProperties
    {
        public uint Width { get; set; }

        public uint Height { get; set; }

        public MediaPropertySet Properties { get; } = new MediaPropertySet();
    }

    public sealed class MediaEncodingProfile
    {
        public VideoEncodingProperties Video { get; set; }

        public static MediaEncodingProfile CreateMp4(VideoEncodingQuality quality)
        {
            // Every quality other than HD720p gives 1920×1080 here, unlike Windows, where each
            // quality sets its own frame size (Vga gives 640×480, for example).
            var (width, height) = quality == VideoEncodingQuality.HD720p ? (1280u, 720u) : (1920u, 1080u);
            return new MediaEncodingProfile { Video = new VideoEncodingProperties { Width = width, Height = height } };
        }
    }
}

namespace Windows.Media.Transcoding
{
    public enum TranscodeFailureReason
    {
        None,
        Unknown,
        InvalidProfile,
        CodecNotFound,
    }
}
