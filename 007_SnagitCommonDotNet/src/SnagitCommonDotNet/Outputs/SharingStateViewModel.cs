/*
 * Holds bindable state for an output run. Outputter sets up a run in StartOutputProgress:
 * indeterminate flag, cancel flag and zero progress, then OutputInProgress true.
 * FinishOutputProgress clears OutputInProgress. ReportOutputProgress is ignored while
 * OutputInProgress is false. CancelOutput acts only when CanCancelOutput and OutputInProgress are
 * both true.
 */
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs
{
	public class SharingStateViewModel : ViewModelBase, ISharingStateInterop
	{
		private DocumentShareType _currentDocumentShareType;
		private string _videoDocumentBeingOutput;

		private bool _finishPresetVisible;
		private BitmapSource _activeOutputIcon;
		private bool _progressIsIndeterminate;
		private bool _outputInProgress;
		private double _outputProgress;
		private bool _canCancelOutput;

		public DocumentShareType CurrentDocumentShareType
		{
			get { return _currentDocumentShareType; }
			set
			{
				// Only when SetProperty reports a change is InvalidateRequerySuggested called, so
				// commands re-check CanExecute. Assigning the same value does nothing.
				if (SetProperty(ref _currentDocumentShareType, value))
				{
					CommandManager.InvalidateRequerySuggested();
				}
			}
		}


		public string VideoDocumentBeingOutput
		{
			get { return _videoDocumentBeingOutput; }
			set { SetProperty(ref _videoDocumentBeingOutput, value); }
		}

		public bool FinishPresetVisible
		{
			get { return _finishPresetVisible; }
			set { SetProperty( ref _finishPresetVisible, value); }
		}

		public BitmapSource ActiveOutputIcon
		{
			get { return _activeOutputIcon; }
			set { SetProperty( ref _activeOutputIcon, value); }
		}

		public bool ProgressIsIndeterminate
		{
			get { return _progressIsIndeterminate; }
			set { SetProperty( ref _progressIsIndeterminate, value); }
		}

		public bool OutputInProgress
		{
			get { return _outputInProgress; }
			set { SetProperty(ref _outputInProgress, value); }
		}

		/// <summary>
		/// Outputter stores plugin progress here unscaled and passes the same value to the taskbar
		/// with a maximum of 100.
		/// </summary>
		public double OutputProgress
		{
			get { return _outputProgress; }
			set { SetProperty(ref _outputProgress, value); }
		}

		public bool CanCancelOutput
		{
			get { return _canCancelOutput; }
			set { SetProperty(ref _canCancelOutput, value); }
		}
	}
}
