/*
 * Turns the editor state's SidePanelVisibility into two booleans the side panel view binds to.
 * Since both compare the same value against different states, at most one of them is true at a
 * time. The view model listens to the editor state and re-raises both booleans whenever that state
 * changes.
 */
using System.ComponentModel;
using EditorDotNet.Effects;
using EditorDotNet.ToolsManager;
using EditorDotNet.Utils;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.SidePanel
{
    /// <summary>The side panel: the tool properties or the effects, as the editor state says (SidePanelVisibility).</summary>
    internal sealed class SidePanelControlsVm : ViewModelBase
    {
        public SidePanelControlsVm(EditorStateManager editorState, EffectsPanelControlsVm editorEffectsVm, ToolControlsVm toolsVm)
        {
            EditorState = editorState;
            Effects = editorEffectsVm;
            Tools = toolsVm;
            editorState.PropertyChanged += OnEditorStateChanged;
        }

        public EditorStateManager EditorState { get; }

        public EffectsPanelControlsVm Effects { get; }

        public ToolControlsVm Tools { get; }

        /// <summary>The tool properties panel is showing.</summary>
        public bool PropertiesVisible => EditorState.SidePanelVisibility == SidePanelState.PropertiesVisible;

        /// <summary>The effects panel is showing.</summary>
        public bool EffectsVisible => EditorState.SidePanelVisibility == SidePanelState.EffectsVisible;

        private void OnEditorStateChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty or null property name means every property of the sender changed, so the
            // panel flags are re-raised in that case too. Both are raised together because one
            // panel appearing means the other one hides.
            if (e.PropertyName == nameof(EditorStateManager.SidePanelVisibility) || string.IsNullOrEmpty(e.PropertyName))
            {
                OnPropertyChanged(nameof(PropertiesVisible));
                OnPropertyChanged(nameof(EffectsVisible));
            }
        }
    }
}
