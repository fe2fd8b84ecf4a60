/*
 * Joins a list of MP4 files end to end into one MP4 using the Windows media composition API,
 * reports progress, honors cancellation, and records each attempt as a usage-tracking event.
 * CombineMp4s drives the flow. It rejects any non-MP4 input, then fills the shared _composition
 * through AddVideosToCompositionAndGetEncodingProfile. It renders into a temp-folder file through
 * RenderVideo, then moves or deletes that file depending on the result. The composition field is
 * filled by the first helper, rendered by the second and read back for the tracking summary, so
 * these steps must run in that order within one call.
 */
using SnagitCommonDotNet.Trackerbird;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TechSmith.Logging;
using Windows.Media.Editing;
using Windows.Media.MediaProperties;
using Windows.Media.Transcoding;
using Windows.Storage;

namespace EditorDotNet.CombineVideos
{
    public class CombineVideosController
    {
        /// <summary>
        /// Replaced at the start of each CombineMp4s call that passes the extension check, so it
        /// holds only the clips of the latest attempt.
        /// </summary>
        private MediaComposition _composition;
        private readonly ITrackerbirdController _trackerbirdController;

        public CombineVideosController(ITrackerbirdController trackerbirdController)
        {
            _trackerbirdController = trackerbirdController;
        }

        /// <summary>
        /// Returns Completed, Cancelled or Error. The output is written under filePath's file name
        /// in the temp folder first and moved to filePath's folder only on Completed, so a failed
        /// or cancelled render leaves nothing at the destination.
        /// </summary>
        public async Task<CombineVideosStatus> CombineMp4s(List<string> videoFilePaths, string filePath, IProgress<int> progress, CancellationToken ct)
        {
            // The progress range is 0 to 100, driven later by the render callback.
            progress.Report(0);

            // Exit if any non-MP4 videos are selected.
            if (!videoFilePaths.All(path => Path.GetExtension(path).Equals(".mp4", StringComparison.OrdinalIgnoreCase)))
            {
                // Nothing has been loaded yet, so the event is recorded with a count of zero,
                // empty size and length lists, and a zero total.
                TrackCombinedVideosEvent(0, new List<Windows.Foundation.Size>(), new List<TimeSpan>(), new TimeSpan(), CombineVideosStatus.Error);
                return CombineVideosStatus.Error;
            }

            _composition = new MediaComposition();
            MediaEncodingProfile encodingProfile = await AddVideosToCompositionAndGetEncodingProfile(videoFilePaths);

            // Create the file to save the video to in the temp folder.
            string tempPath = Path.GetTempPath();
            StorageFolder tempDir = await StorageFolder.GetFolderFromPathAsync(tempPath);
            string fileName = Path.GetFileName(filePath);
            StorageFile destinationFile = await tempDir.CreateFileAsync(fileName);

            CombineVideosStatus status = await RenderVideo(destinationFile, encodingProfile, progress, ct);

            if (status == CombineVideosStatus.Completed)
            {
                // Move file to the correct folder.
                string destinationDir = Path.GetDirectoryName(filePath);
                StorageFolder destinationFolder = await StorageFolder.GetFolderFromPathAsync(destinationDir);
                await destinationFile.MoveAsync(destinationFolder);
            }
            else
            {
                // Remove broken file with the chosen name.
                await destinationFile.DeleteAsync(StorageDeleteOption.PermanentDelete);
            }

            // A cancelled attempt records this extra event in addition to the general one below.
            if (status == CombineVideosStatus.Cancelled)
            {
                _trackerbirdController.TrackEventUnderGroup(TrackerGroup.LibraryAndWorkFlow, TrackerEvent.CombineVideosCancel);
            }

            // Track the attempt with the details of its videos.
            IEnumerable<TimeSpan> videoLengths = _composition.Clips.Select(c => c.TrimmedDuration);
            IEnumerable<Windows.Foundation.Size> videoSizes = _composition.Clips.Select(c => c.GetVideoEncodingProperties()).Select(p => new Windows.Foundation.Size(p.Width, p.Height));
            // The size and length sequences are lazy and are enumerated only when the event text
            // is built.
            TrackCombinedVideosEvent(_composition.Clips.Count, videoSizes, videoLengths, _composition.Duration, status);

            return status;
        }

        /// <summary>
        /// Zeroing width and height lets Math.Max settle on the largest of each across all clips.
        /// For example, clips of 1280x720 and 1024x800 give 1280x800, a size that can come from
        /// different clips. Clips are added in list order, which is their playback order.
        /// </summary>
        private async Task<MediaEncodingProfile> AddVideosToCompositionAndGetEncodingProfile(List<string> videoFilePaths)
        {
            // Add all clips to the composition,
            // and set the encoding dimensions to the largest clip width and height.
            MediaEncodingProfile encodingProfile = MediaEncodingProfile.CreateMp4(VideoEncodingQuality.HD1080p);
            encodingProfile.Video.Width = encodingProfile.Video.Height = 0;

            foreach (string filePath in videoFilePaths)
            {
                StorageFile clipFile = await StorageFile.GetFileFromPathAsync(filePath);
                VideoProperties clipProperties = await clipFile.Properties.GetVideoPropertiesAsync();
                encodingProfile.Video.Width = Math.Max(encodingProfile.Video.Width, clipProperties.Width);
                encodingProfile.Video.Height = Math.Max(encodingProfile.Video.Height, clipProperties.Height);

                var clips = _composition.Clips;
                MediaClip clip = await MediaClip.CreateFromFileAsync(clipFile);
                clips.Add(clip);
            }
            encodingProfile.Video.Properties.Add(new Guid("95f31b26-95a4-41aa-9303-246a7fc6eef1"), Windows.Foundation.PropertyValue.CreateUInt32(30)); // Frame rate
            encodingProfile.Video.Properties.Add(new Guid("1c0608e9-370c-4710-8a58-cb6181c42423"), Windows.Foundation.PropertyValue.CreateUInt32(3)); // Encoding speed
            encodingProfile.Video.Properties.Add(new Guid("2cb5696b-23fb-4ce1-a0f9-ef5b90fd55ca"), Windows.Foundation.PropertyValue.CreateUInt64(22)); // QP MaxDelta

            return encodingProfile;
        }

