/*
 * Bundles the recording-area rectangle, a dialog view model and a shadows flag. RecordingControls
 * casts its DataContext to this type and reads RecordingAreaPoints.Rect when it first places its
 * popup, so that property must be set before the popup opens.
 */
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace RecorderUI
{
    public class RecordingViewModel : ViewModelBase
    {
        private RectangleViewModel _recordingAreaPoints;
        private RecordingDialogViewModel _dialog;
        /// <summary>
        /// Starts true, so shadows are on until a caller turns them off.
        /// </summary>
        private bool _enableShadows = true;

        public RectangleViewModel RecordingAreaPoints
        {
            get { return _recordingAreaPoints; }
            set { SetProperty(ref _recordingAreaPoints, value, "RecordingAreaPoints"); }
        }

        public RecordingDialogViewModel Dialog
        {
            get { return _dialog; }
            set { SetProperty(ref _dialog, value, "Dialog"); }
        }

        public bool EnableShadows
        {
            get { return _enableShadows; }
            set { SetProperty(ref _enableShadows, value, "EnableShadows"); }
        }
    }
}
