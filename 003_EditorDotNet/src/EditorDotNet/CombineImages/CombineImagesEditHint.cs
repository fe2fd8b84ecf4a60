/*
 * Shows a one-time hint popup centered above a screen point by hosting a
 * CombineImagesEditHintPopup in a NonTopmostPopupInMfcWindow that is added to a panel shared by
 * every instance. Show first clears any earlier popup through Hide, then wires handlers and opens
 * the window. The Loaded handler sizes and positions the content. The "Got it" click records in
 * the registry that the hint was seen and tears everything down through Hide.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using SnagitCommonDotNet.Registry;
using WPFCommonControls.AttachedBehaviors;

namespace EditorDotNet.CombineImages
{
    /// <summary>
    /// Displays a popup to announce new functionality (dragging steps and descriptions)
    /// for Combine Images. The edit hint is displayed only one time.
    /// </summary>
    public class CombineImagesEditHint : ICombineImagesEditHint
    {
        /// <summary>
        /// Static, so the one panel set through SetFloatyParentPanel serves every instance; until
        /// it is set, Show returns without doing anything.
        /// </summary>
        private static Panel _parentPanel;
        public static void SetFloatyParentPanel(Panel panel)
        {
            _parentPanel = panel;
        }

        private readonly CombineImagesEditHintPopup _hintPopup = new CombineImagesEditHintPopup();
        private EditorDotNet.Utils.NonTopmostPopupInMfcWindow _popupHostingWindow;

        //Point relative to the screen at which to display the popup.
        private Point _popupLocation = new Point(0, 0);

        private readonly IRegistryConfig _registryConfig;

		public CombineImagesEditHint(IRegistryConfig registryConfig)
        {
            _registryConfig = registryConfig;
        }


        public void Show(int x, int y)
        {
            if (_parentPanel == null)
            {
                return;
            }

            //Remove existing edit hint popup.
            Hide();

            _popupLocation.X = x;
            _popupLocation.Y = y;

            // Handlers are attached on every Show and detached in Hide, so the Hide call above
            // keeps them from being attached twice.
            _hintPopup.Loaded += OnHintPopupLoaded;
            _hintPopup.GotItButtonClickEvent += OnGotItButtonClicked;

            //Create a window for hosting the edit hint popup.
            if (_popupHostingWindow == null && _hintPopup.Parent == null)
            {
                // Hide nulls both the window and its Child, so after any earlier Hide the popup
                // has no parent and a fresh hosting window is built here.
                _popupHostingWindow = new EditorDotNet.Utils.NonTopmostPopupInMfcWindow()
                {
                    Child = _hintPopup,
                    AllowsTransparency = true,
                    Placement = System.Windows.Controls.Primitives.PlacementMode.Absolute,
                    DataContext = null,
                };
                Interaction.GetBehaviors(_popupHostingWindow).Add(new PopupStaysOpenOnClickBehavior
                {
                    PopupShouldStayOpen = false,
                });
                _parentPanel.Children.Add(_popupHostingWindow);
            }

            _popupHostingWindow.Closed += OnPopupClosed;
            _popupHostingWindow.IsOpen = true;
        }

        private void OnPopupClosed(object sender, EventArgs e)
        {
            Hide();
        }

        private void OnHintPopupLoaded(object sender, RoutedEventArgs e)
        {
            //Let the popup decide how big it wants to be.
            _hintPopup.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            // Measuring with unbounded space and then arranging makes ActualWidth and ActualHeight
            // valid before the offsets below read them.
            _hintPopup.Arrange(new Rect(0, 0, _hintPopup.DesiredSize.Width, _hintPopup.DesiredSize.Height));

            //Position the popup.
            _popupHostingWindow.PlacementRectangle = new Rect(_popupLocation, _popupLocation);
            // The offsets center the content horizontally on the point and put its bottom edge on
            // it: for content 200 by 80 at (500, 300), the top-left lands at (400, 220).
            _popupHostingWindow.HorizontalOffset = -_hintPopup.ActualWidth / 2;
            _popupHostingWindow.VerticalOffset = -_hintPopup.ActualHeight;
        }

        /// <summary>
        /// Convert.ToInt32(true) is 1, which is written to the registry item before the popup
        /// closes.
        /// </summary>
        private void OnGotItButtonClicked(object sender, EventArgs e)
        {
            //Remember that the user has seen the edit hint.
            _registryConfig.SetValue(IntItem.CombineImagesEditHintDisplayValue, Convert.ToInt32(true));
            Hide();
        }

        public void Hide()
        {
            _hintPopup.Loaded -= OnHintPopupLoaded;
            _hintPopup.GotItButtonClickEvent -= OnGotItButtonClicked;

            if (_popupHostingWindow != null)
            {
                // The Closed handler is removed before IsOpen is set to false, so closing here
                // does not re-enter Hide through OnPopupClosed.
                _popupHostingWindow.Closed -= OnPopupClosed;
                _popupHostingWindow.IsOpen = false;
                // Clearing Child detaches the shared _hintPopup so that a later Show can host it
                // in a new window.
                _popupHostingWindow.Child = null;
                _parentPanel.Children.Remove(_popupHostingWindow);
                _popupHostingWindow = null;
            }
        }
    }
}
