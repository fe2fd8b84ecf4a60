/*
 * Lets the user choose the name recorded as a template's creator: either the system user name or a
 * custom one. The constructor picks the mode from the name it is given. Changing the custom name
 * or the mode raises a change notice for SaveEnabled. SaveCommand writes the chosen name into
 * UserName.
 */
using System;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.CombineImages
{
    public enum CreatedByNameType
    {
        Default,
        Custom
    }

    public class TemplateSettingsVm : ViewModelBase
    {
        private string _customName;
        private CreatedByNameType _createdByNameTypeSetting;
        private RelayCommand _saveCommand;

        public string UserName { get; set; }

        public static string DefaultName
        {
            get { return Environment.UserName; }
        }

        public string CustomName
        {
            get { return _customName; }
            set
            {
                SetProperty(ref _customName, value);
                OnPropertyChanged("SaveEnabled");
            }
        }

        public bool SaveEnabled
        {
            // In Custom mode the trimmed name must be non-empty, so a name of only spaces disables
            // saving.
            get { return _createdByNameTypeSetting == CreatedByNameType.Default || CustomName.Trim() != string.Empty; }
        }

        public string DefaultNameDisplay
        {
            get { return String.Format(Resources.TemplateSettingsSystem, DefaultName); }
        }

        public CreatedByNameType CreatedByNameTypeSetting
        {
            get { return _createdByNameTypeSetting; }
            set
            {
                SetProperty(ref _createdByNameTypeSetting, value);
                OnPropertyChanged("SaveEnabled");
            }
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SetUserName)); }
        }

        public TemplateSettingsVm(string userName)
        {
            UserName = userName;
               
            // Null, empty, or matching the system user name selects Default mode with an empty
            // custom name; any other name, such as "Team A", selects Custom mode and fills the
            // box.
            if (String.IsNullOrEmpty(userName) || userName.Equals(DefaultName))
            {
                // The custom name is set before the mode, so it is never null when SaveEnabled is
                // read after the mode's notice.
                CustomName = string.Empty;
                CreatedByNameTypeSetting = CreatedByNameType.Default;
            }
            else
            {
                CustomName = userName;
                CreatedByNameTypeSetting = CreatedByNameType.Custom;
            }
        }

        private void SetUserName()
        {
            // Trimming stores "  Team A " as "Team A".
            UserName = CreatedByNameTypeSetting == CreatedByNameType.Default ? DefaultName : CustomName.Trim();
        }
    }
}
