// Stand-in for the maker's WPFCommonControls.AttachedBehaviors.EscapeClosesPopupBehavior (library not available):
// attached IsEnabled on a Popup; the open popup that has it is the "active" one, which Escape (or CloseActivePopup) closes.
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace WPFCommonControls.AttachedBehaviors
{
    public static class EscapeClosesPopupBehavior
    {
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.RegisterAttached(
            "IsEnabled", typeof(bool), typeof(EscapeClosesPopupBehavior), new PropertyMetadata(false, OnIsEnabledChanged));

        private static Popup _activePopup;

        public static bool GetIsEnabled(DependencyObject d) => (bool)d.GetValue(IsEnabledProperty);

        public static void SetIsEnabled(DependencyObject d, bool value) => d.SetValue(IsEnabledProperty, value);

        /// <summary>Closes the popup most recently opened with this behaviour, if it is still open; true when there was one.</summary>
        public static bool CloseActivePopup()
        {
            if (_activePopup == null)
            {
                return false;
            }

            _activePopup.IsOpen = false;
            _activePopup = null;
            return true;
        }

        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is Popup popup))
            {
                return;
            }

            popup.Opened -= OnOpened;
            popup.Closed -= OnClosed;
            popup.PreviewKeyDown -= OnPreviewKeyDown;
            if ((bool)e.NewValue)
            {
                popup.Opened += OnOpened;
                popup.Closed += OnClosed;
                popup.PreviewKeyDown += OnPreviewKeyDown;
            }
        }

        private static void OnOpened(object sender, System.EventArgs e) => _activePopup = (Popup)sender;

        private static void OnClosed(object sender, System.EventArgs e)
        {
            if (ReferenceEquals(_activePopup, sender))
            {
                _activePopup = null;
            }
        }

        private static void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                ((Popup)sender).IsOpen = false;
                e.Handled = true;
            }
        }
    }
}
