using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EditorDotNet.CombineImages.Controls;
using EditorDotNet.CombineImages.ViewModels;
using EditorDotNet.Utils;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using WPFCommonControls.ExtensionMethods;

namespace EditorDotNet.CombineImages
{
    /// <summary>
    /// What the host calls to combine images into a template (<see cref="ICombineImagesInterop"/>): opens the combine
    /// dialog with the template gallery, shows the section popups on the canvas (add, and more: move/duplicate) and the
    /// drop-zone edit hint, reports template errors, and reads the stored combine settings.
    /// </summary>
    public partial class CombineImagesInterop : ICombineImagesInterop
    {
        private readonly ICombineImagesController _combineImagesController;
        private readonly ITemplateSectionController _sectionController;
        private readonly ISettingsSerializer<CombineImagesLayoutParameters> _serializer;
        private readonly TemplateGalleryManager _galleryManager;
        private readonly IMessageBoxFactory _messageBoxFactory;
        private readonly IRegistryConfig _registryConfig;
        private readonly IFeatureSwitch _featureSwitch;
        private readonly ISnagitPaths _snagitPaths;
        private readonly Lazy<ICombineImagesEditHint> _editHint;

        private IAddSectionPopup _addSectionPopup;
        private MoreSectionPopup _moreSectionPopup;
        private bool _popupPanelSet;

        public CombineImagesInterop(
            ICombineImagesController combineImagesController,
            ITemplateSectionController sectionController,
            ISettingsSerializer<CombineImagesLayoutParameters> serializer,
            IMessageBoxFactory messageBoxFactory,
            IRegistryConfig registryConfig,
            IFeatureSwitch featureSwitch,
            ISnagitPaths snagitPaths,
            IDirectory directory,
            IFileAccessor fileAccessor,
            ITrackerbirdController trackerbird,
            Lazy<ICombineImagesEditHint> editHint)
        {
            _combineImagesController = combineImagesController;
            _sectionController = sectionController;
            _serializer = serializer;
            _galleryManager = new TemplateGalleryManager(trackerbird, snagitPaths, directory, fileAccessor, messageBoxFactory, featureSwitch);
            _messageBoxFactory = messageBoxFactory;
            _registryConfig = registryConfig;
            _featureSwitch = featureSwitch;
            _snagitPaths = snagitPaths;
            _editHint = editHint;
        }

        /// <summary>
        /// Opens the combine dialog for the selected images (none: create from a template; one: apply a template;
        /// more: combine). <paramref name="templatePaths"/> are templates just installed, which the gallery selects;
        /// when none of them can be used here, the user is told why and the dialog does not open.
        /// </summary>
        public void ShowCombineImagesDialog(List<string> selectedImages, List<string> templatePaths)
        {
            selectedImages = selectedImages ?? new List<string>();
            if (templatePaths != null && templatePaths.Count > 0 && !_galleryManager.AnyTemplatesCompatible(templatePaths))
            {
                return;
            }

            ShowDialog(selectedImages, templatePaths, GalleryTemplates(selectedImages.Count));
        }

        /// <summary>The gallery's templates; the classic (custom steps) layout comes first when several images are combined.</summary>
        public ObservableCollection<TemplateGalleryItemVm> GalleryTemplates(int imageCount) =>
            _galleryManager.LoadTemplates(includeClassicTemplate: imageCount > 1).ToObservableCollection();

        /// <summary>Shows the dialog (CombineImagesInterop.Dialog.cs: CombineImagesDialog with a CombineImagesDialogVm).</summary>
        partial void ShowDialog(List<string> selectedImages, List<string> templatePaths, ObservableCollection<TemplateGalleryItemVm> templates);

        /// <summary>Shows, once, the hint about editing a drop zone, above the drop zone.</summary>
        public void ShowDropZoneEditHint(Rect dropZoneRegion)
        {
            if (_registryConfig.GetValue(IntItem.CombineImagesEditHintDisplayValue) != 0)
            {
                return;
            }

            _editHint.Value.Show((int)(dropZoneRegion.X + dropZoneRegion.Width / 2), (int)dropZoneRegion.Y);
        }

        public void HideDropZoneEditHint()
        {
            if (_editHint.IsValueCreated)
            {
                _editHint.Value.Hide();
            }
        }

        public void ShowTemplateError(List<string> templateNames)
        {
            _messageBoxFactory.ShowContextualMessageBox(ContextualMessageBoxType.CombineImagesTemplateError,
                string.Join(", ", templateNames ?? new List<string>()));
        }

        public void ShowTemplateObjectError(string templateName)
        {
            _messageBoxFactory.ShowContextualMessageBox(ContextualMessageBoxType.CombineImagesTemplateObjectError, templateName);
        }

