using EditorDotNet.Utils;
using SnagitCommonDotNet.EffectVms;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.Effects
{
    /// <summary>
    /// The effects the Effects menu and the toolbar open: which effect's properties the effects panel shows.
    /// Opening one asks the host to prepare its live preview.
    /// </summary>
    public sealed class EditorEffectsVm : ViewModelBase
    {
        private readonly IEffectsController _controller;
        private readonly EditorStateManager _editorState;
        private EffectType _selectedEffect = EffectType.EffectNone;
        private RelayCommand<EffectType> _activateEffectCommand;
        private RelayCommand<EffectType> _showHideEffectPropsCommand;

        public EditorEffectsVm(IEffectsController controller, EditorStateManager editorState)
        {
            _controller = controller;
            _editorState = editorState;
        }

        /// <summary>The effect whose properties are shown (EffectNone: none).</summary>
        public EffectType SelectedEffect
        {
            get => _selectedEffect;
            set
            {
                if (SetProperty(ref _selectedEffect, value))
                {
                    OnPropertyChanged(nameof(EffectPropertiesVisible));
                }
            }
        }

        public bool EffectPropertiesVisible => SelectedEffect != EffectType.EffectNone;

        /// <summary>Opens an effect's properties (the host prepares its preview), when the host can apply it.</summary>
        public RelayCommand<EffectType> ActivateEffectCommand =>
            _activateEffectCommand ?? (_activateEffectCommand = new RelayCommand<EffectType>(ActivateEffect,
                effect => _editorState.IsImageView && _controller.CanApplyEffect(effect)));

        /// <summary>Opens an effect's properties, or closes them when that effect is already shown.</summary>
        public RelayCommand<EffectType> ShowHideEffectPropsCommand =>
            _showHideEffectPropsCommand ?? (_showHideEffectPropsCommand = new RelayCommand<EffectType>(effect =>
            {
                if (effect == SelectedEffect)
                {
                    _controller.CancelEffect();
                    SelectedEffect = EffectType.EffectNone;
                }
                else
                {
                    ActivateEffect(effect);
                }
            }));

        private void ActivateEffect(EffectType effect)
        {
            if (_controller.PrepareToPreviewEffect(effect))
            {
                SelectedEffect = effect;
            }
        }
    }
}
