/*
 * Bindable description of one message button: every setter goes through SetProperty, so a bound
 * view follows changes to the text, the default flag, the command and its parameter.
 */
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>A button of a message (in-app banner, custom message box): its text and what clicking it runs.</summary>
    public class ButtonVm : ViewModelBase
    {
        private string _text;
        private bool _isDefault;
        private ICommand _clickedCommand;
        private object _clickedCommandParam;

        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }

        public bool IsDefault
        {
            get => _isDefault;
            set => SetProperty(ref _isDefault, value);
        }

        /// <summary>
        /// Command and parameter are only stored here; nothing in this class runs the command,
        /// which is left to the bound view.
        /// </summary>
        public ICommand ClickedCommand
        {
            get => _clickedCommand;
            set => SetProperty(ref _clickedCommand, value);
        }

        public object ClickedCommandParam
        {
            get => _clickedCommandParam;
            set => SetProperty(ref _clickedCommandParam, value);
        }
    }
}
