/*
 * Holds the state that the top panel's message banner binds to: whether it shows, its text and
 * colour, its buttons, and a close command. Each property raises its change notification through
 * SetProperty when it is set.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.InAppMessaging
{
    /// <summary>The in-app message banner of the top panel: its text, colour and buttons.</summary>
    public sealed class InAppMessagingBannerViewModel : ViewModelBase
    {
        private bool _isVisible;
        private string _bannerMessage;
        private Color _bannerColor;
        /// <summary>
        /// Starts as an empty collection, so bindings have a list before any buttons arrive.
        /// Replacing the collection notifies through Buttons, while adding to it notifies through
        /// the collection itself.
        /// </summary>
        private ObservableCollection<ButtonVm> _buttons = new ObservableCollection<ButtonVm>();
        private ICommand _closeMessageCommand;

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public string BannerMessage
        {
            get => _bannerMessage;
            set => SetProperty(ref _bannerMessage, value);
        }

        public Color BannerColor
        {
            get => _bannerColor;
            set => SetProperty(ref _bannerColor, value);
        }

        public ObservableCollection<ButtonVm> Buttons
        {
            get => _buttons;
            set => SetProperty(ref _buttons, value);
        }

        public ICommand CloseMessageCommand
        {
            get => _closeMessageCommand;
            set => SetProperty(ref _closeMessageCommand, value);
        }
    }
}
