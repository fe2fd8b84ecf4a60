using EditorDotNet.Utils;
using SnagitCommonDotNetRes;
using System;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.CombineImages.ViewModels
{
    /// <summary>
    /// ViewModel for the add template settings dialog, managing user name input for template creator.
    /// </summary>
    public class TemplateSettingsVm : ViewModelBase
    {
        #region Dependency

        private readonly ICombineImagesController _combineImagesController;

        #endregion // Dependency

        #region Private

        private string _customName;
        private CreatedByNameType _createdByNameTypeSetting;
        private DropZoneImageScaleType _dropZoneImageScaleTypeSetting;
        private RelayCommand _saveCommand;

        #endregion // Private

        #region Properties

        /// <summary>
        /// Gets or sets the custom name entered by the user.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the DropZoneImageScaleType (Fit or Fill) chosen by the user.
        /// </summary>
        public DropZoneImageScaleType DropZoneImageScale { get; set; }

        #endregion // Properties

        #region Public

        /// <summary>
        /// Gets or sets the custom name.
        /// </summary>
        public string CustomName
        {
            get => _customName;
            set
            {
                SetProperty(ref _customName, value);
                // SaveEnabled reads this name. With the enum value 0 Save is always enabled;
                // otherwise the trimmed name must be non-empty. So the change is raised here.
                OnPropertyChanged(nameof(SaveEnabled)); // Notify binding update
            }
        }

        /// <summary>
        /// Gets the Save button enabled state.
        /// </summary>
        public bool SaveEnabled => CreatedByNameTypeSetting == 0 || CustomName.Trim() != string.Empty;

        /// <summary>
        /// Gets the default name display.
        /// </summary>
        public string DefaultNameDisplay => string.Format(Resources.TemplateSettingsSystem, DefaultName);

        /// <summary>
        /// Gets the default Name.
        /// </summary>
        public static string DefaultName => Environment.UserName;

        /// <summary>
        /// Gets the user name type setting.
        /// </summary>
        public CreatedByNameType CreatedByNameTypeSetting
        {
            get => _createdByNameTypeSetting;
            set
            {
                SetProperty(ref _createdByNameTypeSetting, value);
                // Switching the name type can flip SaveEnabled as well.
                OnPropertyChanged(nameof(SaveEnabled)); // Notify binding update
            }
        }

        /// <summary>
        /// Gets the drop zone image scale type setting.
        /// </summary>
        public DropZoneImageScaleType DropZoneImageScaleTypeSetting
        {
            get => _dropZoneImageScaleTypeSetting;
            set
            {
                SetProperty(ref _dropZoneImageScaleTypeSetting, value);
                OnPropertyChanged(nameof(SaveEnabled)); // Notify binding update
            }
        }

        /// <summary>
        /// Gets the command to save the name.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(SaveSettings));

        /// <summary>
        /// Initializes a new instance of the <see cref="TemplateSettingsVm"/> class.
        /// </summary>
        /// <param name="userName">The user name to save</param>
        /// <param name="dropZoneImageScaleTypeSetting">The drop zone image scale type setting</param>
        /// <param name="combineImagesController">The combine images controller</param>
        public TemplateSettingsVm(string userName, DropZoneImageScaleType dropZoneImageScaleTypeSetting, ICombineImagesController combineImagesController)
        {
            UserName = userName;
            DropZoneImageScaleTypeSetting = dropZoneImageScaleTypeSetting;
            _combineImagesController = combineImagesController;

            // The comparison is case-sensitive. A stored name equal to the current login name
            // reopens in Default mode with an empty custom name.
            bool isDefault = string.IsNullOrEmpty(userName) || userName.Equals(DefaultName);

            if (isDefault)
            {
                CustomName = string.Empty;
                CreatedByNameTypeSetting = CreatedByNameType.Default;
            }
            else
            {
                CustomName = userName;
                CreatedByNameTypeSetting = CreatedByNameType.Custom;
            }
        }

        private void SaveSettings()
        {
            // Default mode stores the login name as it is at save time. A custom name is saved
            // without surrounding whitespace.
            UserName = (CreatedByNameTypeSetting == CreatedByNameType.Default) ? DefaultName : CustomName.Trim();
            // Only the scale goes to the controller. UserName and DropZoneImageScale stay on this
            // object for the caller to read.
            DropZoneImageScale = DropZoneImageScaleTypeSetting;

            // Update the template settings so the user's choice gets saved.
            _combineImagesController.UpdateSettingDropZoneImageScale(DropZoneImageScale);
        }

        #endregion // Public
    }
}
