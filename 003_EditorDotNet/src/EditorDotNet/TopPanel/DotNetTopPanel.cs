/*
 * Wraps the top panel for the panel host. It registers the controller, builds the TopPanelControls
 * view over the given view model, and forwards host notifications into that view model or into the
 * onboarding state.
 */
using EditorDotNet.Onboarding;
using EditorDotNet.Panels;
using FromPanels = global::Panels;

namespace EditorDotNet.TopPanel
{
	[CodeGeneration.Classification.DependencyResolution(typeof(ITopPanelInterop))]
	internal sealed class DotNetTopPanel : DotNetCommonPanel, ITopPanelInterop, FromPanels.IPanelInterop
	{
		private readonly TopPanelControlsVm _model;

		public DotNetTopPanel(ITopPanelController topPanelController, TopPanelControlsVm model)
		{
			SetPanelController(topPanelController);
			_model = model;

			var control = new TopPanelControls(_model);
			SetPanelControls(control);
			OnboardingVm.Instance().CheckForCompletedOnboardingSets();
		}

		public override bool IsPanelSizeToContent() => true;

		public override FromPanels.PanelSizing GetPanelSizing() => FromPanels.PanelSizing.Width;

		public void ShowBlockedByMobileTransferPopup()
		{
			_model.CloseBlockedByTransferPopupOpen = true;
		}

		public void RegistrationChanged()
		{
			_model.UpdateRegistrationState();
		}

		public void DrawObjectCreated()
		{
			// Creating a drawing object counts as finishing the Markup onboarding step.
			OnboardingVm.Instance().MarkCompleted(OnboardingType.Markup);
		}
	}
}
