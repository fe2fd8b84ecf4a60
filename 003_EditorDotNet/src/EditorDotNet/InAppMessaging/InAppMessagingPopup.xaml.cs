/*
 * Shows a popup view model in a window and ties their lifetimes together. Setting the view model's
 * IsVisible to false closes the window, and closing the window by any means sets IsVisible back to
 * false.
 */
using System.ComponentModel;
using System.Windows;

namespace EditorDotNet.InAppMessaging
{
    /// <summary>The in-app message popup window: shows the message's page; closes when its view model is hidden.</summary>
    public partial class InAppMessagingPopup : Window
    {
        private readonly InAppMessagingPopupViewModel _viewModel;

        public InAppMessagingPopup(InAppMessagingPopupViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;
            InitializeComponent();
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            Closed += (s, e) =>
            {
                // The handler is removed before IsVisible is cleared, so the resulting change
                // notification does not call Close again on a window that is already closing.
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                _viewModel.IsVisible = false;
            };
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(InAppMessagingPopupViewModel.IsVisible) && !_viewModel.IsVisible)
            {
                Close();
            }
        }
    }
}
