/*
 * Holds the volume state for video playback controls and raises change notifications for each
 * bindable property. Mute and full-volume commands toggle Volume between 0 or 1 and the value it
 * had before.
 */
using System.ComponentModel;
using System.Windows;
using WPFCommonViewModel.Command;

namespace VideoPlaybackControls
{
    public class VolumeVm : INotifyPropertyChanged
    {
        /// <summary>
        /// Value restored when unmuting; it is 0 until the first mute.
        /// </summary>
        double _previousVolume;
        /// <summary>
        /// Value restored when leaving full volume; it is 0 until the first switch to full volume.
        /// </summary>
        double _previousMaxVolume;
        double _volume;
        bool _onVolumeChange;
        bool _hideVolumeSlider;
        Visibility _visible;
        RelayCommand _fullVolumeCommand;
        RelayCommand _muteCommand;

        public double Volume
        {
            get { return _volume; }
            set
            {
                // Notifies only on a real change, so setting the same value raises no event.
                if (_volume != value)
                {
                    _volume = value;
                    OnPropertyChanged(nameof(Volume));
                }
            }
        }

        public bool OnVolumeChange
        {
            get { return _onVolumeChange; }
            set
            {
                if (_onVolumeChange != value)
                {
                    _onVolumeChange = value;
                    OnPropertyChanged(nameof(OnVolumeChange));
                }
            }
        }

        public bool HideVolumeSlider
        {
            get { return _hideVolumeSlider; }
            set
            {
                if (_hideVolumeSlider != value)
                {
                    _hideVolumeSlider = value;
                    OnPropertyChanged(nameof(HideVolumeSlider));
                }
            }
        }
        
        public Visibility Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    OnPropertyChanged(nameof(Visible));
                }
            }
        }

        public RelayCommand FullVolumeCommand
        {
            // Created once on first access and reused afterwards.
            get { return _fullVolumeCommand ?? (_fullVolumeCommand = new RelayCommand(ToggleFullVolume)); }
        }

        public void ToggleFullVolume()
        {
            // From 0.4 this stores 0.4 and sets 1; a second call restores 0.4. If Volume starts at
            // 1 or above, it goes to the stored value, which is 0 until a first toggle from below
            // 1.
            if (Volume < 1)
            {
                _previousMaxVolume = Volume;
                Volume = 1;
            }
            else
                Volume = _previousMaxVolume;
        }

        public RelayCommand MuteCommand
        {
            get { return _muteCommand ?? (_muteCommand = new RelayCommand(ToggleMute)); }
        }

        public void ToggleMute()
        {
            // From 0.6 this stores 0.6 and sets 0; a second call restores 0.6.
            if (Volume > 0)
            {
                _previousVolume = Volume;
                Volume = 0;
            }
            else
                Volume = _previousVolume;
        }

        #region Notify Changes

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate to a local first, so a handler removed between the null check
            // and the call does not cause a null invocation.
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
