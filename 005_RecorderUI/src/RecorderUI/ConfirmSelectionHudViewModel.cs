/*
 * Holds the bindable state for the selection-confirmation bar: microphone, system-audio and webcam
 * toggles, device lists with their current choices, per-state tooltips, a volume level and the
 * commands its buttons run. Every settable property stores through SetProperty, so bound views get
 * change notices. The class itself acts on none of these values; the creator fills in the commands
 * and device lists. Cancel is the one command not stored here: it is read through from the
 * ConfirmSelectionViewModel passed to the constructor.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommonManagedRes;
using WPFCommonViewModel.ViewModel;

namespace RecorderUI
{
	public class ConfirmSelectionHudViewModel : ViewModelBase
	{
		/// <summary>
		/// The four show and enable flags all start true, so each toggle stays visible and usable
		/// until a caller turns it off.
		/// </summary>
		private bool _enableMicrophoneToggle = true;
		private bool _showSystemAudioToggle = true;
		private bool _showWebcamToggle = true;
		private bool _enableWebcamToggle = true;
		/// <summary>
		/// Microphone and webcam tooltips start from the localized resource strings; the
		/// system-audio pair further down has no default and stays null until set.
		/// </summary>
		private string _micOffToolTip = CommonManagedRes.RecorderUI.MicrophoneOff;
		private string _micOnToolTip = CommonManagedRes.RecorderUI.MicrophoneOn;
		private string _webcamOffToolTip = CommonManagedRes.RecorderUI.WebcamOff;
		private string _webcamOnToolTip = CommonManagedRes.RecorderUI.WebcamOn;

		/// <summary>
		/// Leaves SelectionViewModel null, so CancelSelectionCommand then returns null as well.
		/// </summary>
		public ConfirmSelectionHudViewModel()
		{
		}

		public ConfirmSelectionHudViewModel(ConfirmSelectionViewModel selectionVm)
		{
			SelectionViewModel = selectionVm;
		}

		public ConfirmSelectionViewModel SelectionViewModel { get; }

		/// <summary>
		/// Read through on each get rather than stored. The class raises no change notice for it,
		/// since SelectionViewModel is fixed at construction.
		/// </summary>
		public System.Windows.Input.ICommand CancelSelectionCommand => SelectionViewModel?.CancelSelectionCommand;

		private System.Windows.Input.ICommand _confirmSelectionCommand;

		public System.Windows.Input.ICommand ConfirmSelectionCommand
		{
			get { return _confirmSelectionCommand; }
			set { SetProperty(ref _confirmSelectionCommand, value, nameof(ConfirmSelectionCommand)); }
		}

		private bool _muteMicrophone;

		public bool MuteMicrophone
		{
			get { return _muteMicrophone; }
			set { SetProperty(ref _muteMicrophone, value, nameof(MuteMicrophone)); }
		}

		public bool EnableMicrophoneToggle
		{
			get { return _enableMicrophoneToggle; }
			set { SetProperty(ref _enableMicrophoneToggle, value, nameof(EnableMicrophoneToggle)); }
		}

		public bool ShowSystemAudioToggle
		{
			get { return _showSystemAudioToggle; }
			set { SetProperty(ref _showSystemAudioToggle, value, nameof(ShowSystemAudioToggle)); }
		}


		private bool _muteSystemAudio;

		public bool MuteSystemAudio
		{
			get { return _muteSystemAudio; }
			set
			{
				SetProperty(ref _muteSystemAudio, value, nameof(MuteSystemAudio));
			}
		}

		/// <summary>
		/// A new list replaces the old one whole through the setter. Items added to or removed from
		/// the collection notify through ObservableCollection itself.
		/// </summary>
		private ObservableCollection<string> _microphones;

		public ObservableCollection<string> Microphones
		{
			get { return _microphones; }
			set { SetProperty(ref _microphones, value, nameof(Microphones)); }
		}

		/// <summary>
		/// Stored as given; nothing here requires the name to appear in Microphones.
		/// </summary>
		private string _selectedMicrophone;

		public string SelectedMicrophone
		{
			get { return _selectedMicrophone; }
			set { SetProperty(ref _selectedMicrophone, value, nameof(SelectedMicrophone)); }
		}

		private ObservableCollection<string> _webcams;

		public ObservableCollection<string> Webcams
		{
			get { return _webcams; }
			set { SetProperty(ref _webcams, value, nameof(Webcams)); }
		}

		private string _selectedWebcam;

		public string SelectedWebcam
		{
			get { return _selectedWebcam; }
			set { SetProperty(ref _selectedWebcam, value, nameof(SelectedWebcam)); }
		}

		private System.Windows.Input.ICommand _textBoxResizeCommand;

		public System.Windows.Input.ICommand TextBoxResizeCommand
		{
			get { return _textBoxResizeCommand; }
			set { SetProperty(ref _textBoxResizeCommand, value, nameof(TextBoxResizeCommand)); }
		}

		private System.Windows.Input.ICommand _redoSelectionCommand;

		public System.Windows.Input.ICommand RedoSelectionCommand
		{
			get { return _redoSelectionCommand; }
			set { SetProperty(ref _redoSelectionCommand, value, nameof(RedoSelectionCommand)); }
		}

		public bool ShowWebcamToggle
		{
			get { return _showWebcamToggle; }
			set { SetProperty(ref _showWebcamToggle, value, nameof(ShowWebcamToggle)); }
		}

		public bool EnableWebcamToggle
		{
			get { return _enableWebcamToggle; }
			set { SetProperty(ref _enableWebcamToggle, value, nameof(EnableWebcamToggle)); }
		}

		private bool _recordWebcam;

		public bool RecordWebcam
		{
			get
			{
				return _recordWebcam;
			}
			set
			{
				SetProperty(ref _recordWebcam, value, nameof(RecordWebcam));
			}
		}

		private System.Windows.Input.ICommand _toggleWebcamCommand;

		public System.Windows.Input.ICommand ToggleWebcamCommand
		{
			get { return _toggleWebcamCommand; }
			set { SetProperty(ref _toggleWebcamCommand, value, nameof(ToggleWebcamCommand)); }
		}


		public string MicOffToolTip
		{
			get { return _micOffToolTip; }
			set { SetProperty(ref _micOffToolTip, value, nameof(MicOffToolTip)); }
		}

		public string MicOnToolTip
		{
			get { return _micOnToolTip; }
			set { SetProperty(ref _micOnToolTip, value, nameof(MicOnToolTip)); }
		}

		public string WebcamOffToolTip
		{
			get { return _webcamOffToolTip; }
			set { SetProperty(ref _webcamOffToolTip, value, nameof(WebcamOffToolTip)); }
		}

		public string WebcamOnToolTip
		{
			get { return _webcamOnToolTip; }
			set { SetProperty(ref _webcamOnToolTip, value, nameof(WebcamOnToolTip)); }
		}

		private string _systemAudioOffToolTip;
		public string SystemAudioOffToolTip
		{
			get { return _systemAudioOffToolTip; }
			set { SetProperty(ref _systemAudioOffToolTip, value, nameof(SystemAudioOffToolTip)); }
		}

		private string _systemAudioOnToolTip;
		public string SystemAudioOnToolTip
		{
			get { return _systemAudioOnToolTip; }
			set { SetProperty(ref _systemAudioOnToolTip, value, nameof(SystemAudioOnToolTip)); }
		}

		/// <summary>
		/// Stored without clamping, so any int a caller sets reaches the binding unchanged.
		/// </summary>
		private int _volumeLevel;
		public int VolumeLevel
		{
			get { return _volumeLevel; }
			set { SetProperty(ref _volumeLevel, value, nameof(VolumeLevel)); }
		}
	}
}
