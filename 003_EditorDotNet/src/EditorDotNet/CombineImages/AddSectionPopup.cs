/*
 * Shows a popup that lists the template's layout sections this build supports and, when one is
 * picked, asks the controller to add that section for the clicked section. The constructor parses
 * and filters the sections, builds the view model and floaty, and reads the saved layout settings
 * for the user name. Show does nothing until SetFloatyParentPanel has supplied the static parent
 * panel. Show subscribes the selection, loaded and closed handlers, and both selection and closing
 * lead into Hide, which removes them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EditorDotNet.CombineImages.ViewModels;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonControls.ExtensionMethods.GeneralExtensionMethods;

namespace EditorDotNet.CombineImages
{
    public class AddSectionPopup : IAddSectionPopup
    {
        /// <summary>
        /// Static, so one panel serves every instance, and popup hosts are added to its children.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Reliability",
            "CA2213:DisposableFieldsShouldBeDisposed",
            Justification = "Popup is disposed when ExtenalAppWindow is disposed")]
        private static Panel _parentPanel;
        private EditorDotNet.Utils.NonTopmostPopupInMfcWindow _popupHostingWindow;
        private readonly AddSectionPopupFloaty _addSectionFloaty;
        private readonly AddSectionPopupVm _addSectionVm;
        private readonly Guid _sourceSectionID;
        private readonly ICombineImagesController _controller;
        private readonly string _userName;
        private readonly DropZoneImageScaleType _dropZoneImageScale;
        private Point _popupLocation = new Point(0, 0);

        public AddSectionPopup(
            string templateJsonText,
            string clickedSectionID,
            ICombineImagesController controller,
            SnagitCommonDotNet.Utilities.ISettingsSerializer<CombineImagesLayoutParameters> serializer
        )
        {
            var manager = new TemplateDetailManager();
            var detail = manager.LoadFromJsonText(templateJsonText);
            // A section is kept if it has no minimum version or its minimum is no newer than the
            // supported maximum; if no detail is parsed, the view model receives null.
            var filteredSections = detail?.Sections
                .Where(s => s.MinRequiredVersion == null || s.MinRequiredVersion <= TemplateVersions.MaxSupportedLayoutSectionVersion)
                .ToObservableCollection();

            _addSectionVm = new AddSectionPopupVm(filteredSections);
            _addSectionFloaty = new AddSectionPopupFloaty
            {
                DataContext = _addSectionVm
            };

            // If parsing fails, the ID stays Guid.Empty, which later stops OnSectionSelected from
            // calling the controller.
            Guid.TryParse(clickedSectionID, out _sourceSectionID);
            _controller = controller;

            var savedParams = serializer.MigrateAndDeserialize(CombineImagesLayoutParameters.CombineJsonFileName);
            bool paramsAreValid = savedParams?.IsValid() ?? false;
            // Uses the OS account name when settings are missing, invalid, or hold a null user
            // name.
            _userName = (paramsAreValid ? savedParams.UserName : null) ?? System.Environment.UserName;
            _dropZoneImageScale = (DropZoneImageScaleType)(paramsAreValid ? savedParams.DropZoneImageScale : DropZoneImageScaleType.FillEntireDropZone);
        }

        public static void SetFloatyParentPanel(Panel panel)
        {
            _parentPanel = panel;
        }

        public void Show(int x, int y)
        {
            if (_parentPanel == null)
            {
                return;
            }

            _popupLocation.X = x;
            _popupLocation.Y = y;

            // Hide drops the handlers and host from any earlier Show, so the subscriptions below
            // are not doubled; because it clears the host field, a new host is built here on each
            // call.
            Hide();

            _addSectionVm.SectionSelected += OnSectionSelected;
            _addSectionFloaty.Loaded += OnHintPopupLoaded;
            if (_popupHostingWindow == null)
            {
                _popupHostingWindow = new EditorDotNet.Utils.NonTopmostPopupInMfcWindow
                {
                    Child = _addSectionFloaty,
                    AllowsTransparency = true,
                    Placement = PlacementMode.Absolute,
                    DataContext = null,
                };
                Interaction.GetBehaviors(_popupHostingWindow).Add(
                    new PopupStaysOpenOnClickBehavior { PopupShouldStayOpen = false });

                _parentPanel.Children.Add(_popupHostingWindow);
            }

            _popupHostingWindow.Closed += OnPopupClosed;
            _popupHostingWindow.IsOpen = true;
        }

        private void OnSectionSelected(object sender, EventArgs e)
        {
            Guid selectedSectionType = _addSectionVm.SelectedSectionID;
            // Both IDs must be set; they are passed as brace-wrapped GUID strings ("B" format).
            if (_sourceSectionID != Guid.Empty && selectedSectionType != Guid.Empty)
            {
                _controller.AddSection(
                    _sourceSectionID.ToString("B"),
                    selectedSectionType.ToString("B"),
                    _userName);
            }

            // Closes whether or not a section was added.
            Hide();
        }

        private void OnPopupClosed(object sender, EventArgs e)
        {
            // Covers the popup closing without a selection, so handlers and host are still
            // released.
            Hide();
        }

        private void OnHintPopupLoaded(object sender, RoutedEventArgs e)
        {
            // Measuring with unbounded size and arranging at the desired size gives ActualHeight a
            // value before the offsets use it.
            _addSectionFloaty.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            _addSectionFloaty.Arrange(new Rect(0, 0, _addSectionFloaty.DesiredSize.Width, _addSectionFloaty.DesiredSize.Height));
            _popupHostingWindow.PlacementRectangle = new Rect(_popupLocation, _popupLocation);
            _popupHostingWindow.HorizontalOffset = 16;

            // Example: a panel 600 high and a floaty 200 high give a vertical offset of 600 - 100
            // = 500.
            var height = _parentPanel.ActualHeight;
            var floatyMidHeight = _addSectionFloaty.ActualHeight / 2;
            _popupHostingWindow.VerticalOffset = height - floatyMidHeight;
        }

        public void Hide()
        {
            _addSectionVm.SectionSelected -= OnSectionSelected;
            _addSectionFloaty.Loaded -= OnHintPopupLoaded;

            if (_popupHostingWindow != null)
            {
                // Closed is unhooked before IsOpen is cleared, so closing here does not re-enter
                // Hide through OnPopupClosed.
                _popupHostingWindow.Closed -= OnPopupClosed;
                _popupHostingWindow.IsOpen = false;
                // Clearing Child frees the floaty, so the next host built in Show can take it as
                // its child.
                _popupHostingWindow.Child = null;
                _popupHostingWindow = null;
            }
        }
    }
}
