using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using EditorDotNet.CombineVideos;
using EditorDotNet.Panels;
using TechSmith.Win32;

namespace VideoPlaybackControls
{
    /// <summary>
    /// The playback controls under a video in the native editor: the host creates them in its window
    /// (<see cref="CreateControls"/>), sets their state and gives the controller that takes the user's actions; the state
    /// and the actions are <see cref="VideoPlaybackControlsVm"/>'s and, for the volume, <see cref="VolumeVm"/>'s (a WPF
    /// model: its visibility is a <see cref="Visibility"/>). The view is <see cref="VideoPlaybackControlsView"/>.
    /// </summary>
    internal sealed class DotNetVideoPlaybackControls : IVideoPlaybackInterop
    {
        private readonly DPI _dpi = new DPI();
        private readonly VideoPlaybackControlsVm _model;
        private readonly VolumeVm _volume = new VolumeVm { Volume = 1 };
        private bool _hostSetsVolume;
        private IntPtr _parentHandle;
        private HwndSource _hwndSource;
        private VideoPlaybackControlsView _view;

        public DotNetVideoPlaybackControls(ICombineVideos combineVideos)
        {
            _model = new VideoPlaybackControlsVm(combineVideos);
            _volume.PropertyChanged += OnVolumePropertyChanged;
        }

        #region Controls

        /// <summary>Hosts the view in a child window of <paramref name="parentHwnd"/>, as wide as the host makes it and as high as its content.</summary>
        public void CreateControls(IntPtr parentHwnd)
        {
            _parentHandle = parentHwnd;
            _view = _view ?? new VideoPlaybackControlsView(_model, _volume);
            CreateHwndSource();
        }

        public void UpdateDpi()
        {
            if (_view == null)
            {
                return;
            }

            CreateHwndSource();
            _view.Playhead.UpdateDpi();
            _view.UpdateLayout();
        }

        private void CreateHwndSource()
        {
            DotNetCommonPanel.ReplaceChildHwndSource(ref _hwndSource, GetType().Name, _parentHandle, _view, SizeToContent.Height);
        }

        #endregion

        #region Getters and Setters

        public void SetVideoPlaybackController(IVideoPlaybackController controller) => _model.Controller = controller;

        public int GetWidth() => (int)Math.Round(SizeInPixels().Width);

        public int GetHeight() => (int)Math.Round(SizeInPixels().Height);

        private Size SizeInPixels()
        {
            if (_view == null)
            {
                return new Size(0, 0);
            }

            _dpi.UpdateWithWindowDpi(_parentHandle);
            return _dpi.ToPixels(new Size(_view.ActualWidth, _view.ActualHeight));
        }

        public double GetScrubberMin() => _model.ScrubberMin;

        public void SetScrubberMin(double min) => _model.ScrubberMin = min;

        public double GetScrubberMax() => _model.ScrubberMax;

        public void SetScrubberMax(double max) => _model.ScrubberMax = max;

        public void SetScrubberPosition(double pos) => _model.Position = pos;

        public void SetRelativeCutPoints(List<double> relativeMarkers) => _model.SetRelativeCutPoints(relativeMarkers);

        public void SetCutMode(bool cutMode) => _model.CutMode = cutMode;

        public bool GetCutMode() => _model.CutMode;

        public void CutVideoFrames() => _model.CutVideoFrames();

        public void SaveAsGIF() => _model.SaveAsGif();

        public void SetFrameEpsilon(double frameEpsilon) => _model.FrameEpsilon = frameEpsilon;

        public void SetLeftFramePosition(double pos) => _model.LeftFramePosition = pos;

        public void SetRightFramePosition(double pos) => _model.RightFramePosition = pos;

        public void SetTotalVideoTime(double totalTimeInSeconds) => _model.SetTotalVideoTime(totalTimeInSeconds);

        public void SetCurrentVideoTime(double currentTimeInSeconds, int frameId) => _model.SetCurrentVideoTime(currentTimeInSeconds, frameId);

        public void SetPlayPauseState(bool bStateToSwitchIsPlayingTo) => _model.IsPlaying = bStateToSwitchIsPlayingTo;

        public void ToggleMuteState() => _volume.ToggleMute();

        /// <summary>Sets the volume (0 to 1) without reporting it back; returns the volume set.</summary>
        public double SetVolume(double volume)
        {
            _hostSetsVolume = true;
            try
            {
                _volume.Volume = Math.Min(1, Math.Max(0, volume));
            }
            finally
            {
                _hostSetsVolume = false;
            }

            return _volume.Volume;
        }

        public double GetVolume() => _volume.Volume;

        public void SetBackgroundColor(int r, int g, int b) => _model.SetBackgroundColor(r, g, b);

        public void SetVolumeControlVisible(bool isVisible) => _volume.Visible = isVisible ? Visibility.Visible : Visibility.Collapsed;

        public void SetFramesPerSecond(double fps) => _model.FramesPerSecond = fps;

        /// <summary>
        /// Nothing in this library rotates a video (RotateImageDialog previews an image rotation through the effects
        /// controller): returns false, nothing rotated; the rotation is the host's.
        /// </summary>
        public bool ShowVideoRotateDialog(IntPtr parentHandle) => false;

        public void SetIsAnimatedGif(bool isGif) => _model.IsAnimatedGif = isGif;

        public void ShowCombineDialog() => _model.ShowCombineDialog();

        #endregion

        /// <summary>Every change of the volume but the host's own (mute, full volume, the slider) reaches the controller.</summary>
        private void OnVolumePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(VolumeVm.Volume) && !_hostSetsVolume)
            {
                _model.Controller?.OnVolumeChange(_volume.Volume);
            }
        }
    }
}
