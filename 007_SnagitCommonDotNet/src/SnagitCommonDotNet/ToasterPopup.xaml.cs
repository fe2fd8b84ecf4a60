using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TechSmith.Win32;

namespace SnagitCommonDotNet
{
    public partial class ToasterPopup
    {
        public ToasterPopup()
        {
            InitializeComponent();

            CustomPopupPlacementCallback += ToasterPlacementCallback;
        }

        private CustomPopupPlacement[] ToasterPlacementCallback(Size popupSize, Size targetSize, Point offset)
        {
            //Must factor in for DPI settings; otherwise, the popup will be placed incorrectly on all DPI settings except 100%
            var workAreaHeightInPixels = ScaleUI.ConvertPointToPixelY(SystemParameters.WorkArea.Height);
            var workAreaWidthInPixels = ScaleUI.ConvertPointToPixelX(SystemParameters.WorkArea.Width);
            var toasterHeightInPixels = ScaleUI.ConvertPointToPixelY(ToasterViewModel.ToasterHeight);
            var toasterWidthInPixels = ScaleUI.ConvertPointToPixelX(ToasterViewModel.ToasterWidth);

            // Anchors the toaster's top-left so its bottom-right meets the work area's
            // bottom-right corner, with both sizes in pixels.
            var topPlacement = workAreaHeightInPixels - toasterHeightInPixels;
            var leftPlacement = workAreaWidthInPixels - toasterWidthInPixels;

            return new[]
            {
                new CustomPopupPlacement(new Point(leftPlacement, topPlacement),
                PopupPrimaryAxis.Vertical)
            };
        }

        /// <summary>
        /// Once the open animation ends, the toaster closes right away, or when the pointer leaves
        /// it if it is hovered.
        /// </summary>
        private void OnOpenStoryboardCompleted(object sender, EventArgs e)
        {
            //If the user's mouse is not currently over the toaster, proceed to close it
            if (!IsMouseOver)
            {
                CloseToaster();
            }
            else
            {
                //Wait for the user to move their mouse and then close the popup
                MouseLeave += OnMouseLeave;
            }
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            // Unsubscribes first so the handler closes the toaster only once per open.
            MouseLeave -= OnMouseLeave;
            CloseToaster();
        }

        private void CloseToaster()
        {
            // If the storyboard resource is missing, nothing starts and the popup stays open.
            var closeStoryboard = FindResource("PopupCloseStoryboard") as Storyboard;
            closeStoryboard?.Begin();
        }

        /// <summary>
        /// Starts the open animation each time the popup is opened.
        /// FindResource is used from the Opened event so that the resources are available.
        /// </summary>
        private void OnOpened(object sender, EventArgs e)
        {
            var openStoryboard = FindResource("PopupOpenStoryboard") as Storyboard;
            openStoryboard?.Begin();
        }
    }
}
