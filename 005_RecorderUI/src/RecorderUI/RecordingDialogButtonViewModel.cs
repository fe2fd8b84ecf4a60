/*
 * Describes one button of a recording dialog: its label, the command and parameter it invokes, and
 * whether it acts as the default or cancel button. It holds state only, and each setter forwards
 * to SetProperty with the property name as a literal.
 */
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace RecorderUI
{
    public class RecordingDialogButtonViewModel : ViewModelBase
    {
        private string _content;
        private ICommand _command;
        private object _commandParameter;
        /// <summary>
        /// IsDefault and IsCancel are independent flags. Nothing here stops one button, or several
        /// buttons in the same list, from setting both.
        /// </summary>
        private bool _isDefault;
        private bool _isCancel;

        public string Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value, "Content"); }
        }

        public ICommand Command
        {
            get { return _command; }
            set { SetProperty(ref _command, value, "Command"); }
        }

        public object CommandParameter
        {
            get { return _commandParameter; }
            set { SetProperty(ref _commandParameter, value, "CommandParameter"); }
        }

        public bool IsDefault
        {
            get { return _isDefault; }
            set { SetProperty(ref _isDefault, value, "IsDefault"); }
        }

        public bool IsCancel
        {
            get { return _isCancel; }
            set { SetProperty(ref _isCancel, value, "IsCancel"); }
        }
    }
}
