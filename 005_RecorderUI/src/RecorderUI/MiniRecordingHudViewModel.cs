/*
 * Carries four commands, a camera tooltip and a webcam flag for a compact recording HUD to bind
 * to, and runs no logic of its own. Whoever builds this view model supplies every command. Until a
 * setter is called, each command is null and a button bound to it has nothing to invoke.
 */
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace RecorderUI
{
    public class MiniRecordingHudViewModel : ViewModelBase
    {
        private ICommand _finishRecordingCommand;
        private ICommand _pauseRecordingCommand;
        private ICommand _restartRecordingCommand;
        private ICommand _toggleCameraCommand;
        /// <summary>
        /// Set apart from RecordWebcam. Nothing here updates the tooltip when the flag changes, so
        /// the caller must keep the two in step.
        /// </summary>
        private string _toggleCameraTooltip;
        /// <summary>
        /// Defaults to false until a caller assigns it.
        /// </summary>
        private bool _recordWebcam;

        public ICommand FinishRecordingCommand
        {
            get { return _finishRecordingCommand; }
            set { SetProperty(ref _finishRecordingCommand, value, "FinishRecordingCommand"); }
        }

        public ICommand PauseRecordingCommand
        {
            get { return _pauseRecordingCommand; }
            set { SetProperty(ref _pauseRecordingCommand, value, "PauseRecordingCommand"); }
        }

        public ICommand RestartRecordingCommand
        {
            get { return _restartRecordingCommand; }
            set { SetProperty(ref _restartRecordingCommand, value, "RestartRecordingCommand"); }
        }

        public ICommand ToggleCameraCommand
        {
            get { return _toggleCameraCommand; }
            set { SetProperty(ref _toggleCameraCommand, value, "ToggleCameraCommand"); }
        }

        public string ToggleCameraTooltip
        {
            get { return _toggleCameraTooltip; }
            set { SetProperty(ref _toggleCameraTooltip, value, "ToggleCameraTooltip"); }
        }

        public bool RecordWebcam
        {
            get { return _recordWebcam; }
            set { SetProperty(ref _recordWebcam, value, "RecordWebcam"); }
        }
    }
}
