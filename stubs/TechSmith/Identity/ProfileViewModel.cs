// Stand-in for the maker's Identity.Product.UI library (not available): the account profile shown in the editor's
// title bar, and the action a profile button runs.
using System.ComponentModel;

namespace Identity.Product.UI.Interfaces
{
    public interface IUserAction
    {
        void SignIn();

        void SignOut();

        void CheckForUpdates();
    }
}

namespace Identity.Product.UI.ViewModel
{
    using Identity.Product.UI.Interfaces;

    public class ProfileViewModel : INotifyPropertyChanged
    {
        private bool _canCheckForUpdates;

        public ProfileViewModel(object profile, IUserAction userAction)
        {
            Profile = profile;
            UserAction = userAction;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public object Profile { get; }

        public IUserAction UserAction { get; }

        public bool CanCheckForUpdates
        {
            get => _canCheckForUpdates;
            set
            {
                _canCheckForUpdates = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanCheckForUpdates)));
            }
        }
    }
}
