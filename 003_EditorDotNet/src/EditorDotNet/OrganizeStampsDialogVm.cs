/*
 * Backs the organize-stamps window, where stamp categories are folders on disk shown as a tree
 * whose root is the gallery manager's custom stamp list. Show opens a single window instance and
 * keeps it in a field until its Closed event, so repeated calls reactivate it. Selecting a
 * category loads its gallery the first time. Commands create, rename and delete category folders,
 * add, delete and drag stamps, and change the root folder; each command is built on first access
 * and cached in a field. Disk changes go through the injected directory and file wrappers, and the
 * in-memory tree is updated by hand after a rename or a drop.
 */
extern alias EditorDotNetSnagitCommonDotNetRes;
using EditorDotNetSnagitCommonDotNetRes::SnagitCommonDotNetRes;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using TechSmith.DependencyInjection;
using ToolsManager;
using EditorDotNet.ToolsManager;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace EditorDotNet
{
    [CodeGeneration.Classification.DependencyResolution(typeof(IOrganizeStamps))]
    internal sealed class OrganizeStampsDialogVm : ViewModelBase, IOrganizeStamps
    {
        #region Constructors

        public OrganizeStampsDialogVm(IToolGalleryController galleryController,
                                      IStampGallery stampGalleryManager,
                                      ToolControlsVm toolsVm,
                                      IMessageBoxFactory messageBoxFactory,
                                      IDirectory directory,
                                      IFileAccessor fileAccessor,
                                      IRegistryConfig registryConfig)
        {
            // Dependencies are only stored here; nothing is loaded until Show or a command runs.
            _galleryController = galleryController;
            _stampGalleryManager = stampGalleryManager;
            _toolsVm = toolsVm;
            _messageBoxFactory = messageBoxFactory;
            _directory = directory;
            _file = fileAccessor;

            // The registry value is read once, so a later registry change does not affect an
            // existing instance.
            IsAssetStoreIntegrationEnabled = registryConfig.GetValue(BoolItem.AssetStoreIntegration);

            Categories = new ObservableCollection<StampListVm>();
            // SelectedStamps starts as an empty collection rather than null because the
            // delete-stamps can-execute check reads Count without a null test.
            SelectedStamps = new ObservableCollection<PaintPropertiesVm>();
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// If the window is already open, Show only brings it forward and focuses the category
        /// tree, keeping the current tree and selection. Otherwise it builds a new window, resets
        /// Categories to just the custom stamp root, and selects that root.
        /// </summary>
        public void Show()
        {
            // Ensure Organize Stamps Dialog is open and active.
            if (_organizeStampsDialog != null)
            {
                _organizeStampsDialog.Activate();
                _organizeStampsDialog.CategoryTreeView.Focus();
                return;
            }

            _organizeStampsDialog = new OrganizeStampsDialog();

            // The tree is rebuilt on every fresh open, so any in-memory category state from a
            // previous window is dropped. With no custom stamp list, Categories stays empty and
            // the selection becomes null.
            Categories.Clear();
            if (_stampGalleryManager.CustomStampList != null)
            {
                Categories.Add(_stampGalleryManager.CustomStampList);
            }

            // Assigning the selection goes through the setter, which loads the root gallery if it
            // has not been loaded yet.
            SelectedCategory = Categories.FirstOrDefault();

            _organizeStampsDialog.DataContext = this;
            // The window is shown owned by the parent window handle resolved from the dependency
            // container.
            _organizeStampsDialog.Show(Dependency.DependencyContainer.Resolve<IParentWindowWrapper>().Handle);
            _organizeStampsDialog.Closed += OrganizeStampsDialogClosed;
        }

        /// <summary>
        /// Unhooks the handler and clears the field so the next Show call creates a new window
        /// instead of activating a closed one.
        /// </summary>
        private void OrganizeStampsDialogClosed(object sender, EventArgs e)
        {
            _organizeStampsDialog.Closed -= OrganizeStampsDialogClosed;
            _organizeStampsDialog = null;
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Setting a category that has not been loaded makes the gallery manager load its stamp
        /// directory. The load check runs after SetProperty even when the same value is assigned
        /// again, so reassigning an unloaded category retries the load.
        /// </summary>
        public StampListVm SelectedCategory
        {
            get { return _selectedCategory; }
            set
            {
                SetProperty(ref _selectedCategory, value);

                if (_selectedCategory != null && !_selectedCategory.Loaded)
                {
                    _stampGalleryManager.LoadStampGallery(_selectedCategory.StampDirectory);
                }
            }
        }

        public ObservableCollection<PaintPropertiesVm> SelectedStamps
        {
            get { return _selectedStamps; }
            set { SetProperty(ref _selectedStamps, value); }
        }

        public ObservableCollection<StampListVm> Categories { get; }

        public bool RenamePopupOpen
        {
            get { return _renamePopupOpen; }
            set { SetProperty(ref _renamePopupOpen, value); }
        }

        public bool AddCategoryPopupOpen
        {
            get { return _addCategoryPopupOpen; }
            set { SetProperty(ref _addCategoryPopupOpen, value); }
        }

        public ICommand CreateCategoryCommand
        {
            get
            {
                // The reentrancy flag drops a second invocation while one is running, such as
                // Enter and a button firing together. The name is trimmed first, so "  Arrows "
                // becomes "Arrows" and the folder becomes SelectedCategory.StampDirectory combined
                // with "Arrows".
                return _createCategoryCommand =
                           _createCategoryCommand ?? new RelayCommand<string>(name =>
                           {
                               if (_creatingInProgress)
                               {
                                   return;
                               }

                               try
                               {
                                   _creatingInProgress = true;
                                   name = name?.Trim();
                                   // Confirm valid directory name and valid, unique category name.
                                   if (!string.IsNullOrWhiteSpace(name) &&
                                       SelectedCategory != null &&
                                       SelectedCategory.Children.All(item => item.Name != name))
                                   {
                                       var newCategory = new StampListVm(SelectedCategory, Path.Combine(SelectedCategory.StampDirectory, name));

                                       // Confirm we could create the corresponding directory.
                                       if (!_directory.CreateDirectoryIfItDoesntExist(newCategory.StampDirectory))
                                       {
                                           return;
                                       }

                                       // After the child is added, the siblings are re-sorted by
                                       // name, the gallery list is rebuilt, and the new category
                                       // becomes the tools panel's current stamp gallery.
                                       SelectedCategory.Children.Add(newCategory);
                                       SelectedCategory.Children.Sort(c => c.Name);
                                       _stampGalleryManager.RebuildGalleryList();
                                       _toolsVm.ToolsPanelProperties.UnfilteredCurrentStampGallery = newCategory;
                                   }
                               }
                               catch (Exception)
                               {
                                   MessageBox.Show(string.Format(Resources.StampFolderCreateFailure));
                               }
                               finally
                               {
                                   // The popup is closed whether the category was created,
                                   // rejected as invalid or a duplicate, or failed with an
                                   // exception.
                                   AddCategoryPopupOpen = false;
                                   _creatingInProgress = false;
                               }

                           }, unused => SelectedCategory != null);
            }
        }

        /// <summary>
        /// The rename popup can only open for a selected category that is not the custom stamp
        /// root, matching the rename command's own rule.
        /// </summary>
        public ICommand OpenRenamePopup =>
            _openRenamePopup =
                _openRenamePopup ?? new RelayCommand(() =>
                {
                    RenamePopupOpen = true;
                }, () => SelectedCategory != null && SelectedCategory != _stampGalleryManager.CustomStampList);

        public ICommand DeleteCategoryCommand
        {
            get
            {
                return _deleteCategoryCommand =
                           _deleteCategoryCommand ?? new RelayCommand(() =>
                           {
                               // Execute repeats the root and null checks because it can be
                               // invoked without the can-execute predicate being consulted. The
                               // predicate itself relies on the category's IsRenamable flag.
                               if (SelectedCategory == null || SelectedCategory == _stampGalleryManager.CustomStampList)
                               {
                                   return;
                               }

                               // Confirm category deletion (deletion of selected category and its subfolders).
                               MessageBoxResult result = MessageBox.Show(string.Format(Resources.StampDeleteCategoryBodyText, SelectedCategory.Name), Resources.StampDeleteCategoryTitleText, MessageBoxButton.OKCancel);
                               if (result != MessageBoxResult.OK)
                               {
                                   return;
                               }

                               // Nothing is deleted unless the user picks OK in the confirmation
                               // box, which names the category being removed along with its
                               // subfolders.
                               _stampGalleryManager.DeleteStampCategory(SelectedCategory);

                           }, () => SelectedCategory?.IsRenamable ?? false);
            }
        }

        public ICommand RenameCategoryCommand =>
            _renameCategoryCommand =
                _renameCategoryCommand ?? new RelayCommand<string>(name =>
                {
                    // Renaming uses the same reentrancy flag pattern as category creation. An
                    // empty name, the root category, or a name identical to the current one
                    // (case-sensitive) leaves everything unchanged.
                    if (_renamingInProgress)
                    {
                        return;
                    }

                    try
                    {
                        _renamingInProgress = true;
                        name = name?.Trim();
                        if (!string.IsNullOrEmpty(name) && SelectedCategory != null)
                        {
                            if (SelectedCategory != _stampGalleryManager?.CustomStampList && name != SelectedCategory.Name)
                            {
                                var oldStampDirectory = SelectedCategory.StampDirectory;
                                // Only the last path segment is replaced, so the renamed folder
                                // stays under the same parent.
                                var newPath = SelectedCategory.StampDirectory.ReplaceLeaf(name);

                                // Confirm new category name does not duplicate an existing category at the same tree level.
                                if (!string.IsNullOrEmpty(name) &&
                                    SelectedCategory.Parent.Children.Any(c => c != SelectedCategory && string.Compare(newPath, c.StampDirectory, true, CultureInfo.InvariantCulture) == 0))
                                {
                                    MessageBox.Show(string.Format(Resources.StampDuplicateCategoryText, name));
                                    return;
                                }

                                bool renamed;
                                if (string.IsNullOrEmpty(name) || _directory == null || string.IsNullOrEmpty(newPath))
                                {
                                    renamed = false;
                                }
                                // Case where the name changes beyond capitalization.
                                else if (!string.Equals(name, SelectedCategory.Name, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    renamed = _directory.Move(SelectedCategory.StampDirectory, newPath);
                                }
                                // Case where user is just changing capitalization.
                                else
                                {
                                    // When only letter case changes, for example "arrows" to
                                    // "Arrows", the folder is first moved to a GUID-named sibling
                                    // and then to the new name. On a case-insensitive file system
                                    // both names refer to the same folder, so one direct move
                                    // would not apply the new casing.
                                    var interimPath = SelectedCategory.StampDirectory.ReplaceLeaf(Guid.NewGuid().ToString());
                                    renamed = _directory.Move(SelectedCategory.StampDirectory, interimPath);
                                    // The second move runs only if the first succeeded, so a
                                    // failed first step leaves the folder at its original path.
                                    renamed = renamed && _directory.Move(interimPath, newPath);
                                }

                                if (!renamed)
                                {
                                    MessageBox.Show(string.Format(Resources.StampFolderRenameFailure));
                                    return;
                                }

                                // The new name is set before the parent's children are sorted so
                                // the category takes its new position in the tree. The reference
                                // is saved before the sort and assigned back afterwards.
                                SelectedCategory.Name = name;
                                StampListVm categoryToSelect = SelectedCategory;
                                SelectedCategory.Parent?.Children.Sort(item => item.Name);

                                SelectedCategory = categoryToSelect;
                                // Paths are rewritten in memory after the selection is restored,
                                // so the category and its descendants point at the moved folder
                                // without reloading from disk.
                                ChangePath(SelectedCategory, oldStampDirectory, newPath);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(string.Format(Resources.StampFolderRenameFailure));
                    }
                    finally
                    {
                        // The popup closes and the flag clears on every path, including
                        // duplicate-name and failed-move returns.
                        RenamePopupOpen = false;
                        _renamingInProgress = false;
                    }
                }, unused => SelectedCategory != null && SelectedCategory != _stampGalleryManager.CustomStampList);

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Walks the category and every descendant, replacing the old folder path with the new one
        /// in each directory, stamp file and stamp folder. For example, with the old path ending in
        /// "Stamps\Old" and the new one in "Stamps\New", a child directory "Stamps\Old\Sub" becomes
        /// "Stamps\New\Sub".
        /// </summary>
        private void ChangePath(StampListVm stampList, string oldPath, string newPath)
        {
            stampList.StampDirectory = stampList.StampDirectory.Replace(oldPath, newPath);
            foreach (PaintPropertiesVm quickstyle in stampList.Quickstyles)
            {
                quickstyle.StampFile = quickstyle.StampFile.Replace(oldPath, newPath);
                quickstyle.StampFolder = quickstyle.StampFolder.Replace(oldPath, newPath);
            }

            foreach (StampListVm item in stampList.Children)
            {
                ChangePath(item, oldPath, newPath);
            }
        }

        /// <summary>
        /// Copies each chosen file into the selected category, or installs it through the gallery
        /// controller when it is a .snagitstamps archive. errorMsgFormat is formatted with the
        /// source path as {0} and the destination path as {1}.
        /// </summary>
        public void AddStampsToCategory(string[] stampFilenames, string errorMsgFormat)
        {
            // Holds the last folder that changed. A later file overwrites an earlier value, so
            // only the most recently affected folder is refreshed at the end.
            string refreshStampDir = null;
            foreach (var sourcePath in stampFilenames)
            {
                // The extension test is an exact, case-sensitive match with ".snagitstamps".
                if (Path.GetExtension(sourcePath) == ".snagitstamps")
                {
                    refreshStampDir = _galleryController.InstallZippedStamps(sourcePath);
                }
                else
                {
                    var filename = Path.GetFileName(sourcePath);

                    // Paths that have no file-name part are skipped.
                    if (string.IsNullOrWhiteSpace(filename))
                    {
                        continue;
                    }

                    // If no category was selected, add the stamps to the custom category.
                    if (SelectedCategory == null)
                    {
                        // With no selection, the custom root is added to Categories and selected
                        // before copying. If there is no custom root, the method stops, and
                        // folders changed by earlier files in the loop are not refreshed.
                        if (_stampGalleryManager.CustomStampList != null)
                        {
                            Categories.Add(_stampGalleryManager.CustomStampList);
                            SelectedCategory = Categories.FirstOrDefault();
                        }
                        else
                        {
                            return;
                        }
                    }

                    var destPath = Path.Combine(SelectedCategory.StampDirectory, filename);
                    // A file whose name already exists in the category is skipped silently and
                    // never overwritten.
                    if (_file.Exists(destPath))
                    {
                        continue;
                    }

                    try
                    {
                        if (!_directory.Exists(SelectedCategory.StampDirectory))
                        {
                            _directory.CreateDirectoryIfItDoesntExist(SelectedCategory.StampDirectory);
                        }
                        _file.Copy(sourcePath, destPath);
                        refreshStampDir = SelectedCategory.StampDirectory;
                    }
                    catch (Exception)
                    {
                        // A failed copy reports that file and continues with the rest, so one bad
                        // file does not stop the batch.
                        MessageBox.Show(string.Format(errorMsgFormat, sourcePath, destPath));
                    }
                }
            }

            // Refresh the category that has changed.
            if (!string.IsNullOrWhiteSpace(refreshStampDir))
            {
                // Clearing both loaded flags makes the following load rebuild the gallery's quick
                // styles and thumbnails from disk instead of returning cached state. The reloaded
                // gallery then becomes the selected category.
                var stampGalleryToSave = _stampGalleryManager.GetStampGallery(refreshStampDir, false);
                if (stampGalleryToSave != null)
                {
                    stampGalleryToSave.Loaded = false;
                    // Force rebuild of quick styles, sort, and filter
                    stampGalleryToSave.LoadedThumbnails = false;
                }
                SelectedCategory = _stampGalleryManager.LoadStampGallery(refreshStampDir);
            }
        }

        /// <summary>
        /// The tool is switched to Stamp before the picker opens. Only an explicit OK (true) from
        /// the picker leads to any files being added.
        /// </summary>
        public void AddStamp()
        {
            // Switch tools to stamp.
            _toolsVm.SwitchToToolMode(ToolMode.Stamp, true, true);

            // Show file open dialog filtering to compatible stamp files.
            var openStampDialog = new OpenFileDialog
            {
                Title = Resources.AddStampsDialogTitle,
                Multiselect = true,
                Filter = _stampGalleryManager.GetStampFileTypeFilter()
            };

            var result = openStampDialog.ShowDialog();
            if (result.HasValue && result.Value)
            {
                AddStampsToCategory(openStampDialog.FileNames, Resources.ErrorInstallingSnagitStamps);
            }
        }

        /// <summary>
        /// Adding stamps requires a selected category even though AddStampsToCategory can fall back
        /// to the custom root.
        /// </summary>
        public ICommand AddStampCommand => _addStampCommand =
                _addStampCommand ?? new RelayCommand(AddStamp, () => SelectedCategory != null);

        public ICommand DeleteStampCommand =>
            _deleteStampCommand =
                _deleteStampCommand ?? new RelayCommand(() =>
                {
                    // Deletion is confirmed once for the whole selection. The selection is passed
                    // as a copy made with ToList, so the manager can change SelectedStamps while
                    // it removes items.
                    var result = MessageBox.Show(Resources.StampsDeleteStampsBodyText, Resources.StampsDeleteStampsTitleText,
                                                 MessageBoxButton.OKCancel);
                    if (result != MessageBoxResult.OK)
                    {
                        return;
                    }

                    try
                    {
                        _stampGalleryManager.DeleteStamps(SelectedStamps?.ToList(), SelectedCategory);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // Only access-denied failures are caught and reported through the message
                        // box factory; other exceptions propagate from the command.
                        _messageBoxFactory.ShowMessageBox(MessageBoxType.NoPermissionsToDeleteStamp, false);
                    }
                }, () => SelectedStamps.Count > 0);

        public ICommand ChangeStampCategoryCommand =>
            _changeStampCategoryCommand =
                _changeStampCategoryCommand ?? new RelayCommand(() =>
                {
                    // The folder picker starts at the current custom root when there is one. If
                    // the chosen folder cannot be set as the custom stamp directory, a message
                    // naming that folder is shown.
                    using (var dialog = new CommonOpenFileDialog())
                    {
                        dialog.IsFolderPicker = true;
                        dialog.Multiselect = false;
                        if (_stampGalleryManager.CustomStampList != null)
                        {
                            dialog.InitialDirectory = _stampGalleryManager.CustomStampList.StampDirectory;
                        }
                        var result = dialog.ShowDialog();
                        if (result == CommonFileDialogResult.Ok &&
                            !_stampGalleryManager.SetCustomStampDirectory(dialog.FileName))
                        {
                            var errorMsg = ContextualMessageBoxType.CannotReadCustomStampDirectory;
                            _messageBoxFactory.ShowContextualMessageBox(errorMsg, dialog.FileName);
                        }
                    }

                    // The tree is rebuilt and reselected after the dialog whether the user
                    // confirmed, cancelled, or the new folder was rejected. The tools panel's
                    // current gallery follows the new selection, which may be null.
                    Categories.Clear();
                    if (_stampGalleryManager.CustomStampList != null)
                    {
                        Categories.Add(_stampGalleryManager.CustomStampList);
                    }

                    SelectedCategory = Categories.FirstOrDefault();
                    _toolsVm.ToolsPanelProperties.UnfilteredCurrentStampGallery = SelectedCategory;
                });

        public ICommand DownloadStampsCommand =>
            _downloadStampsCommand =
                _downloadStampsCommand ?? new RelayCommand(() =>
                {
                    // The gallery manager is called with both arguments null.
                    _stampGalleryManager.DownloadMoreStamps(null, null);
                });

        public RelayCommand<FrameworkElement> StartDragCommand =>
            _startDragCommand =
                _startDragCommand ?? new RelayCommand<FrameworkElement>(dragObject =>
                {
                    // A drag starts only while the left button is held, so the command can be
                    // bound to mouse movement without starting a drag on a plain hover. The
                    // dragged payload is the element's DataContext.
                    if (Mouse.LeftButton != MouseButtonState.Pressed)
                    {
                        return;
                    }

                    DragDrop.DoDragDrop(dragObject, dragObject.DataContext, DragDropEffects.All);
                });
        public RelayCommand<DragEventArgs> DragCompletedCommand =>
            _dragCompletedCommand =
                _dragCompletedCommand ?? new RelayCommand<DragEventArgs>(e =>
                {
                    // The drop target is the category bound to the element that raised the event;
                    // drops on anything else are ignored.
                    StampListVm dragTargetCategory = (e.Source as FrameworkElement)?.DataContext as StampListVm;
                    if (dragTargetCategory == null)
                    {
                        return;
                    }

                    // The QuickstylePropertiesVm format is tried first, then PaintPropertiesVm, so
                    // either kind of dragged item is accepted as a PaintPropertiesVm.
                    PaintPropertiesVm element =
                        e.Data.GetData(typeof(QuickstylePropertiesVm)) as PaintPropertiesVm ??
                        e.Data.GetData(typeof(PaintPropertiesVm)) as PaintPropertiesVm;
                    string filename = Path.GetFileName(element?.StampFile);
                    if (element == null || string.IsNullOrWhiteSpace(filename))
                    {
                        return;
                    }

                    string destFile = Path.Combine(dragTargetCategory.StampDirectory, filename);
                    // As when adding files, a stamp whose file name already exists in the target
                    // folder is not copied again.
                    if (_file.Exists(destFile))
                    {
                        return;
                    }
                    try
                    {
                        // The stamp is copied, not moved, so it stays in its source category as
                        // well.
                        _file.Copy(element.StampFile, destFile);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(string.Format(Resources.ErrorInstallingSnagitStamps, element.StampFile, destFile));
                        return;
                    }
                    // The new entry is added directly to the target's quick styles, reusing the
                    // dragged thumbnail, rather than reloading the target gallery from disk.
                    dragTargetCategory.Quickstyles.Add(new PaintPropertiesVm
                    {
                        ToolMode = ToolMode.Stamp,
                        Thumbnail = element.Thumbnail,
                        StampFile = destFile,
                        StampFolder = dragTargetCategory.StampDirectory,
                    });
                });

        public RelayCommand ShowOrganizeStampsHelpCommand =>
            _showOrganizeStampsHelpCommand =
                _showOrganizeStampsHelpCommand ?? new RelayCommand(() =>
                {
                    // Help display is delegated to the gallery manager.
                    _stampGalleryManager.ShowHelp();
                });

        #endregion Private Methods

        #region Fields

        // Flags for tracking category renaming and creation
        private bool _renamingInProgress;
        /// <summary>
        /// Set for the duration of the create and rename commands so that a second invocation while
        /// one is running returns at once.
        /// </summary>
        private bool _creatingInProgress;

        // Deletion flow and drop commands
        private ICommand _deleteCategoryCommand;
        private ICommand _deleteStampCommand;
        private RelayCommand<DragEventArgs> _dragCompletedCommand;

        // Dependencies
        private readonly ToolControlsVm _toolsVm;
        private readonly IStampGallery _stampGalleryManager;
        private readonly IToolGalleryController _galleryController;
        private readonly IMessageBoxFactory _messageBoxFactory;
        private readonly IDirectory _directory;
        private readonly IFileAccessor _file;

        // All dialog button bindings
        private ICommand _addStampCommand;
        private RelayCommand<string> _createCategoryCommand;
        private RelayCommand _showOrganizeStampsHelpCommand;
        private RelayCommand _openRenamePopup;
        private RelayCommand<string> _renameCategoryCommand;
        private ICommand _changeStampCategoryCommand;
        private ICommand _downloadStampsCommand;

        // Drag/drop support commands
        private RelayCommand<FrameworkElement> _startDragCommand;

        // State
        private ObservableCollection<PaintPropertiesVm> _selectedStamps;
        /// <summary>
        /// Its setter triggers lazy loading of the category's gallery and is assigned by Show, the
        /// rename, change-folder and add-stamps paths.
        /// </summary>
        private StampListVm _selectedCategory;
        private bool _renamePopupOpen;
        private bool _addCategoryPopupOpen;

        // The dialog instance being shown.
        private OrganizeStampsDialog _organizeStampsDialog;

        #endregion Fields

        #region Unconverted

        /// <summary>
        /// Captured from the registry in the constructor and never updated afterwards.
        /// </summary>
        public bool IsAssetStoreIntegrationEnabled { get; }
        public int MaxPath => 100;

        #endregion Unconverted
    }
}
