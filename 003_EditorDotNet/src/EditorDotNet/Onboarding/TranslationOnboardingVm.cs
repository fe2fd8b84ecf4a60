/*
 * View model for a translation onboarding panel that tracks whether the panel is open, which tab
 * it shows and whether the translate toggle button is checked. The translate command either hands
 * off to the translation controller or opens the panel, depending on whether the editor state
 * reports a snagx file selected. Closing the panel returns it to the Main tab so it reopens there.
 * Tutorial video paths are relative paths prefixed with the current UI culture name.
 */
using System.Threading;
using EditorDotNet.Translation;
using EditorDotNet.Utils;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using static TechSmith.DependencyInjection.Dependency;

namespace EditorDotNet.Onboarding
{
    internal sealed class TranslationOnboardingVm : ViewModelBase
    {
        private readonly EditorStateManager _editorState;
        private readonly ITranslationController _controller;
        private TranslationOnboardingTab _currentTab;
        private bool _isTranslateButtonChecked;
        private bool _isOpen;


        public TranslationOnboardingVm(EditorStateManager editorState, ITranslationController controller)
        {
            _editorState = editorState;
            _controller = controller;
        }

        /// <summary>
        /// The folder comes from the UI thread culture name, so "en-US" gives
        /// "en-US\ExtractTutorial.mp4"; the import path below is built the same way.
        /// </summary>
        public string GetExtractTutorialVideoFilePath => $"{Thread.CurrentThread.CurrentUICulture.Name}\\ExtractTutorial.mp4";
        public string GetImportTutorialVideoFilePath => $"{Thread.CurrentThread.CurrentUICulture.Name}\\ImportTutorial.mp4";
        public TranslationOnboardingTab CurrentTab
        {
            get => _currentTab;
            set => SetProperty(ref _currentTab, value);
        }

        public bool IsTranslateButtonChecked
        {
            get => _isTranslateButtonChecked;
            set => SetProperty(ref _isTranslateButtonChecked, value);
        }

        public bool IsOpen
        {
            get => _isOpen;
            set
            {
                // The tab resets only when SetProperty reports a change and the new value is
                // false, so closing the panel again does not touch the tab.
                if (SetProperty(ref _isOpen, value) && value == false)
                {
                    CurrentTab = TranslationOnboardingTab.Main;
                }
                // This runs on every assignment, even an unchanged one, so the toggle button
                // always mirrors the open state.
                IsTranslateButtonChecked = IsOpen;
            }
        }

        public RelayCommand<TranslationOnboardingTab> ChangeTabCommand
        {
            get
            {
                return _changeTabCommand ?? (_changeTabCommand =
                    new RelayCommand<TranslationOnboardingTab>(newTab => CurrentTab = newTab));
            }
        }

        private RelayCommand<TranslationOnboardingTab> _changeTabCommand;

        public RelayCommand TranslateItemsCommand
        {
            get
            {
                return _translateItemsCommand ??
                       (_translateItemsCommand = new RelayCommand(() =>
                        {
                            // With no snagx file selected there is nothing to translate, so the
                            // onboarding panel is shown instead.
                            if (_editorState.AnySnagxFileSelected)
                            {
                                _controller.TranslateItems();
                            }
                            else
                            {
                                IsOpen = true;
                            }
                        }));
            }
        }

        private RelayCommand _translateItemsCommand;
    }
}
