/*
 * Drives the effects panel. It keeps one settings object per effect type, tracks which effect's
 * property popup is open, and forwards previews, commits and applies to an IEffectsController.
 * Opening an effect runs through OnShowHideEffectProps, then PrepareToPreviewEffect, then
 * SetCurrentEffect. SetCurrentEffect hooks the settings' PropertyChanged, so each edit goes
 * through QueueEffectPreview, where a 500 ms DispatcherTimer throttles calls to PreviewEffect.
 * Closing the popup stops the timer and cancels the preview, except while OnApplyEffect is
 * running, which _applyingEffect marks. The quick-effects gallery is loaded from interop data,
 * reordered by drag swaps, and reported back to the controller as an Id order.
 */
namespace EditorDotNet.Effects
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Input;
    using System.Windows.Threading;
    using EditorDotNet.TopPanel;
    using EditorDotNet.Utils;
    using SnagitCommonDotNet;
    using SnagitCommonDotNet.EffectVms;
    using SnagitCommonDotNetRes;
    using EditorDotNet.ToolsManager;
    using global::ToolsManager;
    using WPFCommonControls;
    using WPFCommonControls.AttachedBehaviors;
    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;

    /// <summary>
    /// Implements IItemsControlItemSwapperHost so the gallery can be reordered by dragging, and
    /// IEffectsInterop so the controller can push gallery contents in.
    /// </summary>
    public class EffectsPanelControlsVm : ViewModelBase, IItemsControlItemSwapperHost, IEffectsInterop
    {
        /// <summary>
        /// The controller, editor state and tool switcher are later dereferenced without checks
        /// (apart from HelpEffects), so they are expected to be non-null.
        /// </summary>
        public EffectsPanelControlsVm(
            IEffectsController controller, EditorStateManager editorState, IToolSwitcher tools)
        {
            _controller = controller;
            _editorState = editorState;
            _tools = tools;
            // The caption's ImageCaption is subscribed once here for the object's lifetime,
            // separately from the per-activation subscribe and unsubscribe done for the current
            // settings. Any change queues a preview, but PreviewEffect only acts on the current
            // type.
            _captionEffectSettings.ImageCaption.PropertyChanged += OnEffectSettingsChanged;
            // Starting gallery row height, an absolute GridLength of 132 device-independent
            // pixels.
            QuickEffectsGalleryHeight = new GridLength(132.0);

            // The default constructor binds the timer to the constructing thread's dispatcher, so
            // Tick runs on the UI thread alongside the property handlers. The 500 ms interval is
            // the throttle window for previews.
            _previewTimer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(500.0),
            };

            // Trailing edge of the throttle: if settings changed while the window was open,
            // preview once with the latest values, then stop so the next change previews at once.
            // Example: edits at 0, 100 and 300 ms give one preview at 0 ms and one at 500 ms; a
            // later edit at 700 ms previews immediately.
            _previewTimer.Tick += (sender, args) =>
                {
                    if (_effectQueued == true)
                    {
                        _effectQueued = false;
                        PreviewEffect();
                    }

                    _previewTimer.Stop();
                };
        }

        #region Actions

        /// <summary>
        /// Persists the current settings through the controller, only for the five types that
        /// CanAddQuickEffect also accepts; any other type does nothing. OnAddToQuickEffects and
        /// OnApplyEffect call this before their own controller calls.
        /// </summary>
        private void CommitCurrentEffectSettings()
        {
            switch (CurrentEffectType)
            {
                case EffectType.Border:
                    _controller.CommitBorderEffect();
                    break;

                case EffectType.Edge:
                    _controller.CommitEdgeEffect();
                    break;

                case EffectType.PerspectiveShear:
                    _controller.CommitPerspectiveShearEffect();
                    break;

                case EffectType.PageCurl:
                    _controller.CommitPageCurlEffect();
                    break;

                case EffectType.Shadow:
                    _controller.CommitShadowEffect();
                    break;
            }
        }

        /// <summary>
        /// Leading edge of the throttle: with no window running, preview now and open a 500 ms
        /// window. Edits inside the window only set _effectQueued, so the Tick handler previews
        /// once more when the window ends.
        /// </summary>
        private void QueueEffectPreview()
        {
            if (_previewTimer.IsEnabled == false)
            {
                PreviewEffect();
                _previewTimer.Start();
            }
            else
            {
                _effectQueued = true;
            }
        }

        /// <summary>
        /// Sends the settings object for CurrentEffectType to the controller. It is skipped while
        /// the popup is closed unless forced. SetCurrentEffect forces it because
        /// OnShowHideEffectProps sets EffectPropsAreOpen only after SetCurrentEffect has returned.
        /// </summary>
        private void PreviewEffect(bool forcePreview = false)
        {
            if (EffectPropsAreOpen == false && forcePreview == false)
            {
                return;
            }

            switch (CurrentEffectType)
            {
                case EffectType.Filter:
                    _controller.PreviewEffect(_filterEffectSettings);
                    break;

                case EffectType.Border:
                    _controller.PreviewEffect(_borderEffectSettings);
                    break;

                case EffectType.Shadow:
                    _controller.PreviewEffect(_shadowEffectSettings);
                    break;

                case EffectType.ColorReplacement:
                    _controller.PreviewEffect(_colorReplacementEffectSettings);
                    break;

                case EffectType.Edge:
                    _controller.PreviewEffect(_edgeEffectSettings);
                    break;

                case EffectType.ColorAdjustment:
                    _controller.PreviewEffect(_colorAdjustmentEffectSettings);
                    break;

                // A watermark preview needs an existing file on disk; with a missing or unset
                // path, nothing is sent to the controller.
                case EffectType.Watermark:
                    if (File.Exists(_watermarkEffectSettings.FilePath))
                    {
                        _controller.PreviewEffect(_watermarkEffectSettings);
                    }
                    break;

                case EffectType.PerspectiveShear:
                    _controller.PreviewEffect(_perspectiveShearEffectSettings);
                    break;

                case EffectType.PageCurl:
                    _controller.PreviewEffect(_pageCurlEffectSettings);
                    break;

                case EffectType.SpotlightMagnify:
                    _controller.PreviewEffect(_spotlightMagnifyEffectSettings);
                    break;

                case EffectType.CaptureInfo:
                    _controller.PreviewEffect(_captionEffectSettings);
                    break;

                // None clears the preview through CancelEffect instead of sending settings.
                case EffectType.None:
                    _controller.CancelEffect();
                    break;
            }
        }

        /// <summary>
        /// Makes effectType current, creating default settings for the three lazily held types on
        /// first use. It returns false only for SpotlightMagnify when the controller can't apply
        /// it; in that case the caller does not open the popup.
        /// </summary>
        private bool SetCurrentEffect(EffectType effectType)
        {
            switch (effectType)
            {
                case EffectType.ColorReplacement:
                    // These three settings fields have no initializer. They come from the
                    // Set*Props methods or, if still null, from DefaultEffectSettings here.
                    if (_colorReplacementEffectSettings == null)
                    {
                        SetColorReplacementProps((EffectSettingsColorReplacement)DefaultEffectSettings.FromType(effectType));
                    }
                    break;

                case EffectType.SpotlightMagnify:
                    // When the controller refuses spotlight-magnify, the tool switches to
                    // Selection mode if needed, the popup closes and the selection notification
                    // opens, which makes CurrentToggledEffect report SpotlightMagnify.
                    // CurrentEffectType is not changed on this path.
                    if (!_controller.CanApplyEffect(EffectType.SpotlightMagnify))
                    {
                        if (_tools.CurrentToolMode != ToolMode.Selection)
                        {
                            _tools.SwitchToToolMode(ToolMode.Selection, true, false);
                        }

                        EffectPropsAreOpen = false;
                        SpotlightMagifySelectionNotificationOpen = true;
                        return false;
                    }

                    if (_spotlightMagnifyEffectSettings == null)
                    {
                        SetSpotlightMagnifyProps((EffectSettingsSpotlightMagnify)DefaultEffectSettings.FromType(effectType));
                    }
                    break;

                case EffectType.Watermark:
                    if (_watermarkEffectSettings == null)
                    {
                        SetWatermarkProps((EffectSettingsWatermark)DefaultEffectSettings.FromType(effectType));
                    }
                    break;
            }

            // Setting the type raises the dependent notifications. The new settings then get the
            // stay-open command and the change handler that drives throttled previews.
            // OnShowHideEffectProps removes both before the next activation, so repeated
            // activations never stack handlers on one object.
            CurrentEffectType = effectType;
            if (CurrentEffectType != EffectType.None)
            {
                CurrentEffectSettings.KeepControlOpenCommand = EffectPopupShouldStayOpenCommand;
                CurrentEffectSettings.PropertyChanged += OnEffectSettingsChanged;
                PreviewEffect(true);
            }

            return true;
        }

        /// <summary>
        /// Shared handler for settings PropertyChanged, color-replacement entry changes and caption
        /// changes; all of them feed the same throttle.
        /// </summary>
        private void OnEffectSettingsChanged(object sender, EventArgs e)
        {
            QueueEffectPreview();
        }

        /// <summary>
        /// NewItems is null for removals and resets, so the empty array makes the loop run zero
        /// times. Added replacement entries get the change handler, so editing one also previews.
        /// Every collection change, including a removal, queues a preview.
        /// </summary>
        private void OnColorReplacementsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (INotifyPropertyChanged colorReplacement in e.NewItems ?? new object[0])
            {
                colorReplacement.PropertyChanged += OnEffectSettingsChanged;
            }

            QueueEffectPreview();
        }

        /// <summary>
        /// Shows the panel, then opens the effect's popup only if it isn't already the toggled one,
        /// because OnShowHideEffectProps would close the popup on a repeat of the same type.
        /// </summary>
        private void ActivateEffect(EffectType effectType)
        {
            _editorState.ShowEffectsPanel();
            if (CurrentToggledEffect != effectType)
            {
                OnShowHideEffectProps(effectType);
            }
        }

        #endregion Actions

        #region Fields

        /// <summary>
        /// Running means a throttle window is open; QueueEffectPreview starts it and the Tick
        /// handler stops it.
        /// </summary>
        private readonly DispatcherTimer _previewTimer;
        private readonly IEffectsController _controller;
        private readonly EditorStateManager _editorState;
        private readonly IToolSwitcher _tools;

        /// <summary>
        /// True when a change arrived inside the current throttle window and a trailing preview is
        /// owed. It is cleared by Tick and wherever previews are stopped.
        /// </summary>
        private bool _effectQueued = false;
        private SnagitCommonDotNet.EffectVms.EffectSettingsColorReplacement _colorReplacementEffectSettings;
        private SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify _spotlightMagnifyEffectSettings;
        private SnagitCommonDotNet.EffectVms.EffectSettingsWatermark _watermarkEffectSettings;

        private SnagitCommonDotNet.EffectVms.EffectType _currentEffectType;
        /// <summary>
        /// Set only around the close-and-apply sequence in OnApplyEffect, so that the
        /// EffectPropsAreOpen setter skips CancelEffect.
        /// </summary>
        private bool _applyingEffect = false;
        private bool _effectPropsAreOpen;
        /// <summary>
        /// Raised during OnSelectWatermarkFile's file picker and OnApplyEffect's CanApplyEffect
        /// check, or through EffectPopupShouldStayOpenCommand.
        /// </summary>
        private bool _effectPropsShouldStayOpen = false;
        /// <summary>
        /// While true, CurrentToggledEffect reports SpotlightMagnify even though the popup is
        /// closed.
        /// </summary>
        private bool _spotlightMagifySelectionNotificationOpen;

        private ObservableCollection<QuickEffectGalleryItemVm> _quickEffectGallery;
        private GridLength _quickEffectsGalleryHeight;

        private RelayCommand _showEffectsHelpCommand;
        private RelayCommand<SnagitCommonDotNet.EffectVms.EffectType> _showHideEffectPropsCommand;
        private RelayCommand<bool> _effectPopupShouldStayOpenCommand;
        private RelayCommand<string> _applyQuickEffectCommand;
        private RelayCommand _addToQuickEffectsCommand;
        private RelayCommand<string> _deleteQuickEffectCommand;
        private RelayCommand<string> _showQuickEffectLivePreviewCommand;
        private RelayCommand _cancelLivePreviewCommand;
        private RelayCommand _restoreQuickEffectsCommand;
        private RelayCommand<SnagitCommonDotNet.EffectVms.EffectSettings> _previewEffectCommand;
        private RelayCommand<SnagitCommonDotNet.EffectVms.EffectSettingsWatermark> _selectWatermarkFileCommand;
        private RelayCommand _applyEffectCommand;
        private ICommand _activateEffectCommand;

        #endregion Fields

        #region Effect props

        /// <summary>
        /// These eight settings objects live as long as this view model and are reused on every
        /// activation, so their values persist between popup openings. Border starts black and
        /// Filter starts with advanced filters shown.
        /// </summary>
        private readonly SnagitCommonDotNet.EffectVms.EffectSettingsBorder _borderEffectSettings =
            new SnagitCommonDotNet.EffectVms.EffectSettingsBorder() { MainColor = new InteropColor { Red = 0, Green = 0, Blue = 0 } };
        private readonly SnagitCommonDotNet.EffectVms.EffectSettingsEdge _edgeEffectSettings =
            new SnagitCommonDotNet.EffectVms.EffectSettingsEdge();
        private readonly SnagitCommonDotNet.EffectVms.EffectSettingsPerspectiveShear _perspectiveShearEffectSettings =
            new SnagitCommonDotNet.EffectVms.EffectSettingsPerspectiveShear();
        private readonly SnagitCommonDotNet.EffectVms.EffectSettingsPageCurl _pageCurlEffectSettings =
            new SnagitCommonDotNet.EffectVms.EffectSettingsPageCurl();
        private readonly SnagitCommonDotNet.EffectVms.EffectSettingsShadow _shadowEffectSettings =
            new SnagitCommonDotNet.EffectVms.EffectSettingsShadow();
        private readonly SnagitCommonDotNet.EffectVms.EffectSettingsFilter _filterEffectSettings =
            new SnagitCommonDotNet.EffectVms.EffectSettingsFilter() { ShowAdvancedFilters = true };
        private readonly SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment _colorAdjustmentEffectSettings =
            new SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment();
        private readonly EffectSettingsCaption _captionEffectSettings = new EffectSettingsCaption();

        #endregion Effect props

        #region Interface implementations

        #region IItemsControlItemSwapperHost

        /// <summary>
        /// One drag-reorder step: moves the dragged item to the target's index in place, so the
        /// collection raises a single Move notification. Objects that aren't gallery items are
        /// ignored. Example: with [a, b, c], Swap(a, c) removes a at index 0 and reinserts it at
        /// index 2, giving [b, c, a].
        /// </summary>
        public void Swap(object fromObject, object toObject)
        {
            var fromGalleryItem = fromObject as QuickEffectGalleryItemVm;
            var toGalleryItem = toObject as QuickEffectGalleryItemVm;
            if (fromGalleryItem != null && toGalleryItem != null)
            {
                QuickEffectGallery.Move(QuickEffectGallery.IndexOf(fromGalleryItem),
                    QuickEffectGallery.IndexOf(toGalleryItem));
            }
        }

        /// <summary>
        /// Sends the whole current order to the controller as a list of records that carry only Id;
        /// every other field is left at its default.
        /// </summary>
        public void CommitSwap()
        {
            _controller.UpdateGalleryOrder(QuickEffectGallery.Select(item => new InteropQuickEffect() { Id = item.Id }).ToList());
        }

        /// <summary>
        /// Every item may be dragged.
        /// </summary>
        public bool AllowSwap(object fromObject)
        {
            return true;
        }

        #endregion IItemsControlItemSwapperHost

        #region IEffectsInterop

        /// <summary>
        /// Replaces the gallery collection, which raises a change for QuickEffectGallery, rather
        /// than editing it. A null list gives an empty gallery and null entries are skipped. A zero
        /// HBitmap leaves Thumbnail null; otherwise a BitmapSource is built from the handle with no
        /// palette.
        /// </summary>
        public void LoadQuickEffectsGallery(List<InteropQuickEffect> quickEffectsGallery)
        {
            QuickEffectGallery = new ObservableCollection<QuickEffectGalleryItemVm>(
                (quickEffectsGallery ?? new List<InteropQuickEffect>()).Where(effect => effect != null).Select(effect => new QuickEffectGalleryItemVm
                {
                    Id = effect.Id,
                    Thumbnail = effect.HBitmap == IntPtr.Zero ? null : Imaging.CreateBitmapSourceFromHBitmap(effect.HBitmap, IntPtr.Zero, Int32Rect.Empty,
                        System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()),
                    EdgeEffectsProps = effect.EdgeEffectsProps,
                    ShadowEffectsProps = effect.ShadowEffectsProps,
                    PageCurlEffectProps = effect.PageCurlEffectProps,
                    ShearX = effect.ShearX,
                    ShearY = effect.ShearY,
                    PerspectiveX = effect.PerspectiveX,
                    PerspectiveY = effect.PerspectiveY,
                }));
        }

        #endregion IEffectsInterop

        #endregion Interface implementations

        #region Properties

        #region Internal functions to set this control's local variable

        /// <summary>
        /// Hooks the replacement list so that additions and removals queue previews. The object's
        /// own PropertyChanged is hooked later, by SetCurrentEffect. SetCurrentEffect also calls
        /// this method when it creates the defaults.
        /// </summary>
        public void SetColorReplacementProps(SnagitCommonDotNet.EffectVms.EffectSettingsColorReplacement colorReplacementProps)
        {
            colorReplacementProps.ColorReplacements.CollectionChanged += OnColorReplacementsChanged;
            _colorReplacementEffectSettings = colorReplacementProps;
        }

        /// <summary>
        /// Only stores the object; its change handler is attached when SetCurrentEffect activates
        /// it.
        /// </summary>
        public void SetSpotlightMagnifyProps(SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify spotlightMagnifyProps)
        {
            _spotlightMagnifyEffectSettings = spotlightMagnifyProps;
        }

        /// <summary>
        /// Gives the settings object this view model's file-picker command, so the watermark UI
        /// reaches OnSelectWatermarkFile.
        /// </summary>
        public void SetWatermarkProps(SnagitCommonDotNet.EffectVms.EffectSettingsWatermark watermarkProps)
        {
            watermarkProps.SelectWatermarkFileCommand = SelectWatermarkFileCommand;
            _watermarkEffectSettings = watermarkProps;
        }

        #endregion Internal functions to set this control's local variable

        public EditorStateManager EditorState
        {
            get { return _editorState; }
        }

        /// <summary>
        /// Maps CurrentEffectType to its settings object. None gives null, and the three lazily
        /// created types can be null until they are first set. Code in this class reads it only
        /// after checking that the type isn't None.
        /// </summary>
        public SnagitCommonDotNet.EffectVms.EffectSettings CurrentEffectSettings
        {
            get
            {
                switch (_currentEffectType)
                {
                    case EffectType.Filter:
                        return _filterEffectSettings;
                    case EffectType.Border:
                        return _borderEffectSettings;
                    case EffectType.Shadow:
                        return _shadowEffectSettings;
                    case EffectType.ColorReplacement:
                        return _colorReplacementEffectSettings;
                    case EffectType.Edge:
                        return _edgeEffectSettings;
                    case EffectType.ColorAdjustment:
                        return _colorAdjustmentEffectSettings;
                    case EffectType.Watermark:
                        return _watermarkEffectSettings;
                    case EffectType.PerspectiveShear:
                        return _perspectiveShearEffectSettings;
                    case EffectType.PageCurl:
                        return _pageCurlEffectSettings;
                    case EffectType.SpotlightMagnify:
                        return _spotlightMagnifyEffectSettings;
                    case EffectType.CaptureInfo:
                        return _captionEffectSettings;
                    default:
                        return null;
                }
            }
        }

        public SnagitCommonDotNet.EffectVms.EffectType CurrentEffectType
        {
            get
            {
                return _currentEffectType;
            }

            // SetProperty reports whether the value changed; only then are the three computed
            // properties that depend on the type announced again.
            set
            {
                bool compareResult = SetProperty(ref _currentEffectType, value);
                if (compareResult)
                {
                    OnPropertyChanged("CurrentEffectSettings");
                    OnPropertyChanged("CurrentToggledEffect");
                    OnPropertyChanged("CanAddQuickEffect");
                }
            }
        }

        /// <summary>
        /// The effect the UI should show as toggled: an open spotlight notification wins; otherwise
        /// the current type while its popup is open, else None.
        /// </summary>
        public EffectType CurrentToggledEffect
        {
            get
            {
                if (SpotlightMagifySelectionNotificationOpen)
                {
                    return EffectType.SpotlightMagnify;
                }

                return EffectPropsAreOpen ? CurrentEffectType : EffectType.None;
            }
        }

        /// <summary>
        /// True for the same five types that CommitCurrentEffectSettings handles.
        /// </summary>
        public bool CanAddQuickEffect
        {
            get
            {
                switch (CurrentEffectType)
                {
                    case EffectType.Border:
                    case EffectType.Shadow:
                    case EffectType.Edge:
                    case EffectType.PerspectiveShear:
                    case EffectType.PageCurl:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Closing stops the throttle, drops any owed trailing preview and cancels the controller's
        /// preview, except inside OnApplyEffect where _applyingEffect is set. Opening has no effect
        /// here beyond the CurrentToggledEffect notification.
        /// </summary>
        public bool EffectPropsAreOpen
        {
            get { return _effectPropsAreOpen; }
            set
            {
                bool compareResult = SetProperty(ref _effectPropsAreOpen, value);
                if (compareResult)
                {
                    if (value == false)
                    {
                        _previewTimer.Stop();
                        _effectQueued = false;
                        if (_applyingEffect == false)
                        {
                            _controller.CancelEffect();
                        }
                    }

                    OnPropertyChanged("CurrentToggledEffect");
                }
            }
        }

        public bool EffectPropsShouldStayOpen
        {
            get { return _effectPropsShouldStayOpen; }
            set { SetProperty(ref _effectPropsShouldStayOpen, value); }
        }

        public bool SpotlightMagifySelectionNotificationOpen
        {
            get { return _spotlightMagifySelectionNotificationOpen; }
            set
            {
                if (SetProperty(ref _spotlightMagifySelectionNotificationOpen, value))
                {
                    OnPropertyChanged("CurrentToggledEffect");
                }
            }
        }

        public ObservableCollection<QuickEffectGalleryItemVm> QuickEffectGallery
        {
            get { return _quickEffectGallery; }
            set { SetProperty(ref _quickEffectGallery, value); }
        }

        public GridLength QuickEffectsGalleryHeight
        {
            get { return _quickEffectsGalleryHeight; }
            set { SetProperty(ref _quickEffectsGalleryHeight, value); }
        }

        #endregion Properties

        #region Commands

        /// <summary>From the Effects menu: shows the effects panel with this effect's properties open.</summary>
        public ICommand ActivateEffectCommand => _activateEffectCommand ??
            (_activateEffectCommand = new RelayCommand<EffectType>(ActivateEffect, type => _controller.CanApplyEffect(type)));

        /// <summary>
        /// Each command is created on first read and cached, so every binding gets the same
        /// instance.
        /// </summary>
        public RelayCommand ShowEffectsHelpCommand
        {
            get
            {
                return _showEffectsHelpCommand ??
                    (_showEffectsHelpCommand = new RelayCommand(HelpEffects));
            }
        }

        private void HelpEffects()
        {
            _controller?.HelpEffects();
        }

        /// <summary>
        /// Toggles an effect's popup; the command can always execute.
        /// </summary>
        public RelayCommand<SnagitCommonDotNet.EffectVms.EffectType> ShowHideEffectPropsCommand
        {
            get
            {
                return _showHideEffectPropsCommand ??
                    (_showHideEffectPropsCommand = new RelayCommand<SnagitCommonDotNet.EffectVms.EffectType>(
                        OnShowHideEffectProps,
                        unused => true));
            }
        }

        /// <summary>
        /// The same effect while open closes the popup. A different effect while open first stops
        /// the throttle and cancels the old preview directly, leaving EffectPropsAreOpen true,
        /// because going through the setter would close the popup. The old settings are then
        /// detached, and the new effect opens only if the controller prepares it and
        /// SetCurrentEffect succeeds.
        /// </summary>
        private void OnShowHideEffectProps(EffectType effectType)
        {
            if (EffectPropsAreOpen)
            {
                if (effectType == CurrentToggledEffect)
                {
                    EffectPropsAreOpen = false;
                    return;
                }

                _previewTimer.Stop();
                _effectQueued = false;
                _controller.CancelEffect();
            }

            // Detaching before the switch stops edits to an inactive effect from queuing previews
            // and keeps handlers from stacking when that effect is activated again.
            if (CurrentEffectType != EffectType.None)
            {
                CurrentEffectSettings.PropertyChanged -= OnEffectSettingsChanged;
                CurrentEffectSettings.KeepControlOpenCommand = null;
            }

            // If the controller declines, CurrentEffectType keeps its old value and
            // EffectPropsAreOpen is not changed here.
            if (_controller.PrepareToPreviewEffect(effectType))
            {
                if (SetCurrentEffect(effectType) == true)
                {
                    EffectPropsAreOpen = true;
                }
            }
        }

        /// <summary>
        /// Each current settings object receives this as KeepControlOpenCommand, which lets the
        /// popup content set EffectPropsShouldStayOpen.
        /// </summary>
        public RelayCommand<bool> EffectPopupShouldStayOpenCommand
        {
            get
            {
                return _effectPopupShouldStayOpenCommand ??
                    (_effectPopupShouldStayOpenCommand = new RelayCommand<bool>(OnEffectPopupShouldStayOpen));
            }
        }

        private void OnEffectPopupShouldStayOpen(bool shouldStayOpen)
        {
            EffectPropsShouldStayOpen = shouldStayOpen;
        }

        public RelayCommand<string> ApplyQuickEffectCommand
        {
            get
            {
                return _applyQuickEffectCommand ??
                       (_applyQuickEffectCommand = new RelayCommand<string>(OnApplyQuickEffect));
            }
        }

        /// <summary>
        /// QuickEffectApplied is reported to the controller before ApplyQuickEffect runs with the
        /// same Id.
        /// </summary>
        private void OnApplyQuickEffect(string effectId)
        {
            _controller.QuickEffectApplied();
            _controller.ApplyQuickEffect(effectId);
        }

        public RelayCommand AddToQuickEffectsCommand
        {
            get
            {
                return _addToQuickEffectsCommand ??
                       (_addToQuickEffectsCommand = new RelayCommand(OnAddToQuickEffects));
            }
        }

        /// <summary>
        /// Commits first so that the controller adds the values being edited; for types outside
        /// CanAddQuickEffect's five, nothing is committed.
        /// </summary>
        private void OnAddToQuickEffects()
        {
            CommitCurrentEffectSettings();
            _controller.AddToQuickEffects();
        }

        public RelayCommand<string> DeleteQuickEffectCommand
        {
            get
            {
                return _deleteQuickEffectCommand ??
                       (_deleteQuickEffectCommand = new RelayCommand<string>(OnDeleteQuickEffect));
            }
        }

        private void OnDeleteQuickEffect(string effectId)
        {
            _controller.DeleteQuickEffect(effectId);
        }

        public RelayCommand<string> ShowQuickEffectLivePreviewCommand
        {
            get
            {
                return _showQuickEffectLivePreviewCommand ??
                       (_showQuickEffectLivePreviewCommand = new RelayCommand<string>(OnShowQuickEffectLivePreview));
            }
        }

        /// <summary>
        /// Asks the controller to preview a gallery entry by Id, independently of the throttled
        /// effect preview.
        /// </summary>
        private void OnShowQuickEffectLivePreview(string effectId)
        {
            _controller.ShowQuickEffectLivePreview(effectId);
        }

        public RelayCommand CancelLivePreviewCommand
        {
            get
            {
                return _cancelLivePreviewCommand ??
                       (_cancelLivePreviewCommand = new RelayCommand(OnCancelLivePreview));
            }
        }

        private void OnCancelLivePreview()
        {
            _controller.CancelLivePreview();
        }
        
        public RelayCommand RestoreQuickEffectsCommand
        {
            get
            {
                return _restoreQuickEffectsCommand ??
                    (_restoreQuickEffectsCommand = new RelayCommand(RestoreQuickEffects));
            }
        }

        /// <summary>
        /// The confirmation dialog is owned by the editor's native parent window through
        /// WindowInteropHelper. ShowDialog returns a nullable bool, and only an explicit true
        /// restores the defaults; false or null does nothing.
        /// </summary>
        private void RestoreQuickEffects()
        {
            var dialog = new ConfirmationDialog(Resources.ResetToDefaultQuickEffectsTitle, Resources.ResetToDefaultQuickEffectsBody);
            new WindowInteropHelper(dialog)
            {
                Owner = EditorState.ParentHandle
            };

            if (dialog.ShowDialog() == true)
            {
                _controller.RestoreDefaultQuickEffects();
            }
        }

        /// <summary>
        /// The command parameter is ignored; any invocation queues a throttled preview of the
        /// current effect.
        /// </summary>
        public RelayCommand<SnagitCommonDotNet.EffectVms.EffectSettings> PreviewEffectCommand
        {
            get
            {
                return _previewEffectCommand ??
                    (_previewEffectCommand = new RelayCommand<SnagitCommonDotNet.EffectVms.EffectSettings>(
                        unused =>
                        {
                            QueueEffectPreview();
                        }));
            }
        }

        public RelayCommand<SnagitCommonDotNet.EffectVms.EffectSettingsWatermark> SelectWatermarkFileCommand
        {
            get
            {
                return _selectWatermarkFileCommand ??
                    (_selectWatermarkFileCommand = new RelayCommand<SnagitCommonDotNet.EffectVms.EffectSettingsWatermark>(OnSelectWatermarkFile));
            }
        }

        /// <summary>
        /// Holds the popup open while the controller's file picker runs. A null or empty path
        /// leaves FilePath unchanged.
        /// </summary>
        private void OnSelectWatermarkFile(EffectSettingsWatermark effectVm)
        {
            EffectPropsShouldStayOpen = true;
            var filePath = _controller.SelectWatermarkFile();
            if (!string.IsNullOrEmpty(filePath))
            {
                effectVm.FilePath = filePath;
            }

            EffectPropsShouldStayOpen = false;
        }

        public RelayCommand ApplyEffectCommand
        {
            get
            {
                return _applyEffectCommand ??
                    (_applyEffectCommand = new RelayCommand(OnApplyEffect));
            }
        }

        /// <summary>
        /// Holds the popup open during the CanApplyEffect check and releases it on both outcomes;
        /// if the effect can't be applied, nothing else happens.
        /// </summary>
        private void OnApplyEffect()
        {
            EffectPropsShouldStayOpen = true;
            if (!_controller.CanApplyEffect(CurrentEffectType))
            {
                EffectPropsShouldStayOpen = false;
                return;
            }
            else
            {
                EffectPropsShouldStayOpen = false;
            }

            // The order matters here. Settings are committed and reported first. Then
            // _applyingEffect is set so that closing the popup skips CancelEffect before
            // ApplyEffect runs, and the flag is cleared afterwards.
            CommitCurrentEffectSettings();
            _controller.EffectApplied(CurrentEffectType);

            _applyingEffect = true;
            EffectPropsAreOpen = false;
            _controller.ApplyEffect();
            _applyingEffect = false;
        }

        #endregion Commands
    }
}
