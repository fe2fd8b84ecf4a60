/*
 * Builds the side panel and hands it to the shared panel base. The constructor creates the
 * controls and binds them to a new view model made from the editor state, effects and tool view
 * models. It then registers the controller and the controls with the base class. The panel sizes
 * to its content along the height, and focus requests go on to the controls.
 */
using EditorDotNet.Draw;
using EditorDotNet.Effects;
using EditorDotNet.Panels;
using EditorDotNet.Utils;
using Panels;
using ToolsManager;
using EditorDotNet.ToolsManager;

namespace EditorDotNet.SidePanel
{
    [CodeGeneration.Classification.DependencyResolution(typeof(ISidePanelInterop))]
    class DotNetSidePanel : DotNetCommonPanel, ISidePanelInterop
    {
        public DotNetSidePanel(ISidePanelController controller, EditorStateManager editorState,
            EffectsPanelControlsVm editorEffectsVm, ToolControlsVm toolsVm)
        {
            // The view model is created here and lives as the controls' DataContext, so each panel
            // instance gets its own.
            var sidePanelControls = new SidePanelControls()
            {
                DataContext = new SidePanelControlsVm(editorState, editorEffectsVm, toolsVm)
            };
            SetPanelController(controller);
            SetPanelControls(sidePanelControls);
        }

        public override bool IsPanelSizeToContent()
        {
            return true;
        }

        public override PanelSizing GetPanelSizing()
        {
            return PanelSizing.Height;
        }

        public void SetFocus()
        {
            // Focus is forwarded only when the stored controls are a SidePanelControls; otherwise
            // the call does nothing.
            if (GetPanelControls() is SidePanelControls controls)
            {
                controls.SetFocus();
            }
        }
    }
}
