using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EditorDotNet.CombineImages.ViewModels;
using EditorDotNet.Utils;
using Microsoft.Xaml.Behaviors;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Utilities;
using WPFCommonControls.ExtensionMethods;
using WPFCommonControls.AttachedBehaviors;
using Image = System.Windows.Controls.Image;

namespace EditorDotNet.CombineImages.Controls
{
    /// <summary>
    /// AddSectionPopup, handling popup creation and window hosting
    /// </summary>
    public class AddSectionPopup : IAddSectionPopup
    {
        #region Dependency

        private readonly AddSectionPopupFloaty _addSectionFloaty;
        private readonly AddSectionPopupVm _addSectionVm;
        private readonly ITemplateSectionController _controller;
        private readonly IFeatureSwitch _featureSwitch;
        private readonly string _userName;
        private readonly Guid _sourceSectionId;

        #endregion // Dependency

        #region Private

        /// <summary>
        /// Shared by every instance. Until SetFloatyParentPanel supplies a panel, Show returns
        /// without showing anything.
        /// </summary>
        private static Panel _parentPanel;
        private NonTopmostPopupInMfcWindow _popupHostingWindow;
        private Point _popupLocation = new Point(0, 0);
        private const string SectionTypeHeader = "SectionTypeHeader";
        private const string SectionTypeBody = "SectionTypeBody";
        private const string SectionTypeFooter = "SectionTypeFooter";

        #endregion // Private

        #region public

        /// <summary>
        /// Initializes a new instance of the AddSectionPopup class.
        /// </summary>
        /// <param name="templateJsonText">A JSON-formatted string containing template details, including all available sections.</param>
        /// <param name="clickedSectionId">The unique identifier of the section clicked to trigger adding a new section.</param>
        /// <param name="controller">The controller managing template and section operations.</param>
        /// <param name="serializer">The serializer used to deserialize combine images layout parameters, including the user name.</param>
        /// <param name="featureSwitch">The feature switch instance.</param>
        public AddSectionPopup(
          string templateJsonText,
          string clickedSectionId,
          ITemplateSectionController controller,
          ISettingsSerializer<CombineImagesLayoutParameters> serializer,
          IFeatureSwitch featureSwitch)
        {
            _featureSwitch = featureSwitch;

            // A null template or a null Sections list gives an empty collection, so the view model
            // always receives a list.
            TemplateDetailVm templateDetails = new TemplateDetailManager().LoadFromJsonText(templateJsonText);
            var sectionItems = GetFullSectionCollection(templateDetails) ?? new ObservableCollection<TemplateSectionVm>();

            _addSectionVm = new AddSectionPopupVm(sectionItems);
            _addSectionFloaty = new AddSectionPopupFloaty { DataContext = _addSectionVm };

            // An id that cannot be parsed leaves _sourceSectionId as Guid.Empty, and
            // OnSectionSelected then skips the controller call.
            Guid.TryParse(clickedSectionId, out _sourceSectionId);
            _controller = controller;
            var dialogParams = serializer.MigrateAndDeserialize("CombineDialogProperties.json");
            // Falls back to the login name when the settings file gives no result, fails IsValid,
            // or holds a null UserName.
            _userName = (dialogParams?.IsValid() == true ? dialogParams.UserName : null) ?? Environment.UserName;
        }

        /// <summary>
        /// Sets the parent panel for the AddSectionPopup floaty.
        /// </summary>
        /// <param name="panel">The parent panel to host the AddSectionPopup floaty.</param>
        public static void SetFloatyParentPanel(Panel panel)
        {
            _parentPanel = panel;
        }