        /// <summary>
        /// When a render fails and either dimension is not a multiple of 4, it retries once with
        /// rounded-up dimensions into the same file. After rounding, both values are multiples of
        /// 4, so the recursive call cannot retry again. A cancelled render is never retried.
        /// </summary>
        private async Task<CombineVideosStatus> RenderVideo(StorageFile destinationFile, MediaEncodingProfile encodingProfile, IProgress<int> progress, CancellationToken ct)
        {
            CombineVideosStatus status = CombineVideosStatus.Completed;

            try
            {
                var render = _composition.RenderToFileAsync(destinationFile, MediaTrimmingPreference.Fast, encodingProfile);
                // Cancellation is only polled here, so a cancel request takes effect at the next
                // progress update. The percentage is truncated to an int.
                render.Progress = (_, progressPercent) =>
                {
                    progress?.Report((int)progressPercent);
                    if (ct.IsCancellationRequested)
                    {
                        render.Cancel();
                    }
                };
                // Awaiting a cancelled render throws OperationCanceledException, caught below.
                // Otherwise, it yields the failure reason.
                TranscodeFailureReason failureReason = await render;

                if (failureReason != TranscodeFailureReason.None)
                {
                    status = CombineVideosStatus.Error;
                    Log.Error($"Combine Videos: Transcoding Failure - {failureReason}");
                }
            }
            catch (OperationCanceledException)
            {
                status = CombineVideosStatus.Cancelled;
            }
            catch (Exception e)
            {
                status = CombineVideosStatus.Error;
                Log.Error($"Combine Videos: {e.GetType()} - {e.Message}");
            }

            // Temporary fix at least until we update to an LTS FFmpeg version.
            // Re-render to avoid the bottom and right side of video -- caused by odd dimensions -- being cropped off after transcoding (SNAG-5401).
            if (status == CombineVideosStatus.Error && ((encodingProfile.Video.Width % 4 != 0) || (encodingProfile.Video.Height % 4 != 0)))
            {
                // Round up the dimensions to the nearest multiple of 4 (can't go down as there may be an file size limit).
                encodingProfile.Video.Width = (uint)Math.Ceiling((double)encodingProfile.Video.Width / 4) * 4;
                // Example: 1366x1081 becomes 1368x1084. Math.Ceiling(1366 / 4.0) is 342, and 342 *
                // 4 is 1368. Math.Ceiling(1081 / 4.0) is 271, and 271 * 4 is 1084.
                encodingProfile.Video.Height = (uint)Math.Ceiling((double)encodingProfile.Video.Height / 4) * 4;

                status = await RenderVideo(destinationFile, encodingProfile, progress, ct);
            }

            return status;
        }

        /// <summary>
        /// Builds one text line such as: Count: 2 | Dimensions: ["1280x720", "1920x1080"] |
        /// Lengths: ["01:05", "01:02:03"] | Total: "01:03:08" | Status: Completed.
        /// </summary>
        private void TrackCombinedVideosEvent(int count, IEnumerable<Windows.Foundation.Size> videoSizes, IEnumerable<TimeSpan> videoLengths, TimeSpan duration, CombineVideosStatus status)
        {
            IEnumerable<string> parsedVideoSizes = videoSizes.Select(s => $"\"{s.Width}x{s.Height}\"");
            string sizeOfVideos = string.Join(", ", parsedVideoSizes);

            // A length with a nonzero Hours component is written as hh:mm:ss, such as 1h 2m 3s
            // giving "01:02:03". Otherwise it is written as mm:ss, such as 65 seconds giving
            // "01:05".
            IEnumerable<string> parsedVideoLengths = videoLengths.Select(l => l.Hours > 0 ? $"\"{l:hh\\:mm\\:ss}\"" : $"\"{l:mm\\:ss}\"");
            string lengthOfVideos = string.Join(", ", parsedVideoLengths);

            string totalVideoLength = duration.Hours > 0 ? $"\"{duration:hh\\:mm\\:ss}\"" : $"\"{duration:mm\\:ss}\"";

            string eventLog = $"Count: {count} | Dimensions: [{sizeOfVideos}] | Lengths: [{lengthOfVideos}] | Total: {totalVideoLength} | Status: {status}";
            _trackerbirdController.TrackEventUnderGroupText(TrackerGroup.LibraryAndWorkFlow, TrackerEvent.CombineVideos, eventLog);
        }
    }
}
