using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using EditorDotNet.ToolProperties;
using EditorDotNet.ToolThemes;
using EditorDotNet.Utils;
using static TechSmith.DependencyInjection.Dependency;
using ToolsManager;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet
{
    /// <summary>
    /// Event args for when all of the properties have been updated.
    /// </summary>
    public class AllPropertiesUpdatedEventArgs : EventArgs
    {
        public AllPropertiesUpdatedEventArgs(bool updateToolMode)
        {
            UpdateToolMode = updateToolMode;
        }

        public bool UpdateToolMode { get; }
    }

    /* UI Model for Draw Gallery. Fully responsible for the data flowing into draw gallery, and associated commands.
     */

    public class DrawGalleryVm : ViewModelBase, IItemsControlItemSwapperHost
    {
        //this will be fired when the gallery item selected changes
        public event EventHandler<GalleryEventArgs> GalleryItemSelected;

        private readonly IStampGallery _stampGallery;
        private readonly ToolsGalleryManager _galleryManager;

        public EditorStateManager EditorState { get; }

        //the manager for setting/getting info about themes
        public ToolThemeManager ThemeManager { get; }

        public ObservableCollection<PaintPropertiesVm> NewQuickStyleCollection { get; } = new ObservableCollection<PaintPropertiesVm>();

        //property for the currentstamp gallery to not conflict with the current gallery, which is determined by the tool mode.
        private StampListVm _currentStampGallery;

        public DrawGalleryVm(IStampGallery stampGallery, ToolsGalleryManager galleryManager, ToolThemeManager themeManager, EditorStateManager editorState)
        {
            _stampGallery = stampGallery;
            _galleryManager = galleryManager;
            ThemeManager = themeManager;
            EditorState = editorState;
            // A new quickstyle may match the current paint properties, so the selection is
            // re-evaluated.
            _galleryManager.QuickstyleAdded += (sender, args) =>
            {
                UpdateSelected();
            };
            _stampGallery.StampCategoryDeleted += ToolsGalleryManagerOnStampCategoryDeleted;
            ThemeManager.ThemeChanged += (sender, args) =>
                UpdateFlagsForResettingSelectedGalleryItem();
            // A newly added category becomes the current stamp gallery; its setter loads it only
            // in Stamp mode.
            _stampGallery.StampCategoryAdded += (sender, args) => CurrentStampGallery = args.Category;
        }

        private void ToolsGalleryManagerOnStampCategoryDeleted(object sender, StampCategoryEventArgs e)
        {
            // Falls back to the first category that has quickstyles, or null when none has any.
            // Its first item is selected only while the Stamp tool is active.
            if (CurrentStampGallery == e.Category || CurrentGallery == null)
            {
                CurrentStampGallery = _stampGallery.StampGalleryVms.FirstOrDefault(g=>g.Quickstyles.Count>0);
                if (CurrentStampGallery != null && GalleryToolMode == ToolMode.Stamp && CurrentStampGallery.Quickstyles.Count > 0)
                {
                    SelectGalleryItemCommand.Execute(CurrentStampGallery.Quickstyles.FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// sets that flag for all galleries clear the selected gallery item until the current gallery is selected.
        /// </summary>
        private void UpdateFlagsForResettingSelectedGalleryItem()
        {
            // The current gallery reselects its first item now. Other non-empty galleries get a
            // flag so the GalleryToolMode setter selects their first item when they become
            // current. Empty galleries keep the flag false.
            foreach (var gallery in _galleryManager.ToolGalleryVms.Where(gallery => ToolsGalleryManager.CanHaveQuickstyles(gallery.ToolMode)))
            {
                //if we change themes, then assume we need to reselect the main selected gallery item
                gallery.ResetSelectedGalleryItemFlag = false;
                if (gallery.Quickstyles.Count > 0)
                {
                    if (gallery == CurrentGallery)
                    {
                        SelectGalleryItemCommand.Execute(gallery.Quickstyles[0]);
                    }
                    else
                    {
                        gallery.ResetSelectedGalleryItemFlag = true;
                    }
                }
            }
        }

        //the flag for whether or not the gallery panel should be showing the hover O-menu stuff for a item
        private bool _contextMenuOpen;

        public bool ContextMenuOpen
        {
            get { return _contextMenuOpen; }
            set { this.SetProperty(ref _contextMenuOpen, value); }
        }

        private ToolMode _galleryToolMode;

        /// <summary>
        /// The current gallery that should be displayed, based off of what tool is currently being used.
        /// </summary>
        public ToolMode GalleryToolMode
        {
            get { return _galleryToolMode; }
            set
            {
                if (SetProperty(ref _galleryToolMode, value))
                {
                    //if the current gallery to display was reset, and it has quickstyles, select the gallery item
                    if (CurrentGallery != null && CurrentGallery.ResetSelectedGalleryItemFlag)
                    {
                        // Index 0 relies on the flag only being set for galleries that had at
                        // least one quickstyle.
                        SelectGalleryItemCommand.Execute(CurrentGallery.Quickstyles[0]);
                        CurrentGallery.ResetSelectedGalleryItemFlag = false;
                    }
                    OnPropertyChanged(nameof(CurrentGallery));
                    OnPropertyChanged(nameof(ToolSupportThemes));
                    UpdateSelected();
                }
            }
        }

        /// <summary>
        /// Returns whether or not the tool has a quickstyle gallery, to be used for xaml binding for hiding UI
        /// </summary>
        public bool ToolSupportThemes => ToolsGalleryManager.CanHaveQuickstyles(_galleryToolMode);

        /// <summary>
        /// The stamp gallery that should be displayed, to be selectable in the stamp dropdown list
        /// </summary>
        public StampListVm CurrentStampGallery
        {
            get => _currentStampGallery;
            set
            {
                //only load the gallery if we are in the stamp tool
                if (SetProperty(ref _currentStampGallery, value) && GalleryToolMode == ToolMode.Stamp)
                {
                    if (_currentStampGallery != null && !_currentStampGallery.Loaded)
                    {
                        LoadSelectedStampGalleryCommand.Execute(_currentStampGallery);
                    }
                    OnPropertyChanged(nameof(CurrentGallery));
                    UpdateSelected();
                }
            }
        }

        private PaintPropertiesVm _currentProperties;

        //the current paint properties of the editor, which we use to display whether or not a quickstyle is consistent with the paint properties
        public PaintPropertiesVm CurrentProperties
        {
            get { return _currentProperties; }
            set
            {
                // Captured before SetProperty overwrites the field so its handler can be removed.
                // This keeps exactly one subscription, on the current properties.
                var oldProperties = _currentProperties;
                if (SetProperty(ref _currentProperties, value))
                {
                    if (_currentProperties != null)
                    {
                        _currentProperties.PropertyChanged += PaintPropertiesOnPropertyChanged;
                    }
                    if (oldProperties != null)
                    {
                        oldProperties.PropertyChanged -= PaintPropertiesOnPropertyChanged;
                    }
                    UpdateSelected();
                }
            }
        }

        private void PaintPropertiesOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateSelected();
        }

        /// <summary>
        /// Updates the selected properties
        /// </summary>
        private void UpdateSelected()
        {
            //the selected properties are the ones consistent with the current properties
            SelectedProperties = CurrentGallery != null && CurrentProperties != null ? 
                CurrentGallery.Quickstyles.FirstOrDefault(props => PaintPropertiesUtils.IsConsistent(props, CurrentProperties)) : null;
            // Offered as a new quickstyle only when nothing in the gallery matches and the current
            // properties belong to the tool whose gallery is shown.
            NewQuickStyleProperties = SelectedProperties == null  && CurrentProperties !=null && CurrentProperties.ToolMode == GalleryToolMode ? CurrentProperties : null;
            // Tools that cannot have quickstyles never get a pending new one.
            if (NewQuickStyleProperties != null && !ToolsGalleryManager.CanHaveQuickstyles(NewQuickStyleProperties.ToolMode))
            {
                NewQuickStyleProperties = null;
            }

            if (CurrentProperties != null)
            {
                // In Stamp mode the setter calls UpdateSelected again. That nested call does not
                // repeat this branch once a gallery is set, and a null result leaves the value
                // unchanged so the setter does nothing.
                if (CurrentProperties.ToolMode == ToolMode.Stamp && CurrentStampGallery == null)
                {
                    CurrentStampGallery = _stampGallery.GetStampGallery(CurrentProperties.StampFolder, true);
                    // Loaded here as well because the setter loads only when GalleryToolMode is
                    // Stamp.
                    if (CurrentStampGallery != null && !CurrentStampGallery.Loaded)
                    {
                        LoadSelectedStampGalleryCommand.Execute(CurrentStampGallery);
                    }
                }
                else if (CurrentProperties.ToolMode == ToolMode.Step)
                {
                    // Runs on every update while the Step tool is active, not only on a tool
                    // change.
                    CurrentProperties.ResetStepValue();
                }
            }
        }


        private PaintPropertiesVm _newQuickStyleProperties;

        /// <summary>
        /// If the current inputs don't match any quickstyle, set this as to-be-added to the gallery.
        /// </summary>
        public PaintPropertiesVm NewQuickStyleProperties
        {
            get { return _newQuickStyleProperties; }
            set
            {
                if (!SetProperty(ref _newQuickStyleProperties, value))
                {
                    return;
                }
                // Holds at most one item, mirroring NewQuickStyleProperties for binding.
                NewQuickStyleCollection.Clear();
                if (value != null)
                {
                    NewQuickStyleCollection.Add(value);
                }
            }
        }

        private PaintPropertiesVm _selectedProperties;

        /// <summary>
        /// The quickstyle properties that are selected.
        /// </summary>
        public PaintPropertiesVm SelectedProperties
        {
            get { return _selectedProperties; }
            set
            {
                SetProperty(ref _selectedProperties, value);
            }
        }

        public ObservableCollection<StampListVm> StampCategories => _stampGallery.StampGalleryVms;

        /// <summary>
        /// Returns the current gallery as specified by the current ToolMode.
        /// </summary>
        public QuickstyleListVm CurrentGallery
        {
            get
            {
                // Null when no stamp category is chosen in Stamp mode, or when no tool gallery
                // matches the mode.
                return GalleryToolMode == ToolMode.Stamp ? CurrentStampGallery : 
                    _galleryManager.ToolGalleryVms.FirstOrDefault(g => g.ToolMode == GalleryToolMode);
            }
        }
        
        /// <summary>
        /// loads the stamps present in the directory given
        /// </summary>
        private RelayCommand<StampListVm> _loadSelectedStampGalleryCommand;

        public ICommand LoadSelectedStampGalleryCommand => _loadSelectedStampGalleryCommand ?? (_loadSelectedStampGalleryCommand =
                                                               new RelayCommand<StampListVm>(LoadSelectedStampGallery));

        private void LoadSelectedStampGallery(StampListVm dir)
        {
            // Null and already-loaded galleries are no-ops.
            if (dir == null)
            {
                return;
            }

            if (!dir.Loaded)
            {
                _stampGallery.LoadStampGallery(dir.StampDirectory);
                // Selects the first quickstyle of the current gallery, which is
                // CurrentStampGallery in Stamp mode and need not be dir.
                var defaultQuickstyle = CurrentGallery?.Quickstyles.FirstOrDefault();
                if (defaultQuickstyle != null)
                {
                    SelectGalleryItemCommand.Execute(defaultQuickstyle);
                }

                OnPropertyChanged(nameof(CurrentGallery));
                //update the selected item in the stamp gallery (if it was already selected).
                UpdateSelected();
            }
        }

        //get the relay command to select a gallery item -- this will make the parameter the current paint info.
        private RelayCommand<PaintPropertiesVm> _selectGalleryItemCommand;

        public RelayCommand<PaintPropertiesVm> SelectGalleryItemCommand => _selectGalleryItemCommand ?? (_selectGalleryItemCommand =
            new RelayCommand<PaintPropertiesVm>(commandParam =>
            {
                //we can't be sure if this is a gallery item, since the parameter is nullable -- this can still be called when it's null,
                //but just have to make sure it isn't null before proceeding.
                if (commandParam == null)
                {
                    return;
                }
                // A null parameter is ignored; otherwise only GalleryItemSelected is raised, and
                // subscribers apply the style.
                GalleryItemSelected?.Invoke(this,new GalleryEventArgs(commandParam));
            }));

        /// <summary>
        /// copies the existing quickstyle and saves it
        /// </summary>
        private ICommand _addQuickstyleCommand;

        public ICommand AddQuickstyleCommand => _addQuickstyleCommand ?? (_addQuickstyleCommand =
            new RelayCommand<PaintPropertiesVm>(AddQuickstyle));

        private void AddQuickstyle(PaintPropertiesVm style)
        {
            if(style == null){return;}
            // The gallery gets its own copy, so later edits to the passed style do not change it;
            // the copy is then selected.
            var quickstyle = new PaintPropertiesVm();
            quickstyle.CopyFrom(style);
            _galleryManager.CreateNewQuickstyle(quickstyle, false);
            SelectGalleryItemCommand.Execute(quickstyle);
        }


        private ICommand _removeFromQuickstylesCommand;

        public ICommand RemoveFromQuickstylesCommand => _removeFromQuickstylesCommand ??
                                                        (_removeFromQuickstylesCommand =
                                                            new RelayCommand<PaintPropertiesVm>(props =>
                                                            {
                                                                if (ToolsGalleryManager.CanHaveQuickstyles(props.ToolMode))
                                                                {
                                                                    _galleryManager.RemoveStyle(props);
                                                                }
                                                            },
                                                                // undo the cast to PaintPropertiesVm if props is ever null
                                                                props => ToolsGalleryManager.CanHaveQuickstyles(props?.ToolMode ?? ToolMode.None)));

        #region ResetDefaultStyles

        private ICommand _resetDefaultStylesCommand;
        /// <summary>
        /// Command to reset the quick style galleries to default. If the current theme is default, then this tells the gallery manager
        /// to reset the default theme to the stock gallery. If not, then tell the theme manager to stock all quick styles.
        /// </summary>
        public ICommand ResetDefaultStylesCommand => _resetDefaultStylesCommand ??
                                                     (_resetDefaultStylesCommand =
                                                         new RelayCommand<PaintPropertiesVm>(
                                                             props => ResetQuickStyles(props.ToolMode),
                                                             // undo the cast to PaintPropertiesVm if props is ever null
                                                             props => ToolsGalleryManager.CanHaveQuickstyles(props?.ToolMode ?? ToolMode.None)));

        private void ResetQuickStyles(ToolMode mode)
        {
            //if it's the default theme, reset the default theme
            if (ThemeManager.ThemesVm.CurrentToolTheme?.IsDefault ?? false)
            {
                _galleryManager.ResetToStockGallery(mode);
            }
            else
            {
                ThemeManager.ResetQuickStyles();
            }
        }
        #endregion

        private ICommand _showOrganizeStampsDialogCommand;

        public ICommand ShowOrganizeStampsDialogCommand => _showOrganizeStampsDialogCommand ??
                                                           (_showOrganizeStampsDialogCommand =
                                                               new RelayCommand(ShowOrganizeStampsDialog));

        private void ShowOrganizeStampsDialog()
        {
            var organizeStampsDialog = DependencyContainer.Resolve<IOrganizeStamps>();
            organizeStampsDialog.Show();
        }

        /// <summary>
        /// shows an information window about downloading more stamps
        /// </summary>
        private ICommand _downloadStampsCommand;

        public ICommand DownloadStampsCommand => _downloadStampsCommand ?? (_downloadStampsCommand =
            new RelayCommand(_stampGallery.DownloadMoreStamps));

        /// <summary>
        /// Perform a swap of fromObject onto toObject. This is called by itemsControlItemSwapper and is used to implement drag and drop
        /// in the gallery pane.
        /// </summary>
        /// <param name="fromObject">The dragged object, should always be PaintPropertiesVm</param>
        /// <param name="toObject">The drop target (also should be PaintPropertiesVm).</param>
        public void Swap(object fromObject, object toObject)
        {
            var fromProperties = fromObject as PaintPropertiesVm;
            var toProperties = toObject as PaintPropertiesVm;
            // The pending new-quickstyle entry can be neither dragged nor dropped onto, and
            // non-quickstyle objects are ignored.
            if (fromProperties == null || toProperties == null || toProperties.Equals(NewQuickStyleProperties) ||
                fromProperties.Equals(NewQuickStyleProperties))
            {
                return;
            }
            // Both items are looked up in CurrentGallery, so both must belong to it.
            CurrentGallery.Quickstyles.Move(CurrentGallery.Quickstyles.IndexOf(fromProperties), CurrentGallery.Quickstyles.IndexOf(toProperties));
        }

        /// <summary>
        /// Tell the ToolThemeManager to save the current theme and quickstyles when we are finished dragging and dropping.
        /// </summary>
        public void CommitSwap()
        {
            // Swap only reorders in memory; the order is saved once, when the drag ends.
            ThemeManager.SaveThemeQuickStyleChanges();
        }

        public bool AllowSwap(object fromObject)
        {
            var fromProperties = fromObject as PaintPropertiesVm;
            // The entry that is the current properties instance cannot be dragged.
            return !ReferenceEquals(fromProperties, CurrentProperties);
        }
    }
}
