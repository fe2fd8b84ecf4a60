/*
 * Shows the crop floaty in a popup at a screen point and turns its apply and cancel commands into
 * calls to the controller's FinishCrop, with true or false. The popup is built on the first Show
 * and added to a parent panel that every instance shares. Each later Show only opens or closes
 * that popup and, when opening, moves it to the new point.
 */
using System.Windows;
using System.Windows.Controls;
using EditorDotNet.Utils;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.ToolProperties
{
	internal sealed class CropFloatyVm : ViewModelBase, ICropFloaty
	{
		private NonTopmostPopupInMfcWindow? _popup = null;
		private readonly CropFloaty _cropFloaty;
		private readonly IPaintControlPropertiesController _controller;
		/// <summary>
		/// Static, so every instance puts its popup in the same panel. If SetFloatyParentPanel has
		/// not run before the first constructor, that constructor fills this with a new Grid.
		/// </summary>
		private static Panel? _floatyParent;
		private RelayCommand? _applyCropCommand;
		private RelayCommand? _cancelCropCommand;

		public CropFloatyVm(IPaintControlPropertiesController controller)
		{
			_controller = controller;
			_cropFloaty = new CropFloaty { DataContext = this };

			// The floaty's popup is hosted by a panel: unless one is set, it gets a panel of its own (it opens at a screen point).
			if (_floatyParent == null)
				SetFloatyParentPanel(new Grid());
		}

		public static void SetFloatyParentPanel(Panel panel)
		{
			_floatyParent = panel;
		}

		public void Show(bool show, int x, int y)
		{
			if (_floatyParent == null)
				return;

			if (_popup == null) // first-time create? 
			{
				_popup = new NonTopmostPopupInMfcWindow
				{
					Child = _cropFloaty,
					AllowsTransparency = true,
					StaysOpen = true,
					Placement = System.Windows.Controls.Primitives.PlacementMode.AbsolutePoint
				};

				_floatyParent.Children.Add(_popup);
				_popup.DataContext = this;
			}

			// Closing only sets IsOpen to false and leaves the placement as it was.
			_popup.IsOpen = show;

			if (show)
			{
				System.Drawing.Point destinationPoint = new System.Drawing.Point(x, y);
				Point position = new Point(destinationPoint.X, destinationPoint.Y);
				_popup.PlacementRectangle = new Rect(position, position);
				// Shifts the popup by half its width, to the left or, when
				// SystemParameters.MenuDropAlignment is true, to the right. For example, a width
				// of 200 gives -100 or +100.
				_popup.HorizontalOffset = -_cropFloaty.ActualWidth * 0.5 + (SystemParameters.MenuDropAlignment ? _cropFloaty.ActualWidth : 0);
				_popup.VerticalOffset = 0;
			}
		}

		/// <summary>
		/// Each command is created on first access and the same instance is returned after that.
		/// </summary>
		public RelayCommand ApplyCropCommand => _applyCropCommand ??= new RelayCommand(() => { _controller.FinishCrop(true); });

		public RelayCommand CancelCropCommand => _cancelCropCommand ??= new RelayCommand(() => { _controller.FinishCrop(false); });
	}
}
