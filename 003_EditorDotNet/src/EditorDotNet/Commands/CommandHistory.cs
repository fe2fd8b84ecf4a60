/*
 * Exposes two "has run" flags as properties that views can bind to. They are read and written
 * through the injected ICommandStore.
 */
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.Commands
{
    public class CommandHistory : ViewModelBase, ICommandHistory
    {
        private readonly ICommandStore _commandStore;

        public CommandHistory(ICommandStore commandStore)
        {
            _commandStore = commandStore;
        }

        public bool HaveRunFileImportToLibrary
        {
            get => _commandStore.GetValue(CommandItem.FileImportToLibraryCommand);
            // Writes to the store and then raises change notification, even when the value is the
            // same as before.
            set
            {
                _commandStore.SetValue(CommandItem.FileImportToLibraryCommand, value);
                OnPropertyChanged(nameof(HaveRunFileImportToLibrary));
            }
        }

        public bool HaveRunCombineVideos
        {
            get => _commandStore.GetValue(CommandItem.CombineVideosCommand);
            set
            {
                _commandStore.SetValue(CommandItem.CombineVideosCommand, value);
                OnPropertyChanged(nameof(HaveRunCombineVideos));
            }
        }
    }
}
