/*
 * Holds the state and commands for a debug menu: many command properties with no logic of their
 * own, plus two values, a selected server environment and a keep-temporary-files flag. Both values
 * are set through the base class's SetProperty. The class creates none of its commands, so each
 * stays null until code outside it assigns one through its public setter.
 */
using SnagitCommonDotNet.TechSmithServerEnvironment;
using System.Diagnostics.CodeAnalysis;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.TopPanel.Menu.Debug
{
	/// <summary>
	/// Keeps this class out of code-coverage measurement.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public sealed class DebugMenuViewModel : ViewModelBase
	{
		private ServerEnvironment _selectedEnvironment;
		private bool _keepTemporaryFilesWhenSharing;

		public RelayCommand ShowUndoStackCommand { get; set; }

		public RelayCommand ShowFeatureSwitchesCommand { get; set; }

		/// <summary>
		/// Its parameter is the environment to switch to; nothing in this class ties it to
		/// SelectedEnvironment.
		/// </summary>
		public RelayCommand<ServerEnvironment> SetServerEnvironmentCommand { get; set; }

		public RelayCommand SyncTrackingDataCommand { get; set; }

		public RelayCommand ShowCollectedDataCommand { get; set; }

		public RelayCommand ShowPendingInAppMessagesCommand { get; set; }

		public RelayCommand ShowSmartRedactTestsWindowCommand { get; set; }

		public RelayCommand OpenHdrCaptureCommand { get; set; }

		public RelayCommand KeepTemporaryFilesWhenSharingCommand { get; set; }

		public RelayCommand ShowAdditionalBuildInformationCommand { get; set; }

		public RelayCommand ShowSurveyWindowTrial { get; set; }

		public RelayCommand ShowSurveyWindowPaid { get; set; }

		public RelayCommand SimulatePainterExceptionCommand { get; set; }

		public RelayCommand ExpireAccessTokenCommand { get; set; }

		public RelayCommand ShowOfflineActivationDialogCommand { get; set; }

		public RelayCommand ShowOfflineDeactivationDialogCommand { get; set; }

		public RelayCommand ReturnLicenseCommand { get; set; }

		/// <summary>
		/// The parameter is a tuple, so a library store status and its detail travel together as
		/// one command argument.
		/// </summary>
		public RelayCommand<(Library.LibraryStoreStatus libraryStatus, Library.LibraryStoreStatusDetail LibraryStatusDetail)> SetLibraryStoreStatusCommand { get; set; }

		public RelayCommand ShowSubscriptionMessagingCommand { get; set; }

		public RelayCommand ShowPostPanoramicCaptureCommand { get; set; }

		public RelayCommand ShowNewIUEWindowCommand { get; set; }

		public RelayCommand ShowProgressWindowCommand { get; set; }

		public RelayCommand<bool> ShowTrackingDisclosureDialogCommand { get; set; }

		public ServerEnvironment SelectedEnvironment
		{
			get
			{
				return _selectedEnvironment;
			}

			set
			{
				// Setting the field directly would bypass SetProperty, which both setters here
				// use.
				SetProperty(ref _selectedEnvironment, value);
			}
		}

		public bool KeepTemporaryFilesWhenSharing
		{
			get
			{
				return _keepTemporaryFilesWhenSharing;
			}

			set
			{
				SetProperty(ref _keepTemporaryFilesWhenSharing, value);
			}
		}
	}
}
