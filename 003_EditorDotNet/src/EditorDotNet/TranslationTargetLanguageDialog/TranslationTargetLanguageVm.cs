/*
 * View model for the target-language dialog that keeps the typed language code, the shown display
 * name and the list selection in sync through LanguageHelper. Setting the code trims it, refreshes
 * LanguageCodeNotBlank and sets DisplayedLanguageName, using a resource text when the code is
 * unknown. Two commands move changes between the list selection and the code in each direction.
 * The list of display names is static and is built once from LanguageHelper.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.TranslationTargetLanguageDialog
{
    internal class TranslationTargetLanguageVm : ViewModelBase
    {
        private string _dialogTitle = string.Empty;
        private string _dialogMessage = string.Empty;

        /// <summary>
        /// Static, so every dialog shares one list, and the DisplayNames setter replaces it for all
        /// instances.
        /// </summary>
        private static ObservableCollection<string> _displayNames = new ObservableCollection<string>(LanguageHelper.LanguageNameList);

        private string _enteredLanguageCode = string.Empty;
        private string _displayedLanguageName;
        private string _languageListSelection;

        public string DialogTitle
        {
            get => _dialogTitle;
            set => SetProperty(ref _dialogTitle, value);
        }

        public string DialogMessage
        {
            get => _dialogMessage;
            set => SetProperty(ref _dialogMessage, value);
        }

        public string EnteredLanguageCode
        {
            get => _enteredLanguageCode;
            set
            {
                // The value is trimmed before storing, so setting " fr-FR " stores "fr-FR". A null
                // value would throw here.
                if (SetProperty(ref _enteredLanguageCode, value.Trim()))
                {
                    // LanguageCodeNotBlank is computed, so its change must be raised by hand.
                    OnPropertyChanged(nameof(LanguageCodeNotBlank));
                    if (!string.IsNullOrWhiteSpace(_enteredLanguageCode))
                    {
                        // A code with no match, such as "xx-zz", gives an empty name and shows
                        // Resources.UnknownLanguageCode.
                        var language = LanguageHelper.GetDisplayNameFromLanguageCode(_enteredLanguageCode);
                        DisplayedLanguageName = string.IsNullOrWhiteSpace(language)
                            ? Resources.UnknownLanguageCode
                            : language;
                    }
                    else
                    {
                        DisplayedLanguageName = string.Empty;
                    }
                }
            }
        }

        public bool LanguageCodeNotBlank => EnteredLanguageCode?.Trim().Length > 0;

        public string DisplayedLanguageName
        {
            get
            {
                // If no name is stored but a code is, the name is looked up when read; an unknown
                // code stores an empty string.
                if (string.IsNullOrWhiteSpace(_displayedLanguageName) &&
                    !string.IsNullOrWhiteSpace(EnteredLanguageCode))
                {
                    _displayedLanguageName = LanguageHelper.GetDisplayNameFromLanguageCode(EnteredLanguageCode);
                }

                return _displayedLanguageName;
            }

            set => SetProperty(ref _displayedLanguageName, value);
        }

        public string LanguageListSelection
        {
            get
            {
                // When nothing is selected yet, the selection is seeded from the current code so
                // the list opens on the matching language.
                if (string.IsNullOrWhiteSpace(_languageListSelection))
                {
                    _languageListSelection = LanguageHelper.GetDisplayNameFromLanguageCode(EnteredLanguageCode);
                }
                return _languageListSelection;
            }
            set => SetProperty(ref _languageListSelection, value);
        }

        public ObservableCollection<string> DisplayNames
        {
            get => _displayNames;
            set => SetProperty(ref _displayNames, value);
        }

        public ICommand LanguageSelectionChangedCommand
        {
            get
            {
                return _languageSelectionChangedCommand ?? (_languageSelectionChangedCommand = 
                    new RelayCommand(() =>
                    {
                        // The code is copied to a local because a property cannot be passed by
                        // ref.
                        var lc = EnteredLanguageCode;
                        // The code changes only when the selected name maps to a different code
                        // ignoring case, so the user's own casing is kept.
                        LanguageHelper.UpdateLanguageCodeFromDisplayNameIfDifferent(ref lc, LanguageListSelection);
                        // Assigning through the setter refreshes the displayed name as well.
                        EnteredLanguageCode = lc;
                        return;
                    }));
            }
        }

        private ICommand _languageSelectionChangedCommand;

        public ICommand LanguageCodeChangedCommand
        {
            get
            {
                return _languageCodeChangedCommand ?? (_languageCodeChangedCommand = 
                    new RelayCommand(() =>
                    {
                        // After the code is edited, the list moves to the matching display name,
                        // or to an empty selection when none matches.
                        LanguageListSelection = LanguageHelper.GetDisplayNameFromLanguageCode(EnteredLanguageCode);
                        return;
                    }));
            }
        }

        private ICommand _languageCodeChangedCommand;
    }
}
