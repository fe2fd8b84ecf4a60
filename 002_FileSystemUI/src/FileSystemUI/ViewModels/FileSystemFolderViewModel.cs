/*
 * Holds one node of a cloud drive's tree for binding in the file dialog. Expansion and selection
 * raise PropertyChanged so the tree view and the code stay in step. Children is observable, so
 * adding or removing nodes updates the tree.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;

namespace FileSystemUI.ViewModels
{
    /// <summary>
    /// A folder or file of a cloud drive, as shown in the file system dialog's tree
    /// </summary>
    public class FileSystemFolderViewModel : INotifyPropertyChanged
    {
        public enum FileType
        {
            Folder,
            File
        }

        /// <summary>
        /// These back fields are for the two properties that notify the view.
        /// </summary>
        private bool _isExpanded;
        private bool _isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The drive's identifier of the item (for Dropbox, its path)
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Name is also used to derive Extension.
        /// </summary>
        public string Name { get; set; }

        public FileType Type { get; set; }

        public bool IsShared { get; set; }

        /// <summary>
        /// Defaults to true; the dialog sets it false for its loading placeholder so OK stays
        /// disabled.
        /// </summary>
        public bool IsSelectable { get; set; } = true;

        public bool IsLoadingPlaceholder { get; set; }

        /// <summary>
        /// For "shot.png" this gives ".png"; for a name without a dot, or a null name, it gives "".
        /// </summary>
        public string Extension => Path.GetExtension(Name ?? string.Empty);

        public ObservableCollection<FileSystemFolderViewModel> Children { get; } = new ObservableCollection<FileSystemFolderViewModel>();

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // Notification is raised on every set, even when the value is unchanged.
                _isExpanded = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsExpanded)));
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }
    }
}
