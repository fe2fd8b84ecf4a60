using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using EditorDotNet.Utils;
using SnagitCommonDotNet.EffectVms;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.Effects
{
    /// <summary>
    /// The effects panel and the Effects menu: which effect's properties are open, previewing/applying/cancelling it through the
    /// host (<see cref="IEffectsController"/>), and the quick effects gallery the host loads (<see cref="IEffectsInterop"/>).
    /// </summary>
    public class EditorEffectsVm : ViewModelBase, IEffectsInterop
    {
        private readonly IEffectsController _controller;
        private readonly EditorStateManager _editorState;
        private EffectType _activeEffect = EffectType.EffectNone;
        private bool _isEffectPropsOpen;

        public EditorEffectsVm(IEffectsController controller, EditorStateManager editorState)
        {
            _controller = controller;
            _editorState = editorState;
        }

        public ObservableCollection<QuickEffectGalleryItemVm> QuickEffects { get; } = new ObservableCollection<QuickEffectGalleryItemVm>();

        /// <summary>The effect whose properties are open (EffectNone when none is).</summary>
        public EffectType ActiveEffect
        {
            get => _activeEffect;
            private set => SetProperty(ref _activeEffect, value);
        }

        public bool IsEffectPropsOpen
        {
            get => _isEffectPropsOpen;
            private set => SetProperty(ref _isEffectPropsOpen, value);
        }

        private ICommand _activateEffectCommand;

        /// <summary>From the Effects menu: shows the effects panel with this effect's properties open.</summary>
        public ICommand ActivateEffectCommand => _activateEffectCommand ??
            (_activateEffectCommand = new RelayCommand<EffectType>(ActivateEffect, type => _controller.CanApplyEffect(type)));

        private ICommand _showHideEffectPropsCommand;

        /// <summary>From the panel or the toolbar: opens this effect's properties, or closes them when they are open.</summary>
        public ICommand ShowHideEffectPropsCommand => _showHideEffectPropsCommand ??
            (_showHideEffectPropsCommand = new RelayCommand<EffectType>(ShowHideEffectProps));

        private ICommand _applyEffectCommand;
        public ICommand ApplyEffectCommand => _applyEffectCommand ?? (_applyEffectCommand = new RelayCommand(ApplyEffect, () => IsEffectPropsOpen));

        private ICommand _cancelEffectCommand;
        public ICommand CancelEffectCommand => _cancelEffectCommand ?? (_cancelEffectCommand = new RelayCommand(CancelEffect));

        private ICommand _applyQuickEffectCommand;
        public ICommand ApplyQuickEffectCommand => _applyQuickEffectCommand ?? (_applyQuickEffectCommand = new RelayCommand<QuickEffectGalleryItemVm>(item =>
        {
            if (item != null)
            {
                _controller.ApplyQuickEffect(item.Id);
                _controller.QuickEffectApplied();
            }
        }));

        private ICommand _previewQuickEffectCommand;
        public ICommand PreviewQuickEffectCommand => _previewQuickEffectCommand ?? (_previewQuickEffectCommand = new RelayCommand<QuickEffectGalleryItemVm>(item =>
        {
            if (item == null)
            {
                _controller.CancelLivePreview();
            }
            else
            {
                _controller.ShowQuickEffectLivePreview(item.Id);
            }
        }));

        private ICommand _addToQuickEffectsCommand;
        public ICommand AddToQuickEffectsCommand => _addToQuickEffectsCommand ?? (_addToQuickEffectsCommand = new RelayCommand(() => _controller.AddToQuickEffects()));

        private ICommand _deleteQuickEffectCommand;
        public ICommand DeleteQuickEffectCommand => _deleteQuickEffectCommand ?? (_deleteQuickEffectCommand = new RelayCommand<QuickEffectGalleryItemVm>(item =>
        {
            if (item != null)
            {
                _controller.DeleteQuickEffect(item.Id);
            }
        }));

        private ICommand _restoreDefaultQuickEffectsCommand;
        public ICommand RestoreDefaultQuickEffectsCommand => _restoreDefaultQuickEffectsCommand ?? (_restoreDefaultQuickEffectsCommand = new RelayCommand(() => _controller.RestoreDefaultQuickEffects()));

        private ICommand _helpCommand;
        public ICommand HelpCommand => _helpCommand ?? (_helpCommand = new RelayCommand(() => _controller.HelpEffects()));

        public void LoadQuickEffectsGallery(List<InteropQuickEffect> quickEffectsGallery)
        {
            QuickEffects.Clear();
            foreach (var effect in (quickEffectsGallery ?? new List<InteropQuickEffect>()).Where(e => e != null))
            {
                QuickEffects.Add(ToItem(effect));
            }
        }

        /// <summary>The user reordered the quick effects: the host keeps the new order.</summary>
        public void MoveQuickEffect(int from, int to)
        {
            if (from < 0 || to < 0 || from >= QuickEffects.Count || to >= QuickEffects.Count || from == to)
            {
                return;
            }

            QuickEffects.Move(from, to);
            _controller.UpdateGalleryOrder(QuickEffects.Select(q => new InteropQuickEffect { Id = q.Id }).ToList());
        }

        private static QuickEffectGalleryItemVm ToItem(InteropQuickEffect effect)
        {
            var item = new QuickEffectGalleryItemVm
            {
                Id = effect.Id,
                EdgeEffectsProps = effect.EdgeEffectsProps,
                ShadowEffectsProps = effect.ShadowEffectsProps,
                PageCurlEffectProps = effect.PageCurlEffectProps,
                ShearX = effect.ShearX,
                ShearY = effect.ShearY,
                PerspectiveX = effect.PerspectiveX,
                PerspectiveY = effect.PerspectiveY,
            };
            if (effect.HBitmap != IntPtr.Zero)
            {
                item.Thumbnail = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(effect.HBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty,
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                item.Thumbnail.Freeze();
            }

            return item;
        }

        private void ActivateEffect(EffectType effectType)
        {
            _editorState?.ShowEffectsPanel();
            if (ActiveEffect != effectType || !IsEffectPropsOpen)
            {
                ShowHideEffectProps(effectType);
            }
        }

        private void ShowHideEffectProps(EffectType effectType)
        {
            if (IsEffectPropsOpen && ActiveEffect == effectType)
            {
                CancelEffect();
                return;
            }

            if (IsEffectPropsOpen)
            {
                _controller.CancelEffect();
            }

            if (!_controller.PrepareToPreviewEffect(effectType))
            {
                ActiveEffect = EffectType.EffectNone;
                IsEffectPropsOpen = false;
                return;
            }

            ActiveEffect = effectType;
            IsEffectPropsOpen = true;
        }

        private void ApplyEffect()
        {
            var effect = ActiveEffect;
            _controller.ApplyEffect();
            _controller.EffectApplied(effect);
            Close();
        }

        private void CancelEffect()
        {
            if (IsEffectPropsOpen)
            {
                _controller.CancelEffect();
            }

            Close();
        }

        private void Close()
        {
            ActiveEffect = EffectType.EffectNone;
            IsEffectPropsOpen = false;
        }
    }
}
