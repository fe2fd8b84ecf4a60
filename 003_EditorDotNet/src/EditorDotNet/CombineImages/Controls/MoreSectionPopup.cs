/*
 * Shows a MoreSectionPopupControl, bound to a MoreSectionPopupVm for one section, in a popup
 * window hosted inside a shared parent panel. Show clears any previous popup, builds a new host
 * window, adds it to the panel, opens it, and positions it once the content has loaded. Hide
 * unhooks every handler and drops the host, and the host's Closed event routes back into Hide. The
 * parent panel is static and shared by all instances, so SetFloatyParentPanel must be called
 * before Show, or Show does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.AttachedBehaviors;
using EditorDotNet.Utils;
using EditorDotNet.CombineImages.Behaviors;
using EditorDotNet.CombineImages.ViewModels;

namespace EditorDotNet.CombineImages.Controls
{
    public class MoreSectionPopup
    {
        /// <summary>
        /// One panel shared by every instance; it receives each popup host and its height drives
        /// vertical placement.
        /// </summary>
        private static Panel _parentPanel;
        private readonly MoreSectionPopupControl _moreSectionPopupControl;
        private NonTopmostPopupInMfcWindow _popupHostingWindow;
        /// <summary>
        /// Screen coordinates from the latest Show call, read later in OnHintPopupLoaded when the
        /// popup is positioned.
        /// </summary>
        private Point _popupLocation = new Point(0.0, 0.0);

        public MoreSectionPopup(string sourceSectionId, ITemplateSectionController controller)
        {
            _moreSectionPopupControl = new MoreSectionPopupControl {DataContext = new MoreSectionPopupVm(sourceSectionId, controller)};
        }

        public static void SetFloatyParentPanel(Panel panel)
        {
            _parentPanel = panel;
        }

        public void Show(int x, int y)
        {
            if (_parentPanel == null)
                return;

            _popupLocation.X = x;
            _popupLocation.Y = y;

            // Hide runs first to remove handlers and the previous host, so repeated Show calls
            // never subscribe the same handler twice.
            Hide();

            _moreSectionPopupControl.Loaded += OnHintPopupLoaded;

            // Hide always nulls the host, so in practice this builds a new host window on every
            // Show.
            if (_popupHostingWindow == null)
            {
                _popupHostingWindow = new NonTopmostPopupInMfcWindow
                {
                    Child = _moreSectionPopupControl,
                    AllowsTransparency = true,
                    Placement = PlacementMode.Absolute,
                    DataContext = null
                };
                Interaction.GetBehaviors(_popupHostingWindow)?.Add(new PopupStaysOpenOnClickBehavior { PopupShouldStayOpen = false});

                _parentPanel.Children.Add(_popupHostingWindow);
            }

            // Closing the popup by any route calls Hide, which leaves the instance ready for the
            // next Show.
            _popupHostingWindow.Closed += OnPopupClosed;
            _popupHostingWindow.IsOpen = true;

            // Once the popup content becomes visible, its first button takes keyboard focus.
            _moreSectionPopupControl.FirstButton.IsVisibleChanged += ButtonIsVisibleChanged;
        }

        public void Hide()
        {
            _moreSectionPopupControl.Loaded -= OnHintPopupLoaded;
            _moreSectionPopupControl.FirstButton.IsVisibleChanged -= ButtonIsVisibleChanged;

            if (_popupHostingWindow == null)
                return;

            _popupHostingWindow.Closed -= OnPopupClosed;
            _popupHostingWindow.IsOpen = false;
            // Detaching the child lets the same control be given to the next host window, since a
            // WPF element can have only one parent.
            _popupHostingWindow.Child = null;
            _popupHostingWindow = null;
        }

        private void OnHintPopupLoaded(object sender, RoutedEventArgs e)
        {
            // The control is measured with unlimited space and then arranged at its desired size,
            // so ActualHeight is valid before it is used below.
            _moreSectionPopupControl.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            _moreSectionPopupControl.Arrange(new Rect(0.0, 0.0, _moreSectionPopupControl.DesiredSize.Width, _moreSectionPopupControl.DesiredSize.Height));

            if (_popupHostingWindow == null)
                return;

            // The placement rectangle has zero size, which anchors the popup at the requested
            // point, and the popup is shifted 29 units to the right.
            _popupHostingWindow.PlacementRectangle = new Rect(_popupLocation, _popupLocation);
            _popupHostingWindow.HorizontalOffset = 29.0;

            if (_parentPanel == null) 
                return;

            var parentPanelHeight = _parentPanel.ActualHeight;
            var popupHalfHeight = _moreSectionPopupControl.ActualHeight / 2;
            // Example: a parent panel 600 high and a popup 200 high give a vertical offset of 600
            // - 100 = 500.
            _popupHostingWindow.VerticalOffset = parentPanelHeight - popupHalfHeight;
        }

        private void OnPopupClosed(object sender, EventArgs e)
        {
            Hide();
        }

        private void ButtonIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is Button button && button.IsVisible)
            {
                button.Focus();
            }
        }
    }
}
