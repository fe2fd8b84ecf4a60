/*
 * Holds the bindable state for a countdown display: the number shown, whether it is visible, the
 * area it sits over, a cancel command and a shadows flag. Visibility starts true and the count
 * starts at zero until a caller sets it. Nothing here decrements the count.
 */
using System.Windows.Input;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace RecorderUI
{
	public class CountdownViewModel : ViewModelBase
	{
		private int _count;

		public int Count
		{
			get
			{
				return _count;
			}
			set
			{
				SetProperty(ref _count, value, nameof(Count));
			}
		}

		private bool _countdownVisible = true;

		public bool CountdownVisible
		{
			get
			{
				return _countdownVisible;
			}
			set
			{
				SetProperty(ref _countdownVisible, value, nameof(CountdownVisible));
			}
		}


		private RectangleViewModel _recordingAreaPoints;

		public RectangleViewModel RecordingAreaPoints
		{
			get { return _recordingAreaPoints; }
			set
			{
				SetProperty(ref _recordingAreaPoints, value, nameof(RecordingAreaPoints));
			}
		}

		private ICommand _cancelCommand;

		public ICommand CancelCommand
		{
			get { return _cancelCommand; }
			set
			{
				SetProperty(ref _cancelCommand, value, nameof(CancelCommand));
			}
		}

		private bool _enableShadows;

		public bool EnableShadows
		{
			get { return _enableShadows; }
			set { SetProperty(ref _enableShadows, value, nameof(EnableShadows)); }
		}
	}
}
