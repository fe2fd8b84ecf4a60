/*
 * Holds a dialog's title, body text and list of button view models, which a view binds to
 * directly.
 */
using System.Collections.ObjectModel;
using WPFCommonViewModel.ViewModel;

namespace RecorderUI
{
    public class RecordingDialogViewModel : ViewModelBase
    {
        private string _dialogTitle;
        private string _dialogText;
        /// <summary>
        /// Created eagerly, so Buttons is not null unless a caller assigns null. Adding or removing
        /// buttons changes this collection in place, while replacing the whole collection goes
        /// through SetProperty.
        /// </summary>
        private ObservableCollection<RecordingDialogButtonViewModel> _buttons = new ObservableCollection<RecordingDialogButtonViewModel>();

        public string DialogTitle
        {
            get { return _dialogTitle; }
            set { SetProperty(ref _dialogTitle, value, "DialogTitle"); }
        }

        public string DialogText
        {
            get { return _dialogText; }
            set { SetProperty(ref _dialogText, value, "DialogText"); }
        }

        public ObservableCollection<RecordingDialogButtonViewModel> Buttons
        {
            get { return _buttons; }
            set { SetProperty(ref _buttons, value, "Buttons"); }
        }
    }
}
