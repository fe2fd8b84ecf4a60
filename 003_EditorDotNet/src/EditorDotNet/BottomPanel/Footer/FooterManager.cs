using System.Windows;
using EditorDotNet.BottomPanel.Tray;
using EditorDotNet.DetailsView;
using EditorDotNet.DocumentSize;
using EditorDotNet.Share;
using EditorDotNet.Tagging;
using EditorDotNet.Utils;
using EditorDotNet.Zoom;
using EditorDotNet.ToolsManager;
using SnagitCommonDotNet.Registry;
using ToolsManager;

namespace EditorDotNet.BottomPanel.Footer
{
	/// <summary>
	/// Footer and footer view model management manager.
	/// </summary>
	internal sealed class FooterManager : IFooter, IFooterInterop
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="FooterManager" /> class.
		/// </summary>
		/// <param name="controller">The controller.</param>
		/// <param name="documentSizeVm">The view model for the document size.</param>
		/// <param name="zoomVm">The view model for zoom.</param>
		/// <param name="editorState"><see cref="EditorStateManager"/> tracking <see cref="EditorState"/> for an editor instance.</param>
		/// <param name="tags">The tags view model.</param>
		/// <param name="toolsVm">The view model for the tools.</param>
		/// <param name="tray">The tray.</param>
		/// <param name="details">The details panel for the editor.</param>
		/// <param name="shareManager">The share manager for this editor instance.</param>
		public FooterManager(
			IBottomPanelController controller,
			DocumentSizeVm documentSizeVm,
			ZoomVm zoomVm,
			EditorStateManager editorState,
			SelectedDocumentTagsVm tags,
			ToolControlsVm toolsVm,
			ITray tray,
			IDetailsView details,
			EditorShareManager shareManager)
		{
			_editorState = editorState;
			_controller = controller;

			// The view model gets the same editor state and controller this manager keeps for
			// deciding which popups show.
			Model = new FooterViewModel(controller, documentSizeVm, zoomVm, editorState, tags, toolsVm, tray, details, shareManager);
		}

		#endregion

		#region Fields

		private readonly IBottomPanelController _controller;
		private readonly EditorStateManager _editorState;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the footer view model.
		/// </summary>
		public FooterViewModel Model { get; }

		#endregion

		/// <summary>
		/// Show tray onboarding popup.
		/// </summary>
		public void ShowTrayOnboardingPopup()
		{
			// Opens with no check on video view or on whether the tray is shown.
			Model.TrayOnboardingPopupOpen = true;
		}

		/// <summary>
		/// Show effects onboarding popup.
		/// </summary>
		/// <returns>True if the popup is shown, else false.</returns>
		public bool ShowEffectsOnboardingPopup()
		{
			// Do not show this popup for video.
			if (_editorState.IsVideoView)
				return false;
			
			// If effects are already visible, no popup opens but the method still returns true.
			// Only video view returns false.
			if (!_editorState.EffectsAreVisible)
			{
				Model.EffectsOnboardingPopupOpen = true;
			}

			return true;
		}

		/// <summary>
		/// Shows the scrolling capture warning popup (if applicable).
		/// </summary>
		public void ShowScrollingCaptureWarningPopup()
		{
			// With no editor state nothing happens, not even the panoramic completion below.
			if (Model.EditorState == null)
				return;

			// The finish preset wins over the warning. The warning is hidden and the host is told
			// at once, without reading the registry setting.
			if (Model.CanShowFinishPreset)
			{
				Model.EditorState.ScrollingCaptureWarningPopupIsVisible = false;
				_controller.OnClosePanoramicCompleted();
				return;
			}

			// With the setting off, the current visibility is left unchanged rather than set to
			// false.
			if (RegistryConfig.GetValue(BoolItem.ShowScrollingCaptureWarningPopUp))
			{
				Model.EditorState.ScrollingCaptureWarningPopupIsVisible = true;
			}
		}

		/// <summary>
		/// Hides the scrolling capture warning popup.
		/// </summary>
		public void HideScrollingCaptureWarningPopup()
		{
			if (Model.EditorState != null)
			{
				Model.EditorState.ScrollingCaptureWarningPopupIsVisible = false;
			}
		}
	}
}
