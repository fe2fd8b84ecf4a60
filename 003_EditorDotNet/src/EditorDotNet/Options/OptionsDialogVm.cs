/*
 * Runs an options dialog that edits a clone of the host's current options. ShowOptions takes a
 * snapshot, selects a tab, and either raises ShowRequested or builds and shows a window itself.
 * Apply sends the edited copy to the host and replaces EditorOptions.Current with another copy. It
 * then compares against the snapshot to report language or onboarding-tracking changes, and clears
 * IsOpen, which closes the self-built window.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SnagitCommonDotNet.Controls;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Outputs.Options;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using static TechSmith.DependencyInjection.Dependency;

namespace EditorDotNet.Options
{
    /// <summary>
    /// The editor's options dialog: opens on a tab with a copy of the host's current options; applying gives the
    /// changed options (and a change of language) back to the host.
    /// </summary>
    public sealed class OptionsDialogVm : ViewModelBase
    {
        /// <summary>The dialog's tabs in order; no option belongs to Library or Experiments, which open on General.</summary>
        private static readonly EditorOptionsTab[] Tabs =
            { EditorOptionsTab.General, EditorOptionsTab.Editor, EditorOptionsTab.Outputs, EditorOptionsTab.Advanced };

        private readonly IEditorOptionsController _controller;
        private readonly IParentWindowWrapper _parentWindow;
        private EditorOptions _options = new EditorOptions();
        /// <summary>
        /// The snapshot taken by ShowOptions, which is never edited; Apply compares against it to
        /// detect changes.
        /// </summary>
        private EditorOptions _opened = new EditorOptions();
        private EditorOptionsTab _selectedTab;
        private bool _isOpen;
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
            // Array.IndexOf gives -1 for a tab missing from Tabs, and Math.Max maps that to 0.
            get => Math.Max(0, Array.IndexOf(Tabs, SelectedTab));
            // A negative index, which a WPF selector reports when nothing is selected, keeps the
            // current tab.
            set => SelectedTab = value >= 0 ? Tabs[value] : SelectedTab;
        }

        public bool IsOpen
        {
            get => _isOpen;
            private set => SetProperty(ref _isOpen, value);
        }

        /// <summary>Raised when the dialog should be shown (the view opens it); without a listener the dialog window opens.</summary>
        public event EventHandler ShowRequested;

        public RelayCommand ApplyCommand => _applyCommand ?? (_applyCommand = new RelayCommand(Apply, () => IsOpen));

        public void ShowOptions(EditorOptionsTab tab)
        {
            // A null from the host falls back to the last options the host sent. Because the
            // dialog edits a clone, closing without Apply leaves the snapshot and Current
            // untouched.
            _opened = _controller.GetCurrentOptions() ?? EditorOptions.Current;
            Options = _opened.Clone();
            SelectedTab = tab;
            // SelectedTabIndex is computed from SelectedTab, so its change is raised by hand for
            // the bound TabControl.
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
            var before = _opened;
            _controller.SetEditorOptions(Options);
            // Current gets its own clone, so later edits to Options in the dialog do not reach it.
            EditorOptions.SetOptions(Options.Clone());
            // For example, opening with "en-US" and applying "de-DE" calls
            // OnChangeApplicationLanguage("de-DE"). An empty or unchanged language makes no call.
            if (!string.IsNullOrEmpty(Options.ApplicationLanguage) && Options.ApplicationLanguage != before.ApplicationLanguage)
            {
                _controller.OnChangeApplicationLanguage(Options.ApplicationLanguage);
            }

            if (Options.TrackOnboarding != before.TrackOnboarding)
            {
                _controller.OnTrackOnboardingOptOut(Options.TrackOnboarding);
            }

            // Clearing IsOpen fires the handler in ShowDialog, which commits the output options
            // and closes the window.
            IsOpen = false;
        }

        private void ShowDialog()
        {
            var outputs = DependencyContainer.Resolve<IOutputManager>();
            // Output options are refreshed before the tabs are built; the matching commit runs
            // only when Apply clears IsOpen.
            outputs.RefreshRegistryOutputOptions();
            var tabs = new TabControl();
            tabs.Items.Add(new GeneralOptionsTabItem());
            tabs.Items.Add(new EditorOptionsTabItem());
            tabs.Items.Add(new TabItem { Header = "Outputs", Content = new OutputOptionsControl() });
            tabs.Items.Add(new AdvancedOptionsTabItem());
            // The binding resolves against the window's DataContext, this view model, so tab
            // changes in either direction go through SelectedTabIndex.
            tabs.SetBinding(Selector.SelectedIndexProperty, nameof(SelectedTabIndex));

            var okButton = new Button { Content = "OK", IsDefault = true, Command = ApplyCommand };
            // Cancel has no command, so it never runs Apply, and neither the host options nor the
            // output options change.
            var cancelButton = new Button { Content = "Cancel", IsCancel = true };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = System.Windows.HorizontalAlignment.Right };
            buttons.Children.Add(okButton);
            buttons.Children.Add(cancelButton);
            var content = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            content.Children.Add(buttons);
            content.Children.Add(tabs);

            var window = new CommonWindow { Title = "Options", Content = content, DataContext = this, Width = 560, Height = 480 };
            PropertyChangedEventHandler closeWhenApplied = (s, e) =>
            {
                if (e.PropertyName == nameof(IsOpen) && !IsOpen)
                {
                    outputs.CommitRegistryOutputOptions();
                    window.Close();
                }
            };
            PropertyChanged += closeWhenApplied;
            window.ShowDialog(_parentWindow.Handle);
            // The handler is removed before IsOpen is cleared, so a window closed without Apply
            // does not commit the output options, while IsOpen still ends up false.
            PropertyChanged -= closeWhenApplied;
            IsOpen = false;
        }
    }
}