        /// <summary>
        /// Shows the AddSectionPopup UI control, positioning it at the specified coordinates.
        /// </summary>
        /// <param name="x">The x-coordinate for the popup's position.</param>
        /// <param name="y">The y-coordinate for the popup's position.</param>
        public void Show(int x, int y)
        {
            // Check for null objects
            if (_parentPanel == null)
            {
                return;
            }
            // Kept for OnHintPopupLoaded, which places the popup once the floaty has been laid
            // out.
            _popupLocation.X = x;
            _popupLocation.Y = y;

            // Close previous versions
            Hide();

            // Wire up events
            _addSectionVm.SectionSelected += OnSectionSelected;
            // Hide has just removed every handler, so calling Show repeatedly never subscribes
            // them twice.
            if (_addSectionFloaty != null)
            {
                _addSectionFloaty.Loaded += OnHintPopupLoaded;
            }

            // Hide clears this field, so every Show builds a new hosting window around the same
            // floaty.
            if (_popupHostingWindow == null)
            {
                // The popup's DataContext is null so it does not inherit the panel's context. The
                // floaty keeps its own view model.
                _popupHostingWindow = new NonTopmostPopupInMfcWindow
                {
                    Child = _addSectionFloaty,
                    AllowsTransparency = true,
                    Placement = PlacementMode.Absolute,
                    DataContext = null,
                };

                Interaction.GetBehaviors(_popupHostingWindow)?.Add(new PopupStaysOpenOnClickBehavior { PopupShouldStayOpen = false });

                _parentPanel.Children.Add(_popupHostingWindow);
            }

            // Wire up popup hosting window events
            _popupHostingWindow.Closed += OnPopupClosed;

            // Open the popup
            _popupHostingWindow.IsOpen = true;
        }

        /// <summary>
        /// Hides the popup and unwires its events.
        /// </summary>
        public void Hide()
        {
            // Unwire events
            _addSectionVm.SectionSelected -= OnSectionSelected;
            // Hide runs from Show and from the event handlers. Removing handlers that are not
            // attached is harmless, so Hide can be called any number of times.
            if (_addSectionFloaty != null)
            {
                _addSectionFloaty.Loaded -= OnHintPopupLoaded;
            }

            if (_popupHostingWindow != null)
            {
                // Unsubscribed before IsOpen is cleared, so a Closed event raised by closing does
                // not re-enter Hide.
                _popupHostingWindow.Closed -= OnPopupClosed;
                _popupHostingWindow.IsOpen = false;
                // Detaching the floaty lets the next hosting window take it as Child, since an
                // element can have only one logical parent.
                _popupHostingWindow.Child = null;
                _popupHostingWindow = null;
            }
        }

        #endregion // Public

        #region Private

        private void OnSectionSelected(object sender, EventArgs e)
        {
            var selectedSectionId = _addSectionVm.SelectedSectionId;
            // With either id empty no section is added, but the popup still closes.
            if (_sourceSectionId != Guid.Empty && selectedSectionId != Guid.Empty)
            {
                // The "B" format passes each id as hyphenated hex digits wrapped in braces.
                _controller.AddSection(_sourceSectionId.ToString("B"), selectedSectionId.ToString("B"), _userName);
            }
            Hide();
        }

        private void OnPopupClosed(object sender, EventArgs e)
        {
            Hide();
        }

        private void OnHintPopupLoaded(object sender, RoutedEventArgs e)
        {
            if (_addSectionFloaty != null)
            {
                // Measuring with unbounded size and arranging at the desired size gives the floaty
                // a valid ActualHeight before it is read below.
                _addSectionFloaty.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                _addSectionFloaty.Arrange(new Rect(0, 0, _addSectionFloaty.DesiredSize.Width, _addSectionFloaty.DesiredSize.Height));
            }

            // Position the popup under the cursor
            if (_popupHostingWindow != null && _parentPanel != null)
            {
                _popupHostingWindow.PlacementRectangle = new Rect(_popupLocation, _popupLocation);
                _popupHostingWindow.HorizontalOffset = 29;

                var panelHeight = _parentPanel.ActualHeight;
                // Half the floaty height is subtracted from the panel height. For a 600 panel and
                // a 200 floaty, VerticalOffset is 600 - 100 = 500.
                var floatyHeight = _addSectionFloaty.ActualHeight / 2;

                // Adjust VerticalOffset to offset the floaty from running off the bottom of the popup host
                _popupHostingWindow.VerticalOffset = panelHeight - floatyHeight;
            }
        }