        /// <summary>Shows the sections of the template that can be added after the clicked one, beside the section.</summary>
        public void ShowAddSectionPopUp(Rect sectionRegion, string templateJsonText, string clickedSectionID)
        {
            HideSectionControlPopups();
            SetPopupPanel();
            _addSectionPopup = new AddSectionPopup(templateJsonText, clickedSectionID, _sectionController, _serializer, _featureSwitch);
            _addSectionPopup.Show((int)sectionRegion.Right, (int)(sectionRegion.Y + sectionRegion.Height / 2));
        }

        /// <summary>Shows move up/duplicate/move down for the clicked section, beside the section.</summary>
        public void ShowMoreSectionPopUp(Rect sectionRegion, string clickedSectionId)
        {
            HideSectionControlPopups();
            SetPopupPanel();
            _moreSectionPopup = new MoreSectionPopup(clickedSectionId, _sectionController);
            _moreSectionPopup.Show((int)sectionRegion.Right, (int)(sectionRegion.Y + sectionRegion.Height / 2));
        }

        public void HideSectionControlPopups()
        {
            _addSectionPopup?.Hide();
            _addSectionPopup = null;
            _moreSectionPopup?.Hide();
            _moreSectionPopup = null;
        }

        /// <summary>
        /// The stored combine settings for the template file (a name in the user's or the built-in templates folder,
        /// or a full path), with the template's path and title; null when the template cannot be read.
        /// </summary>
        public CombineImagesLayoutParameters LoadTemplate(string templateFileName)
        {
            var path = TemplatePath(templateFileName);
            var template = path == null ? null : _galleryManager.LoadTemplate(path);
            if (template == null)
            {
                return null;
            }

            var parameters = StoredSettings() ?? DefaultSettings();
            parameters.TemplateFilePath = path;
            parameters.TemplateName = template.Title ?? string.Empty;
            parameters.UserName = string.IsNullOrEmpty(parameters.UserName) ? TemplateSettingsVm.DefaultName : parameters.UserName;
            return parameters;
        }

        /// <summary>Tells the host the stored drop-zone image scale, if the settings were stored.</summary>
        public void InitializeDropZoneImageScale()
        {
            var stored = StoredSettings();
            if (stored != null)
            {
                _combineImagesController.UpdateSettingDropZoneImageScale(stored.DropZoneImageScale);
            }
        }

        /// <summary>The settings the dialog stored (until then, those shipped beside the program), when valid.</summary>
        public CombineImagesLayoutParameters StoredSettings()
        {
            var stored = _serializer.MigrateAndDeserialize(CombineImagesLayoutParameters.CombineJsonFileName) ?? ShippedSettings();
            return stored?.IsValid() == true ? stored : null;
        }

        private static CombineImagesLayoutParameters ShippedSettings()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CombineImagesLayoutParameters.CombineJsonFileName);
            return File.Exists(path) ? JsonUtils<CombineImagesLayoutParameters>.Deserialize(File.ReadAllText(path)) : null;
        }

        /// <summary>The dialog's starting values (CombineImagesDialogVm) with its fixed layout measures.</summary>
        public static CombineImagesLayoutParameters DefaultSettings() =>
            new CombineImagesLayoutParameters(CanvasLayout.Portrait, "Arial", "#FF000000", "#00FFFFFF", "#FFFC4242", true)
            {
                UserName = TemplateSettingsVm.DefaultName,
                DropZoneImageScale = DropZoneImageScaleType.FillEntireDropZone,
                StepPosition = new CombineImagesObjectLocation { GridCell = PlacementDirections.Left, PositionInCell = PlacementDirections.TopLeft },
                DescriptionPosition = new CombineImagesObjectLocation { GridCell = PlacementDirections.Bottom, PositionInCell = PlacementDirections.Top },
                StepHeight = 40,
                StepWidth = 40,
                Padding = 20,
                DescriptionPadding = 10,
                BalanceHorizontal = true,
                BalanceVertical = false
            };

        private string TemplatePath(string templateFileName)
        {
            if (string.IsNullOrWhiteSpace(templateFileName))
            {
                return null;
            }

            if (Path.IsPathRooted(templateFileName))
            {
                return templateFileName;
            }

            return new[] { _snagitPaths.UserTemplatesDirectory, _snagitPaths.DefaultTemplatesDirectory }
                .Select(folder => Path.Combine(folder, templateFileName))
                .FirstOrDefault(File.Exists);
        }

        // The section popups are hosted by a panel; the canvas overlay that set it is not in these sources, so the
        // popups get a panel of their own (they open at screen coordinates).
        private void SetPopupPanel()
        {
            if (_popupPanelSet)
            {
                return;
            }

            var panel = new Grid();
            AddSectionPopup.SetFloatyParentPanel(panel);
            MoreSectionPopup.SetFloatyParentPanel(panel);
            CombineImagesEditHint.SetFloatyParentPanel(panel);
            _popupPanelSet = true;
        }
    }
}
