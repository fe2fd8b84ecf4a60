using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using EditorDotNet.SidePanel;
using EditorDotNet.Utils;
using SnagitCommonDotNet.Controls;
using SnagitCommonDotNet.EnhancedTooltip;
using SnagitCommonDotNet.Outputs;
using static TechSmith.DependencyInjection.Dependency;

namespace EditorDotNet.Share.Controls
{
    /// <summary>
    /// Interaction logic for ShareControls.xaml
    /// </summary>
    public partial class ShareControls : UserControl
    {
        /// <summary>
        /// Resolved at field initialisation, so both services must be registered before the control
        /// is constructed.
        /// </summary>
        private readonly IOutputManager _outputManager = DependencyContainer.Resolve<IOutputManager>();
        private readonly ISidePanelInterop _sidePanelInterop = DependencyContainer.Resolve<ISidePanelInterop>();

        // Set when the share popup is opened by pressing enter or space on the dropdown button.
        // Used by SharePopup_Opened to know whether to move focus into the popup.
        private bool _sharePopupOpenedFromKeyboard;

        public ShareControls()
        {
            InitializeComponent();

            SharePopup.CustomPopupPlacementCallback += SharePopupCustomPlacementCallback;
            SharePopup.Opened += SharePopup_Opened;
            // The tooltip is attached on layout, once the button has a width; the handler then
            // unsubscribes itself.
            ShareLinkButton.LayoutUpdated += OnShareControlsLayoutUpdated;

            ShareLinkDropdownButton.PreviewKeyDown += ShareDropdownButton_PreviewKeyDown;
            NoShareLinkDropdownButton.PreviewKeyDown += ShareDropdownButton_PreviewKeyDown;

            // The initial state is set before subscribing; later changes arrive through
            // PropertyChanged.
            RefreshShareLink();
            _outputManager.ViewModel.PropertyChanged += OnOutputsViewModelPropertyChanged;
        }

        private void ShareDropdownButton_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Space)
            {
                // The dropdown button is a ToggleButton, so enter and space open/close the popup without
                // moving focus into it. Set a flag so we can move focus once the popup has finished opening.
                _sharePopupOpenedFromKeyboard = true;
            }
            else if (e.Key == Key.Tab && Keyboard.Modifiers == ModifierKeys.None && !SharePopup.IsOpen)
            {
                // Popup is closed: Tab should move focus to the next side panel element.
                MoveFocusToSidePanel();
                // With the popup closed, the default Tab navigation is suppressed so focus goes
                // only to the side panel. With it open, Tab is left to WPF.
                e.Handled = true;
            }
        }

        private void SharePopup_Opened(object sender, EventArgs e)
        {
            if (!_sharePopupOpenedFromKeyboard)
            {
                return;
            }

            // The flag is reset first, so a later open by mouse does not move focus.
            _sharePopupOpenedFromKeyboard = false;

            // Defer focus move to after WPF finishes opening the popup, since the popup's
            // visual tree (and its focusable children) may not be ready yet when Opened fires.
            Dispatcher.BeginInvoke(new Action(FocusFirstElementInSharePopup));
        }

        private void FocusFirstElementInSharePopup()
        {
            SharePopup.Child?.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }

        private void MoveFocusToSidePanel()
        {
            _sidePanelInterop.SetFocus();
        }

        private void RefreshShareLink()
        {
            if (_outputManager.ViewModel.ShareLinkOutput != null)
            {
                ShareLinkControls.Visibility = ShareLinkSharePopupHeader.Visibility = Visibility.Visible;
                NoShareLinkControls.Visibility = Visibility.Collapsed;
                // The popup is anchored to whichever dropdown button is visible.
                SharePopup.PlacementTarget = ShareLinkDropdownButton;
            }
            else
            {
                ShareLinkControls.Visibility = ShareLinkSharePopupHeader.Visibility = Visibility.Collapsed;
                NoShareLinkControls.Visibility = Visibility.Visible;
                SharePopup.PlacementTarget = NoShareLinkDropdownButton;
            }
        }

        private void OnOutputsViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Other property changes are ignored.
                case nameof(_outputManager.ViewModel.ShareLinkOutput):
                    RefreshShareLink();
                    break;
            }
        }

        private void OnShareControlsLayoutUpdated(object sender, EventArgs e)
        {
            double buttonWidth = ShareLinkButton.ActualWidth;
            // Zero or NaN width means the button has not been laid out yet, so the handler waits
            // for a later layout pass.
            if (buttonWidth <= 0 || Double.IsNaN(buttonWidth))
            {
                return;
            }

            ShareLinkButton.LayoutUpdated -= OnShareControlsLayoutUpdated;

            // The horizontal offset is mirrored when menus drop right-aligned.
            double offsetX = SystemParameters.MenuDropAlignment ? 110 : -110;
            double offsetY = -110;
            var contentUri = EnhancedTooltipLoader.BuildContentUri("share-link", null);
            EnhancedTooltipLoader.AddToControl(ShareLinkButton, ControlOrientation.Left, contentUri, this, offsetX, offsetY);
        }

        private static CustomPopupPlacement[] SharePopupCustomPlacementCallback(Size popupsize, Size targetsize, Point offset)
        {
            var yOffset = targetsize.Height + offset.Y;
            // Places the popup below the target with its right edge 3 DIPs left of the target's
            // right edge. For example, a target 120 wide and a popup 300 wide with zero offset
            // give x = 120 - 300 - 3 = -183.
            var xOffset = targetsize.Width - popupsize.Width - 3 + offset.X;

            var placement = new CustomPopupPlacement(new Point(xOffset, yOffset), PopupPrimaryAxis.Vertical);
            return new[] { placement };
        }
    }
}
