/*
 * Shows a cloud drive's tree in a dialog and returns what the user picked. When the window loads,
 * a placeholder is shown and the import manager's full hierarchy is fetched on a worker thread. In
 * folder mode the files are then pruned and the starting item is selected. Selection changes
 * enable or disable OK, and OK gathers the picked items into SelectedItems and sets Result.
 * FileDialogMode and FileSelectionMode must be set before the window loads and before OK is
 * clicked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using FileSystemUI.Interfaces;
using FileSystemUI.ViewModels;

namespace FileSystemUI
{
    /// <summary>
    /// Browses the folder tree of a cloud drive and lets the user pick folders (or files)
    /// </summary>
    public partial class FileSystemFileDialog : Window
    {
        public enum FileSystemApi
        {
            Dropbox,
            GoogleDrive,
            OneDrive
        }

        public enum DialogMode
        {
            SelectFolders,
            SelectFiles
        }

        public enum FileDialogResult
        {
            Ok,
            Cancel
        }

        private readonly IImportManager _importManager;
        private readonly string _initialFolderId;

        public FileSystemFileDialog(IImportManager importManager, string userEmail, string initialFolderId, FileSystemApi api)
        {
            _importManager = importManager;
            _initialFolderId = initialFolderId;
            // This property is static, so the value set by the most recently constructed dialog
            // applies to every instance.
            UseGoogleDriveIcons = api == FileSystemApi.GoogleDrive;

            InitializeComponent();
            // The enum name becomes the title, for example "OneDrive".
            Title = api.ToString();
            UserEmailText.Text = userEmail;
            // Loading starts only once the window is shown, so mode properties set after
            // construction still take effect.
            Loaded += async (s, e) => await LoadFoldersAsync();
        }

        public static bool UseGoogleDriveIcons { get; set; }

        public SelectionMode FileSelectionMode { get; set; } = SelectionMode.Single;

        public DialogMode FileDialogMode { get; set; } = DialogMode.SelectFolders;

        /// <summary>
        /// This stays Cancel unless OK is clicked, so closing the window any other way reports
        /// Cancel.
        /// </summary>
        public FileDialogResult Result { get; private set; } = FileDialogResult.Cancel;

        public List<FileSystemFolderViewModel> SelectedItems { get; } = new List<FileSystemFolderViewModel>();

        private async Task LoadFoldersAsync()
        {
            // OK stays disabled while only the "..." placeholder is in the tree, which is marked
            // unselectable.
            OkButton.IsEnabled = false;
            FolderTree.ItemsSource = new[] { new FileSystemFolderViewModel { Name = "...", IsLoadingPlaceholder = true, IsSelectable = false } };

            // The hierarchy call runs on the thread pool to keep the dialog responsive; the code
            // after the await resumes on the UI thread.
            var folders = await Task.Run(() => _importManager.GetFullDriveHierarchy());
            if (FileDialogMode == DialogMode.SelectFolders)
                RemoveFiles(folders);

            FolderTree.ItemsSource = folders;
            // The Id comparison is exact and case-sensitive. With no match, or with a null Id, the
            // first root is selected.
            var initial = Flatten(folders).FirstOrDefault(f => f.Id == _initialFolderId) ?? folders.FirstOrDefault();
            if (initial != null)
                initial.IsSelected = true;
        }

        private static void RemoveFiles(IList<FileSystemFolderViewModel> items)
        {
            // The list is copied first because removing from the collection while enumerating it
            // would throw.
            foreach (var file in items.Where(i => i.Type != FileSystemFolderViewModel.FileType.Folder).ToList())
                items.Remove(file);
            foreach (var folder in items)
                RemoveFiles(folder.Children);
        }

        /// <summary>
        /// Yields each item before its descendants (depth-first), across all levels.
        /// </summary>
        private static IEnumerable<FileSystemFolderViewModel> Flatten(IEnumerable<FileSystemFolderViewModel> items) =>
            items.SelectMany(i => new[] { i }.Concat(Flatten(i.Children)));

        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var item = e.NewValue as FileSystemFolderViewModel;
            OkButton.IsEnabled = item != null && item.IsSelectable && !item.IsLoadingPlaceholder;
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            SelectedItems.Clear();
            // In single mode only the tree's selected item counts. Otherwise every item in the
            // tree whose IsSelected flag is set counts.
            var selected = FileSelectionMode == SelectionMode.Single
                ? new[] { FolderTree.SelectedItem as FileSystemFolderViewModel }
                : Flatten((IEnumerable<FileSystemFolderViewModel>)FolderTree.ItemsSource).Where(i => i.IsSelected);
            SelectedItems.AddRange(selected.Where(i => i != null && i.IsSelectable));

            Result = FileDialogResult.Ok;
            DialogResult = true;
        }
    }
}
