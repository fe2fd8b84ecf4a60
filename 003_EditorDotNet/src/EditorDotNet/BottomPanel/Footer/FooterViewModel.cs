using EditorDotNet.BottomPanel.Tray;
using EditorDotNet.DetailsView;
using EditorDotNet.DocumentSize;
using EditorDotNet.Share;
using EditorDotNet.Tagging;
using EditorDotNet.Utils;
using EditorDotNet.Zoom;
using EditorDotNet.ToolsManager;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.BottomPanel.Footer
{
	/// <summary>
	/// The editor's footer under the canvas: zoom, document size, tags, recent files (the tray), share, effects and
	/// properties buttons, and the onboarding popups that point at the tray and the effects.
	/// </summary>
	internal sealed class FooterViewModel : ViewModelBase
	{
		private bool _trayOnboardingPopupOpen;
		private bool _effectsOnboardingPopupOpen;
		private bool _canShowFinishPreset;
		private RelayCommand _nextPageCommand;
		private RelayCommand _deletePageCommand;
		private RelayCommand<string> _goToPageCommand;

		public FooterViewModel(IBottomPanelController controller,
			DocumentSizeVm documentSizeVm,
			ZoomVm zoomVm,
			EditorStateManager editorState,
			SelectedDocumentTagsVm tags,
			ToolControlsVm toolsVm,
			ITray tray,
			IDetailsView details,
			EditorShareManager shareManager)
		{
			// Controller must be set before any page command is first used; the commands capture
			// it then.
			Controller = controller;
			DocumentSize = documentSizeVm;
			Zoom = zoomVm;
			EditorState = editorState;
			Tags = tags;
			Tools = toolsVm;
			Tray = tray;
			Details = details;
			Share = shareManager;
		}

		public IBottomPanelController Controller { get; }

		public DocumentSizeVm DocumentSize { get; }

		public ZoomVm Zoom { get; }

		public EditorStateManager EditorState { get; }

		public SelectedDocumentTagsVm Tags { get; }

		public ToolControlsVm Tools { get; }

		public ITray Tray { get; }

		/// <summary>The tray's items and commands, for the footer's recent-files toggle.</summary>
		public TrayViewModel TrayModel => Tray?.Model;

		public IDetailsView Details { get; }

		public EditorShareManager Share { get; }

		public bool TrayOnboardingPopupOpen
		{
			get => _trayOnboardingPopupOpen;
			set => SetProperty(ref _trayOnboardingPopupOpen, value);
		}

		public bool EffectsOnboardingPopupOpen
		{
			get => _effectsOnboardingPopupOpen;
			set => SetProperty(ref _effectsOnboardingPopupOpen, value);
		}

		/// <summary>
		/// True while the footer offers to finish the capture with a preset, which takes the place of the scrolling
		/// capture warning (the host then completes the panoramic capture at once).
		/// </summary>
		public bool CanShowFinishPreset
		{
			get => _canShowFinishPreset;
			set => SetProperty(ref _canShowFinishPreset, value);
		}

		/// <summary>The multi-page popup's next page and delete page, as far as the host allows them.</summary>
		public RelayCommand NextPageCommand => _nextPageCommand ??= new RelayCommand(Controller.OnNextPage, Controller.NextPageEnabled);

		/// <summary>
		/// Created once on first use, so bindings always see the same instance. The host's
		/// DeletePageEnabled decides whether it can run.
		/// </summary>
		public RelayCommand DeletePageCommand => _deletePageCommand ??= new RelayCommand(Controller.OnDeletePage, Controller.DeletePageEnabled);

		/// <summary>The multi-page popup's page box: goes to the page whose number is typed (other text is ignored).</summary>
		public RelayCommand<string> GoToPageCommand => _goToPageCommand ??= new RelayCommand<string>(page =>
		{
			// TryParse takes a sign and surrounding spaces: "3" and " -2" reach GoToPage as 3 and
			// -2 with no range check here, while "abc" or "" does nothing.
			if (int.TryParse(page, out var number))
			{
				Controller.GoToPage(number);
			}
		});
	}
}
