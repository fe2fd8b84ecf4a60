using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EditorDotNet;
using EditorDotNet.CombineVideos;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace VideoPlaybackControls
{
    /// <summary>
    /// The playback controls under a video: keeps what the host sets (scrubber range and position, cut points, the selected
    /// frames, cut mode, times, play state, background) and passes the user's actions to the host's
    /// <see cref="IVideoPlaybackController"/>. The view measures positions from the scrubber's minimum
    /// (<see cref="PlayheadFrame"/>, <see cref="SelectionStart"/>, <see cref="SelectionEnd"/>, <see cref="Length"/>);
    /// the host's calls and the controller's take them as the host gives them.
    /// </summary>
    internal sealed class VideoPlaybackControlsVm : ViewModelBase
    {
        /// <summary>The <see cref="IVideoPlaybackController.OnTrimmerChange"/> id of the selection's start.</summary>
        public const int StartTrimmer = 0;

        /// <summary>The <see cref="IVideoPlaybackController.OnTrimmerChange"/> id of the selection's end.</summary>
        public const int EndTrimmer = 1;

        private readonly ICombineVideos _combineVideos;
        private double _scrubberMin;
        private double _scrubberMax;
        private double _position;
        private double _leftFrame;
        private double _rightFrame;
        private double _frameEpsilon;
        private IReadOnlyList<double> _relativeCutPoints = new double[0];
        private bool _cutMode;
        private bool _isPlaying;
        private bool _isAnimatedGif;
        private double _totalTime;
        private double _currentTime;
        private int _frameId;
        private double _framesPerSecond;
        private string _backgroundColor;

        public VideoPlaybackControlsVm(ICombineVideos combineVideos)
        {
            _combineVideos = combineVideos;
            PlayCommand = new RelayCommand(() => Controller?.OnPlayClick());
            FirstFrameCommand = new RelayCommand(() => Controller?.OnFirstFrameClick());
            PreviousFrameCommand = new RelayCommand(() => Controller?.OnPrevFrameClick());
            NextFrameCommand = new RelayCommand(() => Controller?.OnNextFrameClick());
            LastFrameCommand = new RelayCommand(() => Controller?.OnLastFrameClick());
            SaveFrameCommand = new RelayCommand(() => Controller?.OnSaveFrameClick());
            SaveAsGifCommand = new RelayCommand(SaveAsGif);
            CutCommand = new RelayCommand(Cut);
            CancelCutCommand = new RelayCommand(CancelCut);
            SaveSelectionAsVideoCommand = new RelayCommand(SaveSelectionAsVideo);
        }

        public RelayCommand PlayCommand { get; }
        public RelayCommand FirstFrameCommand { get; }
        public RelayCommand PreviousFrameCommand { get; }
        public RelayCommand NextFrameCommand { get; }
        public RelayCommand LastFrameCommand { get; }
        public RelayCommand SaveFrameCommand { get; }
        public RelayCommand SaveAsGifCommand { get; }
        public RelayCommand CutCommand { get; }
        public RelayCommand CancelCutCommand { get; }
        public RelayCommand SaveSelectionAsVideoCommand { get; }

        /// <summary>The host's controller, which takes the user's actions (<see cref="IVideoPlaybackInterop.SetVideoPlaybackController"/>).</summary>
        public IVideoPlaybackController Controller { get; set; }

        #region Scrubber

        public double ScrubberMin
        {
            get => _scrubberMin;
            set
            {
                if (SetProperty(ref _scrubberMin, value))
                {
                    OnScrubberRangeChanged();
                    OnPropertyChanged(nameof(PlayheadFrame));
                    OnPropertyChanged(nameof(SelectionStart));
                    OnPropertyChanged(nameof(SelectionEnd));
                }
            }
        }

        public double ScrubberMax
        {
            get => _scrubberMax;
            set
            {
                if (SetProperty(ref _scrubberMax, value))
                {
                    OnScrubberRangeChanged();
                }
            }
        }

        /// <summary>The scrubber's length, the last position the view shows.</summary>
        public double Length => Math.Max(0, _scrubberMax - _scrubberMin);

        /// <summary>The playhead as the host sets it (<see cref="IVideoPlaybackInterop.SetScrubberPosition"/>).</summary>
        public double Position
        {
            get => _position;
            set
            {
                if (SetProperty(ref _position, value))
                {
                    OnPropertyChanged(nameof(PlayheadFrame));
                }
            }
        }

        /// <summary>The playhead in the view; the user's moves reach <see cref="IVideoPlaybackController.OnScrubberChange"/>.</summary>
        public double PlayheadFrame
        {
            get => _position - _scrubberMin;
            set
            {
                if (value == PlayheadFrame)
                {
                    return;
                }

                Position = _scrubberMin + value;
                Controller?.OnScrubberChange(_position);
            }
        }

        /// <summary>The cut points where the host set them, as positions in the view.</summary>
        public IReadOnlyList<double> CutPoints => _relativeCutPoints.Select(p => p * Length).ToList();

        /// <summary>Sets the cut points, each a fraction of the scrubber's length.</summary>
        public void SetRelativeCutPoints(IEnumerable<double> relativeCutPoints)
        {
            _relativeCutPoints = relativeCutPoints?.ToList() ?? new List<double>();
            OnPropertyChanged(nameof(CutPoints));
        }

        private void OnScrubberRangeChanged()
        {
            OnPropertyChanged(nameof(Length));
            OnPropertyChanged(nameof(CutPoints));
        }

        #endregion

        #region Selected frames and cut

        public double FrameEpsilon
        {
            get => _frameEpsilon;
            set
            {
                if (SetProperty(ref _frameEpsilon, value))
                {
                    OnPropertyChanged(nameof(HasSelection));
                }
            }
        }

        /// <summary>The start of the selected frames as the host sets it (<see cref="IVideoPlaybackInterop.SetLeftFramePosition"/>).</summary>
        public double LeftFramePosition
        {
            get => _leftFrame;
            set
            {
                if (SetProperty(ref _leftFrame, value))
                {
                    OnSelectionChanged(nameof(SelectionStart));
                }
            }
        }

        /// <summary>The end of the selected frames as the host sets it (<see cref="IVideoPlaybackInterop.SetRightFramePosition"/>).</summary>
        public double RightFramePosition
        {
            get => _rightFrame;
            set
            {
                if (SetProperty(ref _rightFrame, value))
                {
                    OnSelectionChanged(nameof(SelectionEnd));
                }
            }
        }

        /// <summary>The start of the selection in the view; the user's moves reach the controller (<see cref="OnSelectionDrag"/>).</summary>
        public double SelectionStart
        {
            get => _leftFrame - _scrubberMin;
            set
            {
                if (value != SelectionStart)
                {
                    LeftFramePosition = _scrubberMin + value;
                    OnSelectionDrag(_leftFrame, StartTrimmer);
                }
            }
        }

        /// <summary>The end of the selection in the view; the user's moves reach the controller (<see cref="OnSelectionDrag"/>).</summary>
        public double SelectionEnd
        {
            get => _rightFrame - _scrubberMin;
            set
            {
                if (value != SelectionEnd)
                {
                    RightFramePosition = _scrubberMin + value;
                    OnSelectionDrag(_rightFrame, EndTrimmer);
                }
            }
        }

        /// <summary>True when the selection spans at least a frame (positions closer than half a frame are one frame).</summary>
        public bool HasSelection => _rightFrame - _leftFrame > _frameEpsilon / 2;

        /// <summary>In cut mode the selection marks the frames to cut, and the view shows Cut and Cancel.</summary>
        public bool CutMode
        {
            get => _cutMode;
            set => SetProperty(ref _cutMode, value);
        }

        /// <summary>Cut: enters cut mode, or in cut mode cuts the selected frames.</summary>
        public void Cut()
        {
            if (CutMode)
            {
                CutVideoFrames();
            }
            else
            {
                CutMode = true;
            }
        }

        /// <summary>Cuts the selected frames (none when nothing is selected) and leaves cut mode.</summary>
        public void CutVideoFrames()
        {
            if (!HasSelection)
            {
                return;
            }

            Controller?.OnCutFramesClick();
            CutMode = false;
        }

        public void CancelCut()
        {
            Controller?.OnCancelCutFramesClick();
            CutMode = false;
        }

        public void SaveSelectionAsVideo()
        {
            if (HasSelection)
            {
                Controller?.OnSaveSelectionAsVideoClick();
            }
        }

        /// <summary>Saves the video as a GIF, only the selected frames when there are some.</summary>
        public void SaveAsGif()
        {
            Controller?.OnSaveAsGifClick(HasSelection);
        }

        /// <summary>A moved end of the selection: the frames to cut in cut mode, else a trimmer.</summary>
        private void OnSelectionDrag(double position, int trimmerId)
        {
            if (CutMode)
            {
                Controller?.OnModifyFramesDrag(_leftFrame, _rightFrame);
            }
            else
            {
                Controller?.OnTrimmerChange(position, trimmerId);
            }
        }

        private void OnSelectionChanged(string viewProperty)
        {
            OnPropertyChanged(viewProperty);
            OnPropertyChanged(nameof(HasSelection));
        }

        #endregion

        #region Times and play state

        public bool IsPlaying
        {
            get => _isPlaying;
            set => SetProperty(ref _isPlaying, value);
        }

        /// <summary>An animated GIF shows its frame number instead of times and has no Save as GIF.</summary>
        public bool IsAnimatedGif
        {
            get => _isAnimatedGif;
            set
            {
                if (SetProperty(ref _isAnimatedGif, value))
                {
                    OnPropertyChanged(nameof(TimeText));
                }
            }
        }

        public double FramesPerSecond
        {
            get => _framesPerSecond;
            set
            {
                if (SetProperty(ref _framesPerSecond, value))
                {
                    OnPropertyChanged(nameof(TimeText));
                }
            }
        }

        public void SetTotalVideoTime(double totalTimeInSeconds)
        {
            _totalTime = totalTimeInSeconds;
            OnPropertyChanged(nameof(TimeText));
        }

        public void SetCurrentVideoTime(double currentTimeInSeconds, int frameId)
        {
            _currentTime = currentTimeInSeconds;
            _frameId = frameId;
            OnPropertyChanged(nameof(TimeText));
        }

        /// <summary>"m:ss;ff / m:ss;ff" (ff: the frame within the second, when the frame rate is known), or "Frame n" for a GIF.</summary>
        public string TimeText => _isAnimatedGif
            ? string.Format(CultureInfo.CurrentCulture, "Frame {0}", _frameId + 1)
            : FormatTime(_currentTime) + " / " + FormatTime(_totalTime);

        private string FormatTime(double seconds)
        {
            seconds = Math.Max(0, seconds);
            var whole = (int)seconds;
            var text = string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}", whole / 60, whole % 60);
            return _framesPerSecond > 0
                ? string.Format(CultureInfo.InvariantCulture, "{0};{1:00}", text, (int)((seconds - whole) * _framesPerSecond))
                : text;
        }

        #endregion

        #region Background

        /// <summary>The background as "#RRGGBB".</summary>
        public string BackgroundColor
        {
            get => _backgroundColor;
            set => SetProperty(ref _backgroundColor, value);
        }

        public void SetBackgroundColor(int r, int g, int b)
        {
            BackgroundColor = string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}", (byte)r, (byte)g, (byte)b);
        }

        #endregion

        /// <summary>Opens the combine videos dialog with the video the controller has open.</summary>
        public void ShowCombineDialog()
        {
            var path = Controller?.GetFilePath();
            if (!string.IsNullOrEmpty(path))
            {
                _combineVideos.ShowCombineVideosDialog(path).FireAndForget();
            }
        }
    }
}
