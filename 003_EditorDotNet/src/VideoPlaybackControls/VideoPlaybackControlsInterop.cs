/*
 * Video playback UI contracts in two directions. IVideoPlaybackInterop creates the controls under
 * a native parent window and is driven through setters for scrubber range and position, cut
 * points, frame positions, time, play and mute state, volume, frames per second and appearance.
 * IVideoPlaybackController receives the user's actions on those controls: play, frame stepping,
 * saving frames or GIFs, scrubbing, trimming, volume and cutting. The controls receive their
 * controller through SetVideoPlaybackController.
 */
using System;
using System.Collections.Generic;
using CodeGeneration;

namespace VideoPlaybackControls
{
    #region IVideoPlaybackInterop
    [GenerateInteropInterface]
    public interface IVideoPlaybackInterop
    {
        #region Controls
        void CreateControls(IntPtr parentHwnd);
        void UpdateDpi();
        #endregion

        #region Getters and Setters

        void SetVideoPlaybackController(IVideoPlaybackController controller);
        int GetWidth();
        int GetHeight();

        double GetScrubberMin();
        void SetScrubberMin(double min);

        double GetScrubberMax();
        void SetScrubberMax(double max);

        void SetScrubberPosition(double pos);
        /// <summary>
        /// Takes cut markers as a list of doubles.
        /// </summary>
        void SetRelativeCutPoints(List<double> relativeMarkers);

        void SetCutMode(bool cutMode);
        bool GetCutMode();
        void CutVideoFrames();

        void SaveAsGIF();

        void SetFrameEpsilon(double frameEpsilon);
        void SetLeftFramePosition(double pos);
        void SetRightFramePosition(double pos);

        void SetTotalVideoTime(double totalTimeInSeconds);
        /// <summary>
        /// Total and current time are in seconds; the current time is sent with the id of the frame
        /// shown at that point.
        /// </summary>
        void SetCurrentVideoTime(double currentTimeInSeconds, int frameId);

        /// <summary>
        /// The flag gives the state to switch to, not a toggle; muting, by contrast, is toggled
        /// through ToggleMuteState.
        /// </summary>
        void SetPlayPauseState(bool bStateToSwitchIsPlayingTo);
        void ToggleMuteState();

        /// <summary>
        /// Takes a double and also returns one, and GetVolume reads the value back.
        /// </summary>
        double SetVolume(double volume);
        double GetVolume();

        void SetBackgroundColor(int r, int g, int b);

        void SetVolumeControlVisible(bool isVisible);

        void SetFramesPerSecond(double fps);

        /// <summary>
        /// Takes the owner window handle and returns the dialog result as a bool.
        /// </summary>
        bool ShowVideoRotateDialog(IntPtr parentHandle);
        void SetIsAnimatedGif(bool isGif);

        void ShowCombineDialog();
        #endregion
    }
    #endregion

    #region IVideoPlaybackController
    [GenerateInteropController]
    public interface IVideoPlaybackController
    {
        #region Playback Control
        void OnPlayClick();
        void OnPrevFrameClick();
        void OnNextFrameClick();
        void OnFirstFrameClick();
        void OnLastFrameClick();
        #endregion

        #region Save Frame/GIF
        void OnSaveFrameClick();

        /// <summary>
        /// The bool tells whether to use the selection, as bUseSelectoin names it.
        /// </summary>
        void OnSaveAsGifClick(bool bUseSelectoin);
        #endregion

        #region Scrubber
        void OnScrubberChange(double position);
        /// <summary>
        /// trimmerId tells which trimmer moved, so one handler serves more than one trimmer.
        /// </summary>
        void OnTrimmerChange(double position, int trimmerId);
        #endregion

        #region Volume
        void OnVolumeChange(double newVolume);
        #endregion

        #region Cut
        void OnCutFramesClick();
        void OnCancelCutFramesClick();

        void OnSaveSelectionAsVideoClick();

        /// <summary>
        /// Reports both edges of the dragged frame range together, matching SetLeftFramePosition
        /// and SetRightFramePosition on the interop side.
        /// </summary>
        void OnModifyFramesDrag(double leftFramePosition, double rightFramePosition);
        #endregion

        /// <summary>
        /// Lets the controls ask the controller for the path of the file being played.
        /// </summary>
        string GetFilePath();
    }
    #endregion
}
