/*
 * View model for one color row in the theme color editor, holding the row's color, swatch index
 * and button visibility. It keeps a reference to the owning editor view model and calls back into
 * it. Color and add-button changes refresh the editor's samples, and the add and delete commands
 * hand the row to the editor.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonControls;
using WPFCommonControls.Themes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.ToolThemes
{
    public class ThemeListItemVm : ViewModelBase
    {
        private readonly ToolThemeColorEditorVm? _vm;
        private          bool                    _showDeleteButton = true;

        public ThemeListItemVm(ToolThemeColorEditorVm vm)
        {
            _vm            = vm;
            // Writing the field instead of ThemeColor means that construction neither calls
            // UpdateSamples nor notifies the editor.
            _themeColor    = GetUnassignedColor();
        }

        private static Color GetUnassignedColor()
        {
            ThemeDictionary? theme = ApplicationThemeSwitcher.Instance.CurrentTheme;

            if (theme?.ThemeName == null)
            {
                return Colors.LightGray;
            }

            // A current theme whose name lacks "Light" gets the mid gray 130,130,130; a missing
            // theme or name falls back to LightGray.
            return theme.ThemeName.Contains("Light")
                       ? Colors.LightGray
                       : Color.FromRgb(130, 130, 130);
        }

        private bool _isColorPickerOpen;

        public bool IsColorPickerOpen
        {
            get => _isColorPickerOpen;
            set => SetProperty(ref _isColorPickerOpen, value);
        }

        private Color _themeColor;

        public Color ThemeColor
        {
            get => _themeColor;
            set
            {
                // The editor callbacks run only when the value actually changed, so setting the
                // same color does not refresh the samples.
                var setProperty = SetProperty(ref _themeColor, value);
                if (setProperty)
                {
                    _vm?.UpdateSamples(); // initializes the sample styles using toolColors
                    _vm?.OnPropertyChanged(nameof(_vm.EnableCreateButton));
                }
            }
        }

        private bool _showAddButton;

        public bool ShowAddButton
        {
            get => _showAddButton;
            set
            {
                bool propChanged = SetProperty(ref _showAddButton, value);
                if (propChanged)
                {
                    // The null-forgiving access assumes the row was built with an editor.
                    _vm!.UpdateSamples();
                }
            }
        }

        public bool ShowDeleteButton
        {
            get => _showDeleteButton;
            set => SetProperty(ref _showDeleteButton, value);
        }
        
        private int _themeColorSwatchIndex;

        public int ThemeColorSwatchIndex
        {
            get => _themeColorSwatchIndex;
            set => SetProperty(ref _themeColorSwatchIndex, value);
        }

        private ICommand? _addNewColorCommand;

        public ICommand AddNewColorCommand
        {
            get
            {
                // The command is created once and cached, so bindings get the same instance on
                // every read.
                return _addNewColorCommand ?? ( _addNewColorCommand = new RelayCommand(() =>
                {
                    // Hiding the add button first triggers a sample refresh before the swatch is
                    // registered.
                    ShowAddButton       = false;
                    // Places the new color after the fixed colors: with 3 rows and, for example, 8
                    // fixed colors, the index is 3 + 8 - 1 = 10.
                    ThemeColorSwatchIndex = _vm!.ToolThemesCollection.Count + ColorPicker.NumberFixedThemeColors - 1;
                    ColorPicker.SetThemeColor(ToolThemeColorEditorVm.ThemeSettingColorId, ThemeColorSwatchIndex,
                                              ThemeColor);
                    _vm.AddPlusButtonToThemeListIfNecessary();
                }));
            }
        }

        private ICommand? _deleteColorCommand;

        public ICommand DeleteColorCommand
        {
            get
            {
                return _deleteColorCommand ?? ( _deleteColorCommand = new RelayCommand(() =>
                {
                    _vm!.DeleteColor(this);
                }));
            }
        }
    }
}
