// Stand-in for the maker's TechSmith.WPF library (not available): the view model of an output's upload settings
// dialog (file name, folder, "ask every time"); each output supplies the commands.
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace TechSmith.WPF
{
    public abstract class UploadSettingsVm : INotifyPropertyChanged
    {
        private char[] _invalidCharacters = new char[0];
        private string _fileName = "";
        private string _folderName = "";
        private string _windowTitle = "";
        private bool _showFileNamePrompt;
        private bool _doneLoadingFolders;
        private bool _promptForSettings;
        private string _okButtonText = "";

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Characters a file name may not hold; FileName drops them.</summary>
        public char[] InvalidCharacters
        {
            get => _invalidCharacters;
            set
            {
                Set(ref _invalidCharacters, value ?? new char[0]);
                FileName = _fileName;
            }
        }

        public string FileName
        {
            get => _fileName;
            set => Set(ref _fileName, new string((value ?? "").Where(c => !_invalidCharacters.Contains(c)).ToArray()));
        }

        public string FolderName { get => _folderName; set => Set(ref _folderName, value); }
        public string WindowTitle { get => _windowTitle; set => Set(ref _windowTitle, value); }
        public bool ShowFileNamePrompt { get => _showFileNamePrompt; set => Set(ref _showFileNamePrompt, value); }
        public bool DoneLoadingFolders { get => _doneLoadingFolders; set => Set(ref _doneLoadingFolders, value); }
        public bool PromptForSettings { get => _promptForSettings; set => Set(ref _promptForSettings, value); }
        public string OkButtonText { get => _okButtonText; set => Set(ref _okButtonText, value); }

        public abstract RelayCommand OkCommand { get; }
        public abstract RelayCommand CancelCommand { get; }
        public abstract RelayCommand SelectFolderCommand { get; }

        protected void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
