using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;

namespace VideoPlaybackControls
{
    /// <summary>
    /// The playback controls' view: the scrubber (<see cref="SelectionPlayhead"/> with the cut points under it), the play and
    /// frame buttons, the time, cut and save, bound to <see cref="VideoPlaybackControlsVm"/>, and the volume, bound to <see cref="VolumeVm"/>.
    /// </summary>
    internal partial class VideoPlaybackControlsView : UserControl
    {
        private readonly VideoPlaybackControlsVm _model;

        public VideoPlaybackControlsView(VideoPlaybackControlsVm model, VolumeVm volume)
        {
            _model = model;
            DataContext = model;
            InitializeComponent();
            VolumeControls.DataContext = volume;
            model.PropertyChanged += OnModelPropertyChanged;
            ShowCutPoints();
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(VideoPlaybackControlsVm.CutPoints))
            {
                ShowCutPoints();
            }
        }

        private void ShowCutPoints()
        {
            Playhead.CutTicks = new DoubleCollection(_model.CutPoints);
        }
    }
}
