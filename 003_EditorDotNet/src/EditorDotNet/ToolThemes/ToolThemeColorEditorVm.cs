/*
 * Backs the theme editor window. It keeps a working name, font, drop shadow and a list of
 * ThemeListItemVm colour items, and mirrors the colours into the ColorPicker theme colour set
 * named by ThemeSettingColorId. Every change that affects appearance calls UpdateSamples, which
 * builds a preview theme through CurrentThemeData and asks ToolThemeGenerator for colour and font
 * samples. Each colour item is handed this editor. DeleteColor and
 * AddPlusButtonToThemeListIfNecessary keep the list, the swatch numbers and the trailing add item
 * in step. ShowWindow opens the dialog; Create raises ThemeDataChangedEvent with the edited and
 * original themes and closes the window, while Cancel only closes it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using WPFCommonControls;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.ToolThemes
{
    /// <summary>
    /// The tool theme editor (ToolThemeColorEditor window): a theme's name, colours (one ThemeListItemVm each, plus an
    /// "add" item while there is room), font and drop shadow, with samples drawn in those colours. Create/Save raises
    /// <see cref="ThemeDataChangedEvent"/> with the edited theme; ToolThemeManager generates its quickstyles.
    /// </summary>
    public class ToolThemeColorEditorVm : ViewModelBase
    {
        /// <summary>The ColorPicker theme colour set that holds the colours being edited.</summary>
        public const string ThemeSettingColorId = "ToolThemeSettingColors";

        /// <summary>
        /// Deep copy of an existing theme taken before editing, and null for a new theme; Create
        /// compares against it, and ThemeNameExists lets the theme keep its own name.
        /// </summary>
        private readonly ToolThemeDataVm _originalTheme;
        /// <summary>
        /// The theme passed in, which is never written to here; CurrentThemeData copies it as the
        /// base of each result.
        /// </summary>
        private readonly ToolThemeDataVm _theme;
        /// <summary>
        /// At least 1, and it limits both the colours loaded as items and whether the add item is
        /// shown.
        /// </summary>
        private readonly int _maxColors;
        private readonly IParentWindowWrapper _parentWindowWrapper;
        private readonly IRedirect _redirect;
        private readonly ITrackerbirdController _trackerbird;
        private readonly IMessageBoxFactory _messageBoxFactory;
        private readonly IToolThemeManager _themeManager;
        private readonly IRegistryConfig _registryConfig;
        /// <summary>
        /// Working values edited through the window; neither theme object changes until
        /// CurrentThemeData builds a copy from them.
        /// </summary>
        private string _themeName;
        private string _fontFamily;
        private bool _dropShadow;
        private List<PaintPropertiesVm> _colorSamples = new List<PaintPropertiesVm>();
        private List<PaintPropertiesVm> _fontSamples = new List<PaintPropertiesVm>();
        /// <summary>
        /// Set only while the dialog opened by ShowWindow is open; CloseWindow clears it.
        /// </summary>
        private ToolThemeColorEditor _window;

        /// <summary>Edits a new theme named <paramref name="themeName"/>.</summary>
        public ToolThemeColorEditorVm(string themeName, int maxColors, IParentWindowWrapper parentWindowWrapper, IRedirect redirect,
                                      ITrackerbirdController trackerbird, IMessageBoxFactory messageBoxFactory, IToolThemeManager themeManager,
                                      IRegistryConfig registryConfig)
            : this(new ToolThemeDataVm { Name = themeName, ThemeColors = new List<Color>() }, true, maxColors, parentWindowWrapper, redirect,
                   trackerbird, messageBoxFactory, themeManager, registryConfig)
        {
        }

        /// <summary>Edits (a copy of) an existing theme.</summary>
        public ToolThemeColorEditorVm(ToolThemeDataVm theme, int maxColors, IParentWindowWrapper parentWindowWrapper, IRedirect redirect,
                                      ITrackerbirdController trackerbird, IMessageBoxFactory messageBoxFactory, IToolThemeManager themeManager,
                                      IRegistryConfig registryConfig)
            : this(theme, false, maxColors, parentWindowWrapper, redirect, trackerbird, messageBoxFactory, themeManager, registryConfig)
        {
        }

        private ToolThemeColorEditorVm(ToolThemeDataVm theme, bool isNewTheme, int maxColors, IParentWindowWrapper parentWindowWrapper,
                                       IRedirect redirect, ITrackerbirdController trackerbird, IMessageBoxFactory messageBoxFactory,
                                       IToolThemeManager themeManager, IRegistryConfig registryConfig)
        {
            IsNewTheme = isNewTheme;
            // The copy is taken before any edit, so later comparisons see the theme as it was.
            _originalTheme = isNewTheme ? null : theme.DeepCopyThemeDataVm();
            _theme = theme;
            // A maximum of 0 or less becomes 1, so there is always room for one colour or the add
            // item.
            _maxColors = Math.Max(1, maxColors);
            _parentWindowWrapper = parentWindowWrapper;
            _redirect = redirect;
            _trackerbird = trackerbird;
            _messageBoxFactory = messageBoxFactory;
            _themeManager = themeManager;
            _registryConfig = registryConfig;
            _themeName = theme.Name;
            _fontFamily = theme.FontFamily;
            // A theme with no drop-shadow setting is edited as false.
            _dropShadow = theme.DropShadow ?? false;

            var colors = theme.ThemeColors ?? new List<Color>();
            // The picker gets every colour, but only the first _maxColors become items; for
            // example, 8 colours with a maximum of 6 give 6 items.
            ColorPicker.SetThemeColors(ThemeSettingColorId, colors.ToList());
            foreach (var color in colors.Take(_maxColors))
            {
                // Count is read before the new item is added, so with N fixed picker colours the
                // swatch indices run N, N+1, N+2 and so on.
                ToolThemesCollection.Add(new ThemeListItemVm(this)
                {
                    ThemeColor = color,
                    ThemeColorSwatchIndex = ToolThemesCollection.Count + ColorPicker.NumberFixedThemeColors
                });
            }

            // Adds the add item only when there is room, then builds samples from the loaded
            // colours.
            AddPlusButtonToThemeListIfNecessary();
            UpdateSamples();
        }

        /// <summary>Raised when the theme is created or saved.</summary>
        public event EventHandler<ThemeDataEventArgs> ThemeDataChangedEvent;

        public bool IsNewTheme { get; }

        /// <summary>One item per theme colour; the last one is the "add a colour" item while fewer than the maximum are set.</summary>
        public ObservableCollection<ThemeListItemVm> ToolThemesCollection { get; } = new ObservableCollection<ThemeListItemVm>();

        public string ThemeName
        {
            get => _themeName;
            set
            {
                if (SetProperty(ref _themeName, value))
                {
                    // Both of these depend on the name.
                    OnPropertyChanged(nameof(EnableCreateButton));
                    OnPropertyChanged(nameof(ThemeNameExists));
                }
            }
        }

        public string FontFamily
        {
            get => _fontFamily;
            set
            {
                if (SetProperty(ref _fontFamily, value))
                {
                    // The samples show the font, so they are rebuilt.
                    UpdateSamples();
                }
            }
        }

        public bool DropShadow
        {
            get => _dropShadow;
            set
            {
                if (SetProperty(ref _dropShadow, value))
                {
                    // The samples show the drop shadow, so they are rebuilt.
                    UpdateSamples();
                }
            }
        }

        /// <summary>The colours chosen so far (the "add" item is not a colour yet).</summary>
        public List<Color> ThemeColors => ToolThemesCollection.Where(x => !x.ShowAddButton).Select(x => x.ThemeColor).ToList();

        /// <summary>Another theme already has this name (a theme being edited may keep its own).</summary>
        public bool ThemeNameExists
        {
            get
            {
                // The name is trimmed, so " Blue " is checked as "Blue". An empty name, or the
                // edited theme's original name (a case-sensitive current-culture match), counts as
                // not taken.
                var name = ThemeName?.Trim();
                if (string.IsNullOrEmpty(name) || string.Equals(name, _originalTheme?.Name, StringComparison.CurrentCulture))
                {
                    return false;
                }

                // Without a theme manager, no name counts as taken.
                return _themeManager?.DoesThemeNameExist(name) ?? false;
            }
        }

        /// <summary>
        /// Create needs a non-blank name that no other theme uses and at least one real colour; the
        /// add item does not count.
        /// </summary>
        public bool EnableCreateButton => !string.IsNullOrWhiteSpace(ThemeName) && !ThemeNameExists && ThemeColors.Count > 0;

        public List<PaintPropertiesVm> ColorSamples
        {
            get => _colorSamples;
            private set => SetProperty(ref _colorSamples, value);
        }

        public List<PaintPropertiesVm> FontSamples
        {
            get => _fontSamples;
            private set => SetProperty(ref _fontSamples, value);
        }

        /// <summary>
        /// Made on first read and reused afterwards; its can-execute re-reads EnableCreateButton
        /// each time it is queried.
        /// </summary>
        private ICommand _createCommand;

        /// <summary>Creates (or saves) the theme and closes the editor.</summary>
        public ICommand CreateCommand => _createCommand ?? (_createCommand = new RelayCommand(Create, () => EnableCreateButton));

        private ICommand _cancelCommand;

        /// <summary>
        /// Closes the window without raising ThemeDataChangedEvent, so nothing is saved.
        /// </summary>
        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(CloseWindow));

        /// <summary>Makes the notification public: the colour items report changes of the editor's own properties.</summary>
        public new void OnPropertyChanged(string propertyName = null) => base.OnPropertyChanged(propertyName);

        /// <summary>Regenerates the samples from the current colours, font and drop shadow.</summary>
        public void UpdateSamples()
        {
            // The samples are made from a copy, so generating them never changes the working
            // values.
            var preview = CurrentThemeData();
            // With no colours there is nothing to generate from, so both sample lists are emptied.
            if (preview.ThemeColors.Count == 0)
            {
                ColorSamples = new List<PaintPropertiesVm>();
                FontSamples = new List<PaintPropertiesVm>();
                return;
            }

            // A null result from the generator becomes an empty list, so bindings never receive
            // null.
            ColorSamples = ToolThemeGenerator.GenerateNewThemeStylesForSamples(preview, ToolThemeDataVm.SampleSet.Color, _themeManager) ?? new List<PaintPropertiesVm>();
            FontSamples = ToolThemeGenerator.GenerateNewThemeStylesForSamples(preview, ToolThemeDataVm.SampleSet.Font, _themeManager) ?? new List<PaintPropertiesVm>();
        }

        /// <summary>Adds the "add a colour" item when every item holds a colour and there is room for another.</summary>
        public void AddPlusButtonToThemeListIfNecessary()
        {
            // Count includes the add item. With a maximum of 6 and 5 colours, Count is 5 and the
            // add item appears; with 6 colours none is added. The All check keeps a second add
            // item out.
            if (ToolThemesCollection.Count < _maxColors && ToolThemesCollection.All(x => !x.ShowAddButton))
            {
                ToolThemesCollection.Add(new ThemeListItemVm(this) { ShowAddButton = true, ShowDeleteButton = false });
            }

            // Raised even when nothing was added, because callers reach this method after the
            // colours may have changed.
            OnPropertyChanged(nameof(EnableCreateButton));
        }

        /// <summary>Removes a colour, renumbers the swatches after it and offers the "add" item again.</summary>
        public void DeleteColor(ThemeListItemVm item)
        {
            // An item that is not in the list is ignored.
            if (item == null || !ToolThemesCollection.Remove(item))
            {
                return;
            }

            // The picker's set is replaced by the remaining colours, in list order.
            var colors = ThemeColors;
            ColorPicker.SetThemeColors(ThemeSettingColorId, colors);
            // Renumbers from the fixed count so the indices match positions again; removing the
            // second of three colours leaves N and N+1.
            var index = ColorPicker.NumberFixedThemeColors;
            foreach (var colorItem in ToolThemesCollection.Where(x => !x.ShowAddButton))
            {
                colorItem.ThemeColorSwatchIndex = index++;
            }

            // Deleting from a full list leaves no add item, so this brings it back once there is
            // room.
            AddPlusButtonToThemeListIfNecessary();
            UpdateSamples();
        }

        /// <summary>Shows the editor over the host window.</summary>
        public void ShowWindow()
        {
            // A new window is made on each call. The name box is filled before the handler is
            // attached, so filling it does not write back.
            _window = new ToolThemeColorEditor { DataContext = this };
            _window.ThemeName.Text = ThemeName;
            // Each text change sets ThemeName, which re-announces EnableCreateButton and
            // ThemeNameExists.
            _window.ThemeName.TextChanged += (s, e) => ThemeName = _window.ThemeName.Text;
            // A zero handle is passed when there is no parent wrapper.
            _window.ShowDialog(_parentWindowWrapper?.Handle ?? IntPtr.Zero);
        }

        /// <summary>The theme as edited so far.</summary>
        public ToolThemeDataVm CurrentThemeData()
        {
            // Starts from a deep copy of the theme passed in, so settings this editor does not
            // show are carried over and the original is left as it was.
            var theme = _theme.DeepCopyThemeDataVm();
            // Trimmed, so surrounding spaces never reach the saved name.
            theme.Name = ThemeName?.Trim();
            theme.ThemeColors = ThemeColors;
            theme.FontFamily = FontFamily;
            theme.DropShadow = DropShadow;
            return theme;
        }

        private void Create()
        {
            // Guards against the command running while creating is not allowed.
            if (!EnableCreateButton)
            {
                return;
            }

            var theme = CurrentThemeData();
            // A new theme always counts as changed. An existing one counts as changed when its
            // colours (in order), font or drop shadow differ; a rename alone leaves this false.
            var themePropertyChanged = IsNewTheme
                                       || _originalTheme == null
                                       || !_originalTheme.ThemeColors.SequenceEqual(theme.ThemeColors ?? new List<Color>())
                                       || _originalTheme.FontFamily != theme.FontFamily
                                       || (_originalTheme.DropShadow ?? false) != DropShadow;
            if (IsNewTheme)
            {
                // Only creating a new theme is tracked.
                _trackerbird?.TrackEventUnderGroup(TrackerGroup.ThemeEditor, TrackerEvent.ThemeCreated);
            }

            // Both the edited and the original theme are passed, so the handler can tell which
            // theme is replaced; the window closes after the handlers return.
            ThemeDataChangedEvent?.Invoke(this, new ThemeDataEventArgs(theme, _originalTheme, IsNewTheme, themePropertyChanged, DropShadow));
            CloseWindow();
        }

        private void CloseWindow()
        {
            // Create and Cancel both end here; nothing happens when no window is open.
            _window?.Close();
            _window = null;
        }
    }
}
