/*
 * Hands a library manager to the navigation panel view. The view binds to the manager's view model
 * and to two commands, one that initializes the library asynchronously and one that shuts it down.
 */
using Library.UI;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.NavigationPanel
{
    public sealed class NavigationPanelControlsVm : ViewModelBase
    {
        private readonly ILibraryManager _libraryManager;
        private RelayCommand _initializeLibraryCommand;
        private RelayCommand _shutdownLibraryCommand;

        public NavigationPanelControlsVm(ILibraryManager libraryManager)
        {
            _libraryManager = libraryManager;
        }

        public LibraryViewModel LibraryView => _libraryManager.ViewModel;

        /// <summary>
        /// Each command is built on first access and cached in its field, so every later binding
        /// gets the same instance.
        /// </summary>
        public RelayCommand InitializeLibraryCommand => _initializeLibraryCommand ?? (_initializeLibraryCommand = new RelayCommand(async () =>
        {
            await _libraryManager?.InitializeAsync();
        }));

        public RelayCommand ShutdownLibraryCommand => _shutdownLibraryCommand ?? (_shutdownLibraryCommand = new RelayCommand(() =>
        {
            _libraryManager?.Shutdown();
        }));
    }
}
