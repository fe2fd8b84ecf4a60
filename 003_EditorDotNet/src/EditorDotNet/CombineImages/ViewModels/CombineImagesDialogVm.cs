/*
 * Drives a dialog for combining images into a template layout. It steps from template selection,
 * to a classic or template reorder page, to combining the images or creating a new document. The
 * constructor loads saved settings and the template list, then selects a default template.
 * Property setters and collection events keep a canvas-size warning current, and the Loaded and
 * Close commands attach and detach those event handlers. Settings are rebuilt by
 * GetTemplateParameters and saved through the serializer before each combine or create, so the
 * next dialog starts from them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using WPFCommonControls;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using SnagitCommonDotNet;
using SnagitCommonDotNet.ExtensionMethods;
using EditorDotNet.Thumbnail;
using SnagitCommonDotNetRes;
using EditorDotNet.ToolThemes;
using System.Windows.Media;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Redirect;
using Dependency=TechSmith.DependencyInjection.Dependency;
using SnagitCommonDotNet.Trackerbird;

namespace EditorDotNet.CombineImages.ViewModels
{
   public class CombineImagesDialogVm : ViewModelBase
   {
      /// <summary>
      /// Storage key passed to the serializer both when restoring settings at construction and when
      /// saving them after settings, combine or create.
      /// </summary>
      private const string CombineDialogPropertiesLocation = "CombineDialogProperties.json";

      private readonly ICombineImagesController _combineImagesController;
      private readonly ITrackerbirdController _trackerbird;
      private readonly IRegistryConfig _registryConfig;
      public IToolThemeManager ThemeManager { get; }
      private readonly ISettingsSerializer<CombineImagesLayoutParameters> _serializer;
      private RelayCommand<System.Windows.Window> _templateSettingsCommand;
      private RelayCommand _backCommand;
      private RelayCommand _nextCommand;
      private CombineImagesPages _currentPage;
      private CanvasLayout _canvasLayout;
      private string _formattedCombinedImageTooBigWarningText;
      private string _combinedImageTitle;
      /// <summary>
      /// These defaults stay in effect only when no valid stored settings are restored in the
      /// constructor and the theme has not changed them.
      /// </summary>
      private string _fontFamily = "Arial";
      private Color _fontColor = Color.FromRgb(0, 0, 0);
      private Color _canvasColor = Color.FromArgb(0, 255, 255, 255);
      private Color _stepColor = Color.FromRgb(252, 66, 66);
      private bool _addSteps = true;

      private string _userName; 
      private DropZoneImageScaleType _dropZoneImageScale;
      private RelayCommand<ColorPicker> _closeColorPickerCommand;
      private bool _isCanvasOverMaximumSizeTolerance;
      private RelayCommand _combineImagesCommand;
      private RelayCommand<System.Windows.Window> _templateDoubleClickedCommand;
      private RelayCommand<System.Windows.Window> _templateActionCommand;
      /// <summary>
      /// Starts on the 'All' category, which UpdateTemplatesFilteredByCategory treats as no
      /// category filter.
      /// </summary>
      private string _currentTemplateCategory = Resources.CombineImageTemplateDialogCategoryAll;
      private ObservableCollection<string> _combineTemplateCategories;
      private RelayCommand _createCommand;
      private ICommand _loadedCommand;
      private ICommand _closeCommand;
      private ObservableCollection<CombineImagesItemVm> _combineImagesCollection;
      /// <summary>
      /// Full template list given to the constructor; TemplatesCollection is always derived from it
      /// by category and image-count filtering.
      /// </summary>
      private readonly ObservableCollection<TemplateGalleryItemVm> _unfilteredTemplatesCollection;
      private ObservableCollection<TemplateGalleryItemVm> _templatesCollection;
      private TemplateGalleryItemVm _selectedTemplate;
      /// <summary>
      /// When true, only templates whose NumberOfSupportedImages is at least the number of selected
      /// images are shown.
      /// </summary>
      private bool _filterOnSelectedImageCount = true;
      private RelayCommand<TemplateGalleryItemVm> _templateClickedCommand;
      private RelayCommand _clickedDownloadMoreLinkCommand;

      /// <summary>
      /// Restores settings before filtering templates, because the image count must be known for
      /// the filter and a template must exist before one can be selected.
      /// </summary>
      public CombineImagesDialogVm(ICombineImagesController combineImagesController,
         IThumbnailHelper thumbnailHelper,
         IToolThemeManager themeManager,
         ITrackerbirdController trackerbirdController,
         IRegistryConfig registryConfig,
         ISettingsSerializer<CombineImagesLayoutParameters> serializer,
         List<string> selectedImages,
         ObservableCollection<TemplateGalleryItemVm> templatesCollection,
         List<string> templatePaths = null)
      {
         // Shows a wait cursor for the whole setup, since it builds thumbnails for every selected
         // image and reads stored settings.
         using (new WaitCursor())
         {
            _combineImagesController = combineImagesController;
            _trackerbird = trackerbirdController;
            _registryConfig = registryConfig;
            _serializer = serializer;

            ThemeManager = themeManager;

            IsAssetStoreIntegrationEnabled = _registryConfig.GetValue(BoolItem.LibraryThemesEnabled);

            // Ordinals are 1-based, taken from the path's position in selectedImages; IndexOf
            // finds the first match, so a duplicated path gets the ordinal of its first
            // occurrence, e.g. [a, b, a] gives 1, 2, 1.
            CombineImagesCollection = selectedImages?.Select(file => new CombineImagesItemVm(file, thumbnailHelper, selectedImages.IndexOf(file) + 1)).ToObservableCollection();

            var projectedCombineDialogProperties = _serializer.MigrateAndDeserialize(CombineDialogPropertiesLocation);

            // Stored settings are applied only when they were read and pass IsValid; otherwise the
            // field defaults stay.
            if (projectedCombineDialogProperties?.IsValid() == true)
            {
               UpdateCurrentCombineDialogProperties(projectedCombineDialogProperties);
            }

            // Must be assigned before UpdateTemplatesFilteredByCategory and before
            // CombineTemplateCategories is first read, since both use it.
            _unfilteredTemplatesCollection = templatesCollection;
            UpdateTemplatesFilteredByCategory();
            CurrentPage = CombineImagesPages.TemplatePicker;

            // Matches templatePaths entries against the bare file name of each template, so only
            // entries that equal a file name such as its name with extension will match.
            var defaultTemplate = TemplatesCollection.FirstOrDefault(t => templatePaths != null && templatePaths.Contains(Path.GetFileName(t.TemplateFilePath)));

            // Falls back to the first shown template; if the filtered list is empty,
            // SelectTemplate receives null and nothing is selected.
            SelectTemplate(defaultTemplate  ?? TemplatesCollection.FirstOrDefault());
         }
      }

      /// <summary>
      /// Keeps item subscriptions in step with the collection: added items start raising warning
      /// updates and removed ones stop.
      /// </summary>
      private void OnCombineImagesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         if (e?.NewItems!=null)
         {
            foreach (CombineImagesItemVm item in e.NewItems)
            {
               item.PropertyChanged+=OnCombineImagesCollectionItemChanged;
            }
         }

         if (e?.OldItems!=null)
         {
            foreach (CombineImagesItemVm item in e.OldItems)
            {
               item.PropertyChanged-=OnCombineImagesCollectionItemChanged;
            }
         }

         // A Move only reorders items, so the warning is recalculated for every other action but
         // not for a reorder.
         if (e?.Action!=NotifyCollectionChangedAction.Move)
         {
            UpdateCanvasSizeWarning();
         }
      }
      
      /// <summary>
      /// Any other item property change, such as Description, can change the combined area and so
      /// triggers a recalculation.
      /// </summary>
      private void OnCombineImagesCollectionItemChanged(object sender, PropertyChangedEventArgs e)
      {
         // Ignore update canvas size if property changed is: Ordinal Label, IsEnabled 
         if (e.PropertyName == nameof(CombineImagesItemVm.OrdinalLabel) || e.PropertyName == nameof(CombineImagesItemVm.IsEnabled))
         {
            return;
         }

         UpdateCanvasSizeWarning();
      }

      private void OnThemeChanged(object source, EventArgs args)
      {
         PropagateThemeProperties();
      }

      /// <summary>
      /// Index 0 of the theme colors becomes the font color and index 1 the step color; the setters
      /// raise change notifications for the view.
      /// </summary>
      private void PropagateThemeProperties()
      {
         var toolColors = ThemeManager.GetCurrentToolThemeColors();
         FontColor = toolColors.ElementAtOrLastOrDefault(0);
         StepColor = toolColors.ElementAtOrLastOrDefault(1);
         FontFamily = ThemeManager.GetCurrentToolThemeFont();
      }

      public RelayCommand<System.Windows.Window> TemplateSettingsCommand => _templateSettingsCommand ?? (_templateSettingsCommand = new RelayCommand<System.Windows.Window>(ShowTemplateSettings));

      /// <summary>
      /// Edits a separate TemplateSettingsVm so that a cancelled dialog leaves the user name and
      /// drop-zone scale untouched.
      /// </summary>
      private void ShowTemplateSettings(System.Windows.Window caller)
      {
         var userSettings = new TemplateSettingsVm(_userName, _dropZoneImageScale, _combineImagesController);
            
         var templateSettingsDialog = new TemplateSettings
         {
            Owner = caller,
            DataContext = userSettings
         };

         // Only an accepted dialog copies values back; settings are then saved if valid, so they
         // also survive to the next session.
         if (templateSettingsDialog.ShowDialog() == true)
         {
            _userName = userSettings.UserName;
            _dropZoneImageScale = userSettings.DropZoneImageScale;
            var combineDialogProperties = GetTemplateParameters();
            if (combineDialogProperties.IsValid())
            {
               _serializer.Serialize(CombineDialogPropertiesLocation, combineDialogProperties);
            }
         }
      }

      public RelayCommand BackCommand => _backCommand ?? (_backCommand = new RelayCommand(GoBack));

      private void GoBack()
      {
         CurrentPage = CombineImagesPages.TemplatePicker;
      }

      public RelayCommand NextCommand => _nextCommand ?? (_nextCommand = new RelayCommand(GoNext));

      /// <summary>
      /// With no selected template the null check falls through to true, so the classic reorder
      /// page is used; only a non-legacy template goes to the template reorder page.
      /// </summary>
      private void GoNext()
      {
         if (_selectedTemplate?.IsLegacyTemplate ?? true)
         {
            CurrentPage = CombineImagesPages.ClassicReorder;
            return;
         }

         CurrentPage = CombineImagesPages.TemplateReorder;
      }

      public CombineImagesPages CurrentPage
      {
         get
         {
            return _currentPage;
         }
         // Changing the page also changes which action IsCombineAction and IsNextAction pick,
         // hence the TemplateActionText notification.
         set
         {
            SetProperty(ref _currentPage, value);
            UpdateCanvasSizeWarning();
            OnPropertyChanged(nameof(TemplateActionText));

         }
      }

      public CanvasLayout CanvasLayout
      {
         get
         {
            return _canvasLayout;
         }
         set
         {
            SetProperty(ref _canvasLayout, value);
            UpdateCanvasSizeWarning();
         }
      }

      public string FormattedCombinedImageTooBigWarningText
      {
         get
         {
            return _formattedCombinedImageTooBigWarningText;
         }
         set
         {
            SetProperty(ref _formattedCombinedImageTooBigWarningText, value);
         }
      }

      public string CombinedImageTitle
      {
         get
         {
            return _combinedImageTitle;
         }
         set
         {
            SetProperty(ref _combinedImageTitle, value);
            UpdateCanvasSizeWarning();
         }
      }

      public string FontFamily
      {
         get
         {
            return _fontFamily;
         }
         set
         {
            SetProperty(ref _fontFamily, value);
         }
      }

      public Color FontColor
      {
         get
         {
            return _fontColor;
         }
         set
         {
            SetProperty(ref _fontColor, value);
         }
      }

      public Color CanvasColor
      {
         get
         {
            return _canvasColor;
         }
         set
         {
            SetProperty(ref _canvasColor, value);
         }
      }

      public Color StepColor
      {
         get
         {
            return _stepColor;
         }
         set
         {
            SetProperty(ref _stepColor, value);
         }
      }

      public bool AddSteps
      {
         get
         {
            return _addSteps;
         }
         set
         {
            SetProperty(ref _addSteps, value);
            UpdateCanvasSizeWarning();
         }
      }

      public string UserName => _userName;

      public DropZoneImageScaleType DropZoneImageScale => _dropZoneImageScale;

      public RelayCommand<ColorPicker> CloseColorPickerCommand => _closeColorPickerCommand ?? (_closeColorPickerCommand = new RelayCommand<ColorPicker>((ColorPicker colorPicker) =>
         {
            if (colorPicker != null)
            {
               colorPicker.IsPickerOpen = false;
            }
         }));

      private static DateTime CreationTime(string filepath)
      {
         if (!File.Exists(filepath))
         {
            return DateTime.MinValue;
         }
         
         var fileInfo = new FileInfo(filepath);

         return fileInfo.CreationTime;
      }

      /// <summary>
      /// The area is computed only on the classic reorder page; on any other page the warning flag
      /// is simply cleared.
      /// </summary>
      private void UpdateCanvasSizeWarning()
      {
         if (CurrentPage == CombineImagesPages.ClassicReorder)
         {
            var combinedImageArea = _combineImagesController.GetCombinedImageArea(GetItemInfos(), GetTemplateParameters());
            // Expresses the area as a percentage over a 25,000,000 limit, e.g. 30,000,000 gives
            // 1.2 * 100 - 100 = 20, and 20,000,000 gives -20.
            var combinedImageAreaInMegapixelPercentageLimit = combinedImageArea / 2.5e+07 * 100d - 100d;
            FormattedCombinedImageTooBigWarningText = string.Format(Resources.CombinedImageTooBigWarningText, (int)Math.Round(combinedImageAreaInMegapixelPercentageLimit));
            // Allows 5 percent tolerance: 20 over sets the flag, while 26,000,000 (4 over) or
            // anything under the limit leaves it false.
            IsCanvasOverMaximumSizeTolerance = combinedImageAreaInMegapixelPercentageLimit > 5d;
         }
         else
         {
            IsCanvasOverMaximumSizeTolerance = false;
         }
      }

      public bool IsCanvasOverMaximumSizeTolerance
      {
         get
         {
            return _isCanvasOverMaximumSizeTolerance;
         }
         set
         {
            SetProperty(ref _isCanvasOverMaximumSizeTolerance, value);
         }
      }

      public RelayCommand CombineImagesCommand => _combineImagesCommand ?? (_combineImagesCommand = new RelayCommand(CombineImages));

      public string CurrentTemplateCategory
      {
         get
         {
            return _currentTemplateCategory;
         }
         // Values not in CombineTemplateCategories are ignored, leaving the current filter and
         // selection unchanged.
         set
         {
            if (CombineTemplateCategories.Contains(value))
            {
               using (new WaitCursor())
               {
                  SetProperty(ref _currentTemplateCategory, value);
                  UpdateTemplatesFilteredByCategory(value);
                  // Selects the first template of the new list; an empty list leaves the
                  // previously selected template in place.
                  SelectTemplate(TemplatesCollection.FirstOrDefault());
               }
            }
         }
      }

      public RelayCommand<System.Windows.Window> TemplateDoubleClickedCommand => _templateDoubleClickedCommand ?? (_templateDoubleClickedCommand = new RelayCommand<System.Windows.Window>(ExecuteNextTemplateAction));

      public RelayCommand<System.Windows.Window> TemplateActionCommand => _templateActionCommand ?? (_templateActionCommand = new RelayCommand<System.Windows.Window>(ExecuteNextTemplateAction));

      /// <summary>
      /// Shared by double-click and the action button; the check order matches TemplateActionText,
      /// so the button text always names what will run.
      /// </summary>
      private void ExecuteNextTemplateAction(System.Windows.Window hostWindow)
      {
         // With no images a new document is created from the template; with exactly one image the
         // template is applied through the combine command.
         if (IsCreateAction)
         {
            hostWindow?.Close();
            CreateCommand.Execute(null);
         }
         else if (IsApplyAction)
         {
            hostWindow?.Close();
            CombineImagesCommand.Execute(null);
         }
         else if (IsCombineAction)
         {
            hostWindow?.Close();
            CombineImagesCommand.Execute(null);
         }
         else if (IsNextAction)
         {
            // With more than one image on the picker page this only moves to a reorder page, so
            // the host window stays open.
            NextCommand.Execute(null);
         }
      }

      /// <summary>
      /// Example: three images on the picker page give Next; the same three on a reorder page give
      /// Combine.
      /// </summary>
      private bool IsCreateAction => CombineImagesCollection.Count == 0;

      private bool IsApplyAction => CombineImagesCollection.Count == 1;

      private bool IsCombineAction => CurrentPage != CombineImagesPages.TemplatePicker;

      private bool IsNextAction => CurrentPage == CombineImagesPages.TemplatePicker && CombineImagesCollection.Count > 1;

      public string TemplateActionText
      {
         get
         {
            if (IsCreateAction)
            {
               return Resources.CombineCreateButtonText;
            }
            if (IsApplyAction)
            {
               return Resources.ApplyTemplateButtonText;
            }
            if (IsCombineAction)
            {
               return Resources.CombineButtonText;
            }
            if (IsNextAction)
            {
               return Resources.CombineImageTemplateDialogNext;
            }
            return string.Empty;
         }
      }

      /// <summary>
      /// Built once and cached: 'All' first, then distinct non-blank categories in order, with the
      /// fun category held back.
      /// </summary>
      public ObservableCollection<string> CombineTemplateCategories
      {
         get
         {
            if (_combineTemplateCategories == null)
            {
               var funCategory = Resources.CombineImageTemplateDialogCategoryFun;

               // Get all the unique template categories, remove "" or null, sort and add to the start the 'All' categories
               var allCategories = new[] { Resources.CombineImageTemplateDialogCategoryAll }.Concat(_unfilteredTemplatesCollection
                                                                            .Select(template => template.Category)
                                                                            .Distinct()
                                                                            .Where(category => !string.IsNullOrWhiteSpace(category) && category != funCategory)
                                                                            .OrderBy(category => category));

               _combineTemplateCategories = allCategories.ToObservableCollection();

               // Add fun category at end of list (if any)
               if (_unfilteredTemplatesCollection.Any(template => template.Category == funCategory))
               {
                  _combineTemplateCategories.Add(string.Empty);
                  _combineTemplateCategories.Add(funCategory);
               }
            }
            return _combineTemplateCategories;
         }
      }

      /// <summary>
      /// Settings are saved only when valid, but the controller is asked to combine even when they
      /// are not.
      /// </summary>
      private void CombineImages()
      {
         var itemInfos = GetItemInfos();
         var combineDialogProperties = GetTemplateParameters();
         if (combineDialogProperties.IsValid())
         {
            _serializer.Serialize(CombineDialogPropertiesLocation, combineDialogProperties);
         }

         _combineImagesController.CombineSelectedImages(itemInfos, combineDialogProperties);
      }

      /// <summary>
      /// Same save-then-call order as CombineImages, but hands only the layout parameters to the
      /// controller to create a new document.
      /// </summary>
      public RelayCommand CreateCommand => _createCommand ?? (_createCommand = new RelayCommand(() => 
         {
            var combineDialogProperties = GetTemplateParameters();
            if (combineDialogProperties.IsValid())
            {
               _serializer.Serialize(CombineDialogPropertiesLocation, combineDialogProperties);
            }
            _combineImagesController.CreateNewFromTemplate(combineDialogProperties);
         }));

      /// <summary>
      /// Builds a new parameter object on each call from current dialog state plus fixed step and
      /// description placement, sizes and padding.
      /// </summary>
      private CombineImagesLayoutParameters GetTemplateParameters()
      {
         var stepPositionState = new CombineImagesObjectLocation
                                   {
                                      GridCell = PlacementDirections.Left,
                                      PositionInCell = PlacementDirections.TopLeft
                                   };
         var descriptionState = new CombineImagesObjectLocation
                                   {
                                      GridCell = PlacementDirections.Bottom,
                                      PositionInCell = PlacementDirections.Top
                                   };

         // Colors are stored as Color.ToString() text, and UpdateCurrentCombineDialogProperties
         // reads them back with CombineImagesUtils.UnwrapStringColor; an empty user name is
         // replaced with TemplateSettingsVm.DefaultName.
         return new CombineImagesLayoutParameters
                      {
                         TemplateFilePath = _selectedTemplate?.TemplateFilePath ?? string.Empty,
                         TemplateName = _selectedTemplate?.Title ?? string.Empty,
                         Layout = CanvasLayout,
                         Title = CombinedImageTitle,
                         FontFamily = FontFamily, 
                         FontARGBColor = FontColor.ToString(), 
                         CanvasARGBColor = CanvasColor.ToString(), 
                         StepARGBColor = StepColor.ToString(),
                         AddSteps = AddSteps,
                         StepPosition = stepPositionState,
                         StepHeight = 40,
                         StepWidth = 40,
                         Padding = 20,
                         DescriptionPadding = 10,
                         DescriptionPosition = descriptionState,
                         BalanceHorizontal = true,
                         BalanceVertical = false,
                         UserName = !string.IsNullOrEmpty(_userName) ? _userName : TemplateSettingsVm.DefaultName,
                         DropZoneImageScale = _dropZoneImageScale
                      };
      }

      /// <summary>
      /// Keeps collection order, so the controller receives images in the order the user arranged
      /// them.
      /// </summary>
      private List<CombineImagesItemInfo> GetItemInfos()
      {
         return CombineImagesCollection.Select(x => new CombineImagesItemInfo(x?.ImageFilePath, x?.Description)).ToList();
      }

      /// <summary>
      /// Goes through property setters so change notifications fire; user name and drop-zone scale
      /// have no setters and are written to fields directly.
      /// </summary>
      private void UpdateCurrentCombineDialogProperties(CombineImagesLayoutParameters storedDialogProperties)
      {
         if (storedDialogProperties != null)
         {
            CanvasLayout = storedDialogProperties.Layout;
            FontFamily = storedDialogProperties.FontFamily;
            AddSteps = storedDialogProperties.AddSteps;
            FontColor = CombineImagesUtils.UnwrapStringColor(storedDialogProperties.FontARGBColor);
            CanvasColor = CombineImagesUtils.UnwrapStringColor(storedDialogProperties.CanvasARGBColor);
            StepColor = CombineImagesUtils.UnwrapStringColor(storedDialogProperties.StepARGBColor);
            _userName = storedDialogProperties.UserName;
            _dropZoneImageScale = storedDialogProperties.DropZoneImageScale;
         }
      }

      /// <summary>
      /// Handlers attached here must be detached by CloseCommand; running this twice would attach
      /// them twice, so each handler would run twice per event.
      /// </summary>
      public ICommand LoadedCommand => _loadedCommand ?? (_loadedCommand = new RelayCommand(() =>
         {
           ThemeManager.ThemeChanged += OnThemeChanged;

           foreach (var item in CombineImagesCollection)
            {
               item.PropertyChanged += OnCombineImagesCollectionItemChanged;
            }

            CombineImagesCollection.CollectionChanged += OnCombineImagesCollectionChanged;
         }));

      /// <summary>
      /// Mirrors LoadedCommand, detaching the theme handler and item and collection handlers so the
      /// dialog stops reacting to outside events.
      /// </summary>
      public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(() =>
         {
            ThemeManager.ThemeChanged -= OnThemeChanged;

            foreach (var item in CombineImagesCollection)
            {
               item.PropertyChanged -= OnCombineImagesCollectionItemChanged;
            }

            CombineImagesCollection.CollectionChanged -= OnCombineImagesCollectionChanged;
         }));

      public ObservableCollection<CombineImagesItemVm> CombineImagesCollection
      {
         get
         {
            return _combineImagesCollection;
         }
         set
         {
            SetProperty(ref _combineImagesCollection, value);
         }
      }

      public ObservableCollection<TemplateGalleryItemVm> TemplatesCollection
      {
         get
         {
            return _templatesCollection;
         }
         set
         {
            SetProperty(ref _templatesCollection, value);
         }
      }

      private void UpdateTemplatesFilteredByCategory(string category = null)
      {
         category = category ?? Resources.CombineImageTemplateDialogCategoryAll;
         // With filtering on, 'All' keeps templates that fit the image count, e.g. three images
         // with templates supporting 2, 3 and 4 keep the 3 and 4; with it off, the unfiltered
         // instance itself is shown.
         if (category == Resources.CombineImageTemplateDialogCategoryAll)
         {
            // Select the templates based on filter selected
            TemplatesCollection = _filterOnSelectedImageCount ? _unfilteredTemplatesCollection.Where(x=>x.NumberOfSupportedImages >= _combineImagesCollection.Count).ToObservableCollection() : _unfilteredTemplatesCollection;
         }
         else
         {
            // Select the templates based on category and based on filter selected
            TemplatesCollection = _unfilteredTemplatesCollection.Where(x => (x.Category == category) && ( !_filterOnSelectedImageCount || (x.NumberOfSupportedImages >= _combineImagesCollection.Count))).ToObservableCollection();
         }
      }

      public int SelectedTemplateNumSupportedImages => _selectedTemplate?.NumberOfSupportedImages ?? 0;

      public bool FilterOnSelectedImageCount
      {
         get => _filterOnSelectedImageCount;
         set
         {
            // SetProperty returns true only on a real change, so setting the same value does not
            // reset the selection.
            if (SetProperty(ref _filterOnSelectedImageCount, value))
            {
               // Clears Selected on the old list before it is replaced, so templates that drop out
               // of view do not keep a selection flag.
               UnselectAll();
               UpdateTemplatesFilteredByCategory(CurrentTemplateCategory);
               SelectTemplate(TemplatesCollection.FirstOrDefault());
            }
         }
      }

      public RelayCommand<TemplateGalleryItemVm> TemplateClickedCommand => _templateClickedCommand ?? (_templateClickedCommand = new RelayCommand<TemplateGalleryItemVm>(SelectTemplate));

      private void UnselectAll()
      {
         foreach (var template in TemplatesCollection)
         {
            template.Selected = false;
         }
      }

      /// <summary>
      /// Null is ignored, keeping the current selection; otherwise exactly one shown template is
      /// marked and SelectedTemplateNumSupportedImages is refreshed.
      /// </summary>
      private void SelectTemplate(TemplateGalleryItemVm clickedTemplateItem)
      {
         if (clickedTemplateItem == null)
         {
            return;
         }

         UnselectAll();

         _selectedTemplate = clickedTemplateItem;
         OnPropertyChanged(nameof(SelectedTemplateNumSupportedImages));

         clickedTemplateItem.Selected = true;
      }

      public RelayCommand ClickedDownloadMoreLinkCommand => _clickedDownloadMoreLinkCommand ?? (_clickedDownloadMoreLinkCommand = new RelayCommand(() =>
         {
            // If no container or redirect service is available, no page opens, but the click is
            // still tracked.
            Dependency.DependencyContainer?.Resolve<IRedirect>()?.LaunchHelpRedirect(Redirects.AssetStoreTemplates);
            _trackerbird.TrackEventUnderGroup(TrackerGroup.CombineImages, TrackerEvent.ClickedDownloadMoreTemplates);
         }));

      /// <summary>
      /// Read once from the registry in the constructor and never updated afterwards.
      /// </summary>
      public bool IsAssetStoreIntegrationEnabled { get; }
   }
}
