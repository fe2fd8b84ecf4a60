/*
 * Centers the dialog popup over its placement target. On the first placement only, it scales the
 * reported popup size by the ratio of the DPI at the recording area to the DPI at the popup
 * itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MonitorAware.Models;

namespace RecorderUI
{
    public partial class RecordingControls : UserControl
    {
        /// <summary>
        /// Guards the one-time DPI correction. Once it is set it stays true, so every later
        /// placement uses the popup size exactly as WPF reports it.
        /// </summary>
        private bool _popupInitiallyPlaced = false;

        public RecordingControls()
        {
            InitializeComponent();

            DialogPopup.CustomPopupPlacementCallback += PlaceDialogPopup;
        }

        private CustomPopupPlacement[] PlaceDialogPopup(Size popupsize, Size targetsize, Point offset)
        {
            if (!_popupInitiallyPlaced)
            {
                // The cast requires the DataContext to be a RecordingViewModel whose
                // RecordingAreaPoints has already been assigned when the popup is first placed.
                var viewModel = (RecordingViewModel)DataContext;
                var rect = viewModel.RecordingAreaPoints.Rect;
                TechSmith.Win32.ScaleUI.ConvertPointsToPixels(ref rect);
                double scaleFactor = DpiChecker.GetDpiFromRect(rect).X / 96.0;
                double currentScaleFactor = DpiChecker.GetDpiFromVisual(DialogPopup).X / 96.0;
                // Example: a recording area at 144 DPI gives 1.5 and a popup at 96 DPI gives 1.0.
                // The ratio is then 1.5, so a 200x100 popup is centered as if it were 300x150.
                double ratio = scaleFactor / currentScaleFactor;
                popupsize = new Size(popupsize.Width * ratio, popupsize.Height * ratio);
                _popupInitiallyPlaced = true;
            }

            // Each offset is half the size difference. Example: a target 400 wide and a popup 300
            // wide give X = 50. Math.Abs keeps both offsets non-negative.
            var popuplocation = new Point
            {
                X = Math.Abs(targetsize.Width - popupsize.Width) / 2,
                Y = Math.Abs(targetsize.Height - popupsize.Height) / 2,
            };

            return new[] { new CustomPopupPlacement(popuplocation, PopupPrimaryAxis.None) };
        }
    }
}
