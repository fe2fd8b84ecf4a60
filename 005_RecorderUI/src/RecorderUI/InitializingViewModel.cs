/*
 * Holds the bindable state for a view: a rectangle view model, a desktop bitmap, a gray-background
 * flag and a text string. No logic runs here. Each setter passes its property name to SetProperty
 * as a string literal, so renaming a property means updating that literal too.
 */
using System.Windows.Media.Imaging;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace RecorderUI
{
    public class InitializingViewModel : ViewModelBase
    {
        private RectangleViewModel _recordingAreaPoints;

        private BitmapSource _desktopBitmapSource;
        /// <summary>
        /// Starts true, so the gray background is on until a caller sets it to false.
        /// </summary>
        private bool _showGrayBackground = true;
        private string _text;

        public RectangleViewModel RecordingAreaPoints
        {
            get { return _recordingAreaPoints; }
            set { SetProperty(ref _recordingAreaPoints, value, "RecordingAreaPoints"); }
        }

        public BitmapSource DesktopBitmapSource
        {
            get { return _desktopBitmapSource; }
            set { SetProperty(ref _desktopBitmapSource, value, "DesktopBitmapSource"); }
        }

        public bool ShowGrayBackground
        {
            get { return _showGrayBackground; }
            set { SetProperty(ref _showGrayBackground, value, "ShowGrayBackground"); }
        }

        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value, "Text"); }
        }
    }
}
