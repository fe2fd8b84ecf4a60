/*
 * Serves as the DataContext of HudWindow. HudWindowWrapper sets it up and forwards its own public
 * properties to these. HudDataContext and MiniHudDataContext are untyped, so any view model can be
 * hosted as the full or mini content. The wrapper sets Title and ShowInTaskbar together and shows
 * the window in the taskbar only when the title is non-empty.
 */
using System.Windows;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace RecorderUI
{
	internal class HudWindowViewModel : ViewModelBase
	{
		private RectangleViewModel _recordingAreaPoints;

		public RectangleViewModel RecordingAreaPoints
		{
			get { return _recordingAreaPoints; }
			set { SetProperty(ref _recordingAreaPoints, value, nameof(RecordingAreaPoints));  }
		}

		private object _hudDataContext;

		public object HudDataContext
		{
			get { return _hudDataContext; }
			set { SetProperty(ref _hudDataContext, value, nameof(HudDataContext)); }
		}

		private object _miniHudDataContext;

		public object MiniHudDataContext
		{
			get { return _miniHudDataContext; }
			set { SetProperty(ref _miniHudDataContext, value, nameof(MiniHudDataContext)); }
		}

		private bool _isMiniHudAvailable;
		public bool IsMiniHudAvailable
		{
			get { return _isMiniHudAvailable; }
			set { SetProperty(ref _isMiniHudAvailable, value, nameof(IsMiniHudAvailable)); }
		}

		private bool _isEnabled = true;
		public bool IsEnabled
		{
			get { return _isEnabled; }
			set { SetProperty(ref _isEnabled, value, nameof(IsEnabled)); }
		}

		/// <summary>
		/// Null when no position has been given.
		/// </summary>
		private Point? _customPosition;
		public Point? CustomPosition
		{
			get { return _customPosition; }
			set { SetProperty(ref _customPosition, value, nameof(CustomPosition)); }
		}

		private string _title;
		public string Title
		{
			get { return _title; }
			set { SetProperty(ref _title, value, nameof(Title)); }
		}

		private bool _showInTaskbar;
		public bool ShowInTaskbar
		{
			get { return _showInTaskbar; }
			set { SetProperty(ref _showInTaskbar, value, nameof(ShowInTaskbar)); }
		}

		/// <summary>
		/// The wrapper only reads this, as IsMiniHudActive; nothing in this class sets it.
		/// </summary>
		private bool _showingMiniHud;
		public bool ShowingMiniHud
		{
			get { return _showingMiniHud; }
			set { SetProperty(ref _showingMiniHud, value, nameof(ShowingMiniHud)); }
		}
	}
}
