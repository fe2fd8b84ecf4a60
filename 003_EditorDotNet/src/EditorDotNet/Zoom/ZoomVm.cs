/*
 * Holds zoom state for the editor: sorted zoom percentages, matching slider ticks, the current
 * value and the commands that change it. UpdateZoomLevels rebuilds levels and ticks, the ZoomValue
 * setter snaps or clamps every value into the level range, and each command reports the new value
 * to the zoom controller. Command availability also depends on the editor view state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using EditorDotNet.Utils;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.Zoom
{
	internal sealed class ZoomVm : ViewModelBase, IZoomInterop
	{
		private const int DefaultZoomValue	= 100;
		private const int ZoomInOutIncrement = 10;
		/// <summary>
		/// Set while levels and ticks are rebuilt so ZoomValueChangedCommand reports it cannot run
		/// during the update.
		/// </summary>
		private bool _zoomUpdating;
		private readonly object _zoomUpdatingLock = new object();
		private readonly IZoomController _zoomController;
		private readonly EditorStateManager _editorState;
		private bool _zoomPopupIsOpen;
		private bool _zoomModeSnapToTicks;
		private int _zoomValue;
		private bool _shrinkToFitNewDocuments;
		private RelayCommand _zoomValueChangedCommand;
		private RelayCommand _fitToScreenCommand;
		private RelayCommand _actualSizeCommand;
		private RelayCommand _zoomInCommand;
		private RelayCommand _zoomOutCommand;

		public List<int> ZoomLevels { get; private set; } = new List<int>();
		public DoubleCollection ZoomTicks { get; } = new DoubleCollection();	

		public ZoomVm(IZoomController zoomController, EditorStateManager editorState)
		{
			_zoomController = zoomController;
			_editorState = editorState;
		}

		public void UpdateZoomLevels(List<int> zoomLevels, bool snapToTicks)
		{
			lock (_zoomUpdatingLock)
			{
				_zoomUpdating = true;
				// Sorts the caller's list in place; ZoomMin, ZoomMax and the zoom commands rely on
				// ascending order.
				zoomLevels.Sort();
				if (!ZoomLevels.SequenceEqual(zoomLevels))
				{
					ZoomLevels = zoomLevels;
				}

				ZoomModeSnapToTicks = snapToTicks;
				OnPropertyChanged(nameof(ZoomMin));
				OnPropertyChanged(nameof(ZoomMax));
				// Ticks are built after ZoomModeSnapToTicks is set, since the tick layout depends
				// on it.
				GenerateZoomTicksArray();
				_zoomUpdating = false;
			}
		}

		public void SetZoomValue(int zoomValue)
		{
			ZoomValue = zoomValue;
			OnPropertyChanged(nameof(ZoomValue));
		}

		public void SetZoomValueByIndex(int index)
		{
			if (index >= 0 && index < ZoomLevels.Count)
			{
				ZoomValue = ZoomLevels[index];
			}

			// Notifies even when the index is out of range, so bindings reread the unchanged
			// value.
			OnPropertyChanged(nameof(ZoomValue));
		}

		private void GenerateZoomTicksArray()
		{
			ZoomTicks.Clear();
			if (ZoomModeSnapToTicks)
			{
				// Example: levels 25,50,100,200,400 give ZoomMax 400 and half 200; the two levels
				// below 100 get ticks 0 and 100, 100 gets 200, and the two above get 300 and 400.
				var halfOfTicks = ZoomMax / 2.0;

				// generate increasing ticks between 0 and 'halfOfTicks' for the zoom levels below DefaultZoomValue
				var countZoomLevelsLessThanDefault = ZoomLevels.Count(level => level < DefaultZoomValue);
				// With no level below 100 the increment is infinite, but the loop adds nothing.
				// Tick i lines up with level i only when 100 is one of the levels.
				AddIncrementalValuesToZoomTicks(countZoomLevelsLessThanDefault, halfOfTicks / countZoomLevelsLessThanDefault);

				// add value for DefaultZoomValue
				ZoomTicks.Add(halfOfTicks);

				// generate increasing ticks above 'halfOfTicks' for the zoom levels above DefaultZoomValue
				var countZoomLevelsGreaterThanDefault = ZoomLevels.Count(level => level > DefaultZoomValue);
				AddIncrementalValuesToZoomTicks(countZoomLevelsGreaterThanDefault, halfOfTicks / countZoomLevelsGreaterThanDefault);
			}
			else
			{
				ZoomTicks.Add(ZoomMin);
				ZoomTicks.Add(ZoomMax);
			}

			// raise notification property change that will change behavior
			OnPropertyChanged(nameof(ZoomTicks));
		}
		
		private void AddIncrementalValuesToZoomTicks(double numberOfValuesToAdd, double increment)
		{
			// The first call on an empty list starts at 0; a later call starts one increment above
			// the largest tick so far.
			var value = ZoomTicks.Count > 0 ? ZoomTicks.Max() + increment : 0;
			for (var index = 0; index < numberOfValuesToAdd; index++)
			{
				ZoomTicks.Add(System.Math.Round(value));
				value += increment;
			}
		}

		public bool ZoomPopupIsOpen
		{
			get { return _zoomPopupIsOpen; }
			set { SetProperty(ref _zoomPopupIsOpen, value); }
		}

		public bool ZoomModeSnapToTicks
		{
			get { return _zoomModeSnapToTicks; }
			set { SetProperty(ref _zoomModeSnapToTicks, value); }
		}

		/// <summary>
		/// Both ends rely on the sorted list and read 0 when there are no levels.
		/// </summary>
		public int ZoomMin => ZoomLevels.FirstOrDefault();

		public int ZoomMax => ZoomLevels.LastOrDefault();

		public int ZoomValue
		{
			get { return _zoomValue; }

			set
			{
				// Snapping picks the nearest level, and a tie goes to the lower one because
				// OrderBy keeps the ascending order: with 50 and 100, a value of 75 becomes 50.
				// Otherwise the value is clamped to the level range.
				var clampedValue = ZoomModeSnapToTicks
					? ZoomLevels.OrderBy(zoomLevel => System.Math.Abs(zoomLevel - value)).First()
					: value.Clamp(ZoomLevels.Min(), ZoomLevels.Max());

				SetProperty(ref _zoomValue, clampedValue);
			}
		}

		public bool ShrinkToFitNewDocuments
		{
			get { return _shrinkToFitNewDocuments; }
			set 
			{
				// The controller is told only when the value actually changes.
				if (SetProperty(ref _shrinkToFitNewDocuments, value))
				{
					_zoomController.SetShrinkToFit(value);
				}
			}
		}

		public RelayCommand ZoomValueChangedCommand
		{
			get
			{
				return _zoomValueChangedCommand ?? (_zoomValueChangedCommand = new RelayCommand(
				() =>
				{
					_zoomController.OnZoomValueChanged(ZoomValue);
				},
				() => !_zoomUpdating));
			}
		}

		public RelayCommand FitToScreenCommand
		{
			get
			{
				return _fitToScreenCommand ?? (_fitToScreenCommand = new RelayCommand(_zoomController.OnFitToScreen, () => ZoomLevels.Count > 0 && _editorState.IsImageView));
			}
		}

		public RelayCommand ActualSizeCommand
		{
			get
			{
				return _actualSizeCommand ?? (_actualSizeCommand = new RelayCommand(
				() =>
				{
					ZoomValue = DefaultZoomValue;
					_zoomController.OnZoomValueChanged(ZoomValue);
				},
				() => ZoomValue != DefaultZoomValue && ZoomLevels.Count > 0 && (_editorState.IsImageView || _editorState.IsLibraryView)));
			}
		}

		public RelayCommand ZoomInCommand
		{
			get
			{
				return _zoomInCommand ?? (_zoomInCommand = new RelayCommand(
				() =>
				{
					// Snapping moves to the next larger level; otherwise 10 is added and the
					// setter clamps, so 395 with a 400 maximum becomes 400.
					ZoomValue = ZoomModeSnapToTicks
								? ZoomLevels.First(x => x > ZoomValue)
								: ZoomValue + ZoomInOutIncrement;
					_zoomController.OnZoomValueChanged(ZoomValue);
				},
				CanZoomIn));
			}
		}

		private bool CanZoomIn()
		{
			// Needs levels, a value below the maximum and an open view that is not a video.
			return (ZoomLevels.Count > 0) && (ZoomValue != ZoomLevels.Max()) && (_editorState.HasView && !_editorState.IsVideoView);
		}

		public RelayCommand ZoomOutCommand
		{
			get
			{
				return _zoomOutCommand ?? (_zoomOutCommand = new RelayCommand(
				() =>
				{
					// The reverse of zoom in: the next smaller level, or 10 less clamped at the
					// minimum.
					ZoomValue = ZoomModeSnapToTicks
								? ZoomLevels.Last(x => x < ZoomValue)
								: ZoomValue - ZoomInOutIncrement;
					_zoomController.OnZoomValueChanged(ZoomValue);
				},
				CanZoomOut));
			}
		}

		private bool CanZoomOut()
		{
			return (ZoomLevels.Count > 0) && (ZoomValue != ZoomLevels.Min()) && (_editorState.HasView && !_editorState.IsVideoView);
		}
	}
}