        /// <summary>
        /// Transforms a template's detail data into an ObservableCollection of sections (TemplateSectionVm),
        /// dynamically adding missing Header, Body or Footer sections with a null SectionId.
        /// </summary>
        /// <param name="templateDetails">The template details to process.</param>
        /// <returns>An ObservableCollection of unique sections, including placeholders for missing types.</returns>
        private ObservableCollection<TemplateSectionVm> GetFullSectionCollection(TemplateDetailVm templateDetails)
        {
            // Returning null here makes the constructor use an empty collection.
            if (templateDetails?.Sections == null)
            {
                return null;
            }

            // Filter sections incompatible with the current CombineImages version
            var templateSections = templateDetails.Sections
                .Where(s => s?.MinRequiredVersion == null || s.MinRequiredVersion <= TemplateVersions.MaxSupportedLayoutSectionVersion)
                .ToList();

            // Guarantees at least one Header, Body and Footer entry. Placeholders are appended at
            // the end, and only the sort below moves them into place.
            AddUnrepresentedSectionType(SectionTypeHeader);
            AddUnrepresentedSectionType(SectionTypeBody);
            AddUnrepresentedSectionType(SectionTypeFooter);

            // Numbering runs before sorting, so the indices follow the filtered JSON order.
            AssignBodySectionIndices(templateSections);


            // OrderBy is a stable sort, so sections of the same type keep their relative order.
            return templateSections.OrderBy(s => s, new TemplateSectionComparer()).ToObservableCollection();

            // Local function to add a missing section type
            void AddUnrepresentedSectionType(string type)
            {
                if (templateSections.FirstOrDefault(s => s?.SectionType == type) == null)
                {
                    templateSections.Add(new TemplateSectionVm
                    {
                        SectionType = type,
                        SectionId = null,
                        SectionThumbnail = null
                    });
                }
            }
        }

        /// <summary>
        /// Numbers text bodies (no drop zones) and image bodies (one or more drop zones) as two
        /// separate series starting at 1. A series is numbered only when it has more than one
        /// member. For example, two text bodies and one image body give text indices 1 and 2 and
        /// leave the image index unset.
        /// </summary>
        private static void AssignBodySectionIndices(List<TemplateSectionVm> templateSections)
        {
            var textBodySections = templateSections.FindAll(templateSection =>
    templateSection != null &&
    templateSection.SectionType == SectionTypeBody &&
    templateSection.DropZoneCount == 0);

            if (textBodySections.Count > 1)
            {
                int index = 0;
                foreach (var section in textBodySections)
                {
                    section.TextBodySectionIndex = ++index;
                }
            }

            var bodySections = templateSections.FindAll(templateSection =>
                templateSection != null &&
                templateSection.SectionType == SectionTypeBody &&
                templateSection.DropZoneCount > 0);
            if (bodySections.Count > 1)
            {
                int index = 0;
                foreach (var section in bodySections)
                {
                    section.ImageBodySectionIndex = ++index;
                }
            }
        }



        #endregion // Private

        /// <summary>
        /// Comparer for sorting sections in order of Header, Body, Footer
        /// </summary>
        public class TemplateSectionComparer : Comparer<TemplateSectionVm>
        {
            /// <summary>
            /// Compares two objects, with Header coming before Body, before Footer
            /// </summary>
            /// <param name="x">x-section.</param>
            /// <param name="y">y-section.</param>
            /// <returns>returns an integer.</returns>
            public override int Compare(TemplateSectionVm x, TemplateSectionVm y)
            {
                // A null section compares equal to any other section.
                if (x == null || y == null)
                {
                    return 0;
                }

                if (x.SectionType == y.SectionType)
                {
                    return 0;
                }
                else
                {
                    if (x.SectionType == SectionTypeHeader)
                    {
                        return -1;
                    }
                    else if (x.SectionType == SectionTypeBody)
                    {
                        // Body sorts after Header and before Footer.
                        return (y.SectionType == SectionTypeHeader) ? 1 : -1;
                    }
                    else if (x.SectionType == SectionTypeFooter)
                    {
                        return 1;
                    }
                }

                return 0;
            }
        }
    }
}
