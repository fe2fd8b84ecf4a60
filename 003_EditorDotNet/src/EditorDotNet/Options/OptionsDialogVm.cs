using System;
using System.Windows.Controls;
using SnagitCommonDotNet.Controls;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.Options
{
    /// <summary>
    /// The editor's options dialog: opens on a tab with a copy of the host's current options; applying gives the
    /// changed options (and a change of language) back to the host.
    /// </summary>
    public sealed class OptionsDialogVm : ViewModelBase
    {
        private readonly IEditorOptionsController _controller;
        private readonly IParentWindowWrapper _parentWindow;
        private EditorOptions _options = new EditorOptions();
        private EditorOptionsTab _selectedTab;
        private bool _isOpen;
        private RelayCommand<EditorOptionsTab> _showOptionsCommand;
        private RelayCommand _applyCommand;

        public OptionsDialogVm(IEditorOptionsController controller, IParentWindowWrapper parentWindow)
        {
            _controller = controller;
            _parentWindow = parentWindow;
        }

        public EditorOptions Options
        {
            get => _options;
            private set => SetProperty(ref _options, value);
        }

        public EditorOptionsTab SelectedTab
        {
            get => _selectedTab;
            set => SetProperty(ref _selectedTab, value);
        }

        public int SelectedTabIndex
        {
            get => (int)SelectedTab;
            set => SelectedTab = (EditorOptionsTab)value;
        }

        public bool IsOpen
        {
            get => _isOpen;
            private set => SetProperty(ref _isOpen, value);
        }

        /// <summary>Raised when the dialog should be shown (the view opens it); without a listener the dialog window opens.</summary>
        public event EventHandler ShowRequested;

        public RelayCommand<EditorOptionsTab> ShowOptionsCommand =>
            _showOptionsCommand ?? (_showOptionsCommand = new RelayCommand<EditorOptionsTab>(ShowOptions));

        public RelayCommand ApplyCommand => _applyCommand ?? (_applyCommand = new RelayCommand(Apply, () => IsOpen));

        public void ShowOptions(EditorOptionsTab tab)
        {
            Options = (_controller.GetCurrentOptions() ?? EditorOptions.Current).Clone();
            SelectedTab = tab;
            OnPropertyChanged(nameof(SelectedTabIndex));
            IsOpen = true;
            if (ShowRequested != null)
            {
                ShowRequested(this, EventArgs.Empty);
            }
            else
            {
                ShowDialog();
            }
        }

        /// <summary>Gives the edited options to the host; a new language restarts the application.</summary>
        public void Apply()
        {
            var before = EditorOptions.Current;
            _controller.SetEditorOptions(Options);
            EditorOptions.SetOptions(Options.Clone());
            if (!string.IsNullOrEmpty(Options.ApplicationLanguage) && Options.ApplicationLanguage != before.ApplicationLanguage)
            {
                _controller.OnChangeApplicationLanguage(Options.ApplicationLanguage);
            }

            if (Options.TrackOnboarding != before.TrackOnboarding)
            {
                _controller.OnTrackOnboardingOptOut(Options.TrackOnboarding);
            }

            IsOpen = false;
        }

        private void ShowDialog()
        {
            var tabs = new TabControl();
            tabs.Items.Add(new GeneralOptionsTabItem());
            tabs.Items.Add(new EditorOptionsTabItem());
            tabs.Items.Add(new AdvancedOptionsTabItem());
            tabs.Items.Add(new ExperimentsOptionsTabItem());
            tabs.SelectedIndex = SelectedTab == EditorOptionsTab.Editor ? 1
                : SelectedTab == EditorOptionsTab.Advanced ? 2
                : SelectedTab == EditorOptionsTab.Experiments ? 3 : 0;

            var okButton = new Button { Content = "OK", IsDefault = true };
            var cancelButton = new Button { Content = "Cancel", IsCancel = true };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = System.Windows.HorizontalAlignment.Right };
            buttons.Children.Add(okButton);
            buttons.Children.Add(cancelButton);
            var content = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            content.Children.Add(buttons);
            content.Children.Add(tabs);

            var window = new CommonWindow { Title = "Options", Content = content, DataContext = this, Width = 560, Height = 480 };
            if (window.ShowDialog(_parentWindow.Handle) == true)
            {
                Apply();
            }

            IsOpen = false;
        }
    }
}
