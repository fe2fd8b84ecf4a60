/*
 * Holds the bindable state of the full recording HUD in four groups: microphone, webcam, system
 * audio, and the recording controls (pause state, duration, and finish, cancel, restart and pause
 * commands). Every command is supplied from outside and is null until set. No command here changes
 * any flag, so the code that executes a command must also update the matching flag for the bound
 * state to change.
 */
using System;
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace RecorderUI
{
    public class RecordingHudViewModel : ViewModelBase
    {
        /// <summary>
        /// Defaults to false. ToggleMicrophoneCommand does not touch it here, so whoever runs that
        /// command updates it.
        /// </summary>
        private bool _muteMicrophone;
        /// <summary>
        /// Starts true, so the microphone toggle is enabled by default. The webcam toggle's enable
        /// flag starts false.
        /// </summary>
        private bool _enableMicrophoneToggle = true;
        private ICommand _toggleMicrophoneCommand;
        /// <summary>
        /// Separate from PauseCommand. The command does not flip this flag within this class.
        /// </summary>
        private bool _paused;
        /// <summary>
        /// Starts at zero and changes only when a caller assigns a new value. Nothing here advances
        /// it over time.
        /// </summary>
        private TimeSpan _videoDuration = TimeSpan.Zero;
        private ICommand _finishRecordingCommand;
        private ICommand _cancelRecordingCommand;
        private ICommand _restartRecordingCommand;
        private ICommand _pauseCommand;
        /// <summary>
        /// ShowWebcamToggle, EnableWebcamToggle and RecordWebcam all default to false and are set
        /// independently. Nothing here ties one to another.
        /// </summary>
        private bool _showWebcamToggle;
        private bool _enableWebcamToggle;
        private bool _recordWebcam;
        private ICommand _toggleWebcamCommand;
        /// <summary>
        /// The microphone and webcam tooltips start from strings in CommonManagedRes.RecorderUI,
        /// which are read once when the view model is constructed. A caller can still replace them
        /// through the setters.
        /// </summary>
        private string _micOffToolTip = CommonManagedRes.RecorderUI.MicrophoneOff;
        private string _micOnToolTip = CommonManagedRes.RecorderUI.MicrophoneOn;
        private string _webcamOffToolTip = CommonManagedRes.RecorderUI.WebcamOff;
        private string _webcamOnToolTip = CommonManagedRes.RecorderUI.WebcamOn;
        /// <summary>
        /// Unlike the microphone and webcam tooltips, these two start null and stay null until a
        /// caller sets them.
        /// </summary>
        private string _systemAudioOffToolTip;
        private string _systemAudioOnToolTip;
        private ICommand _toggleSystemAudioCommand;
        /// <summary>
        /// Defaults to false and is independent of ToggleSystemAudioCommand, so the command's owner
        /// must set it for the bound state to change.
        /// </summary>
        private bool _muteSystemAudio;
        /// <summary>
        /// A plain int that starts at 0 and is never clamped. Whatever range it should hold is left
        /// to the caller.
        /// </summary>
        private int _volumeLevel;

        public bool MuteMicrophone
        {
            get { return _muteMicrophone; }
            set { SetProperty(ref _muteMicrophone, value, "MuteMicrophone"); }
        }

        public bool EnableMicrophoneToggle
        {
            get { return _enableMicrophoneToggle; }
            set { SetProperty(ref _enableMicrophoneToggle, value, "EnableMicrophoneToggle"); }
        }

        public ICommand ToggleMicrophoneCommand
        {
            get { return _toggleMicrophoneCommand; }
            set { SetProperty(ref _toggleMicrophoneCommand, value, "ToggleMicrophoneCommand"); }
        }

        public bool Paused
        {
            get { return _paused; }
            set { SetProperty(ref _paused, value, "Paused"); }
        }

        public TimeSpan VideoDuration
        {
            get { return _videoDuration; }
            set { SetProperty(ref _videoDuration, value, "VideoDuration"); }
        }

        public ICommand FinishRecordingCommand
        {
            get { return _finishRecordingCommand; }
            set { SetProperty(ref _finishRecordingCommand, value, "FinishRecordingCommand"); }
        }

        public ICommand CancelRecordingCommand
        {
            get { return _cancelRecordingCommand; }
            set { SetProperty(ref _cancelRecordingCommand, value, "CancelRecordingCommand"); }
        }

        public ICommand RestartRecordingCommand
        {
            get { return _restartRecordingCommand; }
            set { SetProperty(ref _restartRecordingCommand, value, "RestartRecordingCommand"); }
        }

        public ICommand PauseCommand
        {
            get { return _pauseCommand; }
            set { SetProperty(ref _pauseCommand, value, "PauseCommand"); }
        }

        public bool ShowWebcamToggle
        {
            get { return _showWebcamToggle; }
            set { SetProperty(ref _showWebcamToggle, value, "ShowWebcamToggle"); }
        }

        public bool EnableWebcamToggle
        {
            get { return _enableWebcamToggle; }
            set { SetProperty(ref _enableWebcamToggle, value, "EnableWebcamToggle"); }
        }

        public bool RecordWebcam
        {
            get { return _recordWebcam; }
            set { SetProperty(ref _recordWebcam, value, "RecordWebcam"); }
        }

        public ICommand ToggleWebcamCommand
        {
            get { return _toggleWebcamCommand; }
            set { SetProperty(ref _toggleWebcamCommand, value, "ToggleWebcamCommand"); }
        }

        public string MicOffToolTip
        {
            get { return _micOffToolTip; }
            set { SetProperty(ref _micOffToolTip, value, "MicOffToolTip"); }
        }

        public string MicOnToolTip
        {
            get { return _micOnToolTip; }
            set { SetProperty(ref _micOnToolTip, value, "MicOnToolTip"); }
        }

        public string WebcamOffToolTip
        {
            get { return _webcamOffToolTip; }
            set { SetProperty(ref _webcamOffToolTip, value, "WebcamOffToolTip"); }
        }

        public string WebcamOnToolTip
        {
            get { return _webcamOnToolTip; }
            set { SetProperty(ref _webcamOnToolTip, value, "WebcamOnToolTip"); }
        }

        public string SystemAudioOffToolTip
        {
            get { return _systemAudioOffToolTip; }
            set { SetProperty(ref _systemAudioOffToolTip, value, "SystemAudioOffToolTip"); }
        }

        public string SystemAudioOnToolTip
        {
            get { return _systemAudioOnToolTip; }
            set { SetProperty(ref _systemAudioOnToolTip, value, "SystemAudioOnToolTip"); }
        }

        public ICommand ToggleSystemAudioCommand
        {
            get { return _toggleSystemAudioCommand; }
            set { SetProperty(ref _toggleSystemAudioCommand, value, "ToggleSystemAudioCommand"); }
        }

        public bool MuteSystemAudio
        {
            get { return _muteSystemAudio; }
            set { SetProperty(ref _muteSystemAudio, value, "MuteSystemAudio"); }
        }

        public int VolumeLevel
        {
            get { return _volumeLevel; }
            set { SetProperty(ref _volumeLevel, value, "VolumeLevel"); }
        }
    }
}
