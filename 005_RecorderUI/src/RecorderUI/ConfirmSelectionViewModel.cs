/*
 * Holds the bindable settings for choosing the recording area: the selected rectangle, a desktop
 * snapshot shown behind it, cancel and drag-resize commands, size limits and the modifier keys
 * tied to fixed aspect ratios. Size limits are stored in pixels. The matching Points properties
 * convert through ScaleUI on each read and write. A change to a pixel limit also raises the notice
 * for its Points twin, so bindings in either unit refresh. The class only stores these values;
 * applying them during a drag happens elsewhere.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using TechSmith.Win32;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace RecorderUI
{
	public class ConfirmSelectionViewModel : ViewModelBase
	{
		private bool _snapToEvenDimensions = true;

		public bool SnapToEvenDimensions
		{
			get { return _snapToEvenDimensions; }
			set { SetProperty(ref _snapToEvenDimensions, value, nameof(SnapToEvenDimensions)); }
		}

		private RectangleViewModel _recordingAreaPoints;

		public RectangleViewModel RecordingAreaPoints
		{
			get { return _recordingAreaPoints; }
			set { SetProperty(ref _recordingAreaPoints, value, nameof(RecordingAreaPoints)); }
		}

		private BitmapSource _desktopBitmapSource;

		public BitmapSource DesktopBitmapSource
		{
			get { return _desktopBitmapSource; }
			set { SetProperty(ref _desktopBitmapSource, value, nameof(DesktopBitmapSource)); }
		}

		private bool _showGrayBackground = true;

		public bool ShowGrayBackground
		{
			get { return _showGrayBackground; }
			set { SetProperty(ref _showGrayBackground, value, nameof(ShowGrayBackground)); }
		}

		private ICommand _cancelSelectionCommand;

		public ICommand CancelSelectionCommand
		{
			get { return _cancelSelectionCommand; }
			set { SetProperty(ref _cancelSelectionCommand, value, nameof(CancelSelectionCommand)); }
		}

		private ICommand _dragResizeStartedCommand;

		public ICommand DragResizeStartedCommand
		{
			get { return _dragResizeStartedCommand; }
			set { SetProperty(ref _dragResizeStartedCommand, value, nameof(DragResizeStartedCommand)); }
		}

		/// <summary>
		/// Typed on Rect, so a completed drag hands the final rectangle to the command as its
		/// parameter.
		/// </summary>
		private RelayCommand<Rect> _dragResizeCompletedCommand;

		public RelayCommand<Rect> DragResizeCompletedCommand
		{
			get { return _dragResizeCompletedCommand; }
			set { SetProperty(ref _dragResizeCompletedCommand, value, nameof(DragResizeCompletedCommand)); }
		}

		private bool _resizable = true;
		public bool Resizable
		{
			get { return _resizable; }
			set
			{
				if (SetProperty(ref _resizable, value, nameof(Resizable)))
				{
					OnPropertyChanged(nameof(Resizable));
				}
			}
		}

		/// <summary>
		/// Defaults to 1 by 1 pixels, while the maximum below defaults to unbounded in both
		/// directions.
		/// </summary>
		private Size _selectionMinSizePixels = new Size(1, 1);
		public Size SelectionMinSizePixels
		{
			get { return _selectionMinSizePixels; }
			set
			{
				if (SetProperty(ref _selectionMinSizePixels, value, nameof(SelectionMinSizePixels)))
				{
					OnPropertyChanged(nameof(SelectionMinSizePoints));
				}
			}
		}

		public Size SelectionMinSizePoints
		{
			get { return new Size(ScaleUI.ConvertPixelToPointX(_selectionMinSizePixels.Width), ScaleUI.ConvertPixelToPointY(_selectionMinSizePixels.Height)); }
			// Converts to pixels, then rounds to whole pixels with Math.Round's default to-even
			// rule: a converted 10.5 becomes 10 and 11.5 becomes 12. The value then goes through
			// SelectionMinSizePixels, so both change notices fire.
			set { SelectionMinSizePixels = new Size(Math.Round(ScaleUI.ConvertPointToPixelX(value.Width)), Math.Round(ScaleUI.ConvertPointToPixelY(value.Height))); }
		}

		private Size _selectionMaxSizePixels = new Size(Double.PositiveInfinity, Double.PositiveInfinity);
		public Size SelectionMaxSizePixels
		{
			get { return _selectionMaxSizePixels; }
			set
			{
				if (SetProperty(ref _selectionMaxSizePixels, value, nameof(SelectionMaxSizePixels)))
				{
					OnPropertyChanged(nameof(SelectionMaxSizePoints));
				}
			}
		}

		public Size SelectionMaxSizePoints
		{
			// Computed fresh from the stored pixels on every read, so it follows ScaleUI's current
			// conversion rather than a cached value.
			get { return new Size(ScaleUI.ConvertPixelToPointX(_selectionMaxSizePixels.Width), ScaleUI.ConvertPixelToPointY(_selectionMaxSizePixels.Height)); }
			set { SelectionMaxSizePixels = new Size(Math.Round(ScaleUI.ConvertPointToPixelX(value.Width)), Math.Round(ScaleUI.ConvertPointToPixelY(value.Height))); }
		}

		private bool _enableVideoScalingRestrictions;
		public bool EnableVideoScalingRestrictions
		{
			get { return _enableVideoScalingRestrictions; }
			set { SetProperty(ref _enableVideoScalingRestrictions, value, nameof(EnableVideoScalingRestrictions)); }
		}

		/// <summary>
		/// The three defaults are distinct combinations: Shift, Control, and Control plus Shift.
		/// </summary>
		private ModifierKeys _force1X1ModifierKeys = ModifierKeys.Shift;
		public ModifierKeys Force1X1ModifierKeys
		{
			get { return _force1X1ModifierKeys; }
			set { SetProperty(ref _force1X1ModifierKeys, value, nameof(Force1X1ModifierKeys)); }
		}
		private ModifierKeys _force16X9ModifierKeys = ModifierKeys.Control;
		public ModifierKeys Force16X9ModifierKeys
		{
			get { return _force16X9ModifierKeys; }
			set { SetProperty(ref _force16X9ModifierKeys, value, nameof(Force16X9ModifierKeys)); }
		}
		private ModifierKeys _force4X3ModifierKeys = ModifierKeys.Control | ModifierKeys.Shift;
		public ModifierKeys Force4X3ModifierKeys
		{
			get { return _force4X3ModifierKeys; }
			set { SetProperty(ref _force4X3ModifierKeys, value, nameof(Force4X3ModifierKeys)); }
		}
	}
}
