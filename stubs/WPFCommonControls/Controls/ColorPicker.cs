// Stand-in for the maker's WPFCommonControls.ColorPicker (library not available): a colour picker control
// whose drop-down the editor's dialogs close through IsPickerOpen.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFCommonControls
{
    public class ColorPicker : Control
    {
        public static readonly DependencyProperty IsPickerOpenProperty =
            DependencyProperty.Register(nameof(IsPickerOpen), typeof(bool), typeof(ColorPicker));

        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register(nameof(SelectedColor), typeof(Color), typeof(ColorPicker),
                new FrameworkPropertyMetadata(Colors.White, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool IsPickerOpen
        {
            get => (bool)GetValue(IsPickerOpenProperty);
            set => SetValue(IsPickerOpenProperty, value);
        }

        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }
    }
}
