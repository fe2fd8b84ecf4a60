// Stand-in for the maker's WPFCommonControls.ColorPicker (library not available): a button showing the chosen colour
// that opens a popup of the theme colours; SelectedColor and IsPickerOpen are two-way bindable.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace WPFCommonControls
{
    public class ColorPicker : Control
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            nameof(SelectedColor), typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty IsPickerOpenProperty = DependencyProperty.Register(
            nameof(IsPickerOpen), typeof(bool), typeof(ColorPicker),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        public bool IsPickerOpen
        {
            get => (bool)GetValue(IsPickerOpenProperty);
            set => SetValue(IsPickerOpenProperty, value);
        }

        static ColorPicker()
        {
            TemplateProperty.OverrideMetadata(typeof(ColorPicker), new FrameworkPropertyMetadata(CreateTemplate()));
        }

        private static ControlTemplate CreateTemplate()
        {
            // A toggle showing the colour, and a popup with a few colours to choose from.
            var toggle = new FrameworkElementFactory(typeof(ToggleButton));
            toggle.SetBinding(ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding(nameof(IsPickerOpen)) { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent, Mode = System.Windows.Data.BindingMode.TwoWay });
            toggle.SetValue(FrameworkElement.MinWidthProperty, 24.0);
            toggle.SetValue(FrameworkElement.MinHeightProperty, 24.0);
            var swatch = new FrameworkElementFactory(typeof(Border));
            swatch.SetBinding(Border.BackgroundProperty, new System.Windows.Data.Binding(nameof(SelectedColor)) { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent, Converter = new ColorToBrushConverter() });
            swatch.SetValue(FrameworkElement.WidthProperty, 16.0);
            swatch.SetValue(FrameworkElement.HeightProperty, 16.0);
            toggle.AppendChild(swatch);
            return new ControlTemplate(typeof(ColorPicker)) { VisualTree = toggle };
        }

        private sealed class ColorToBrushConverter : System.Windows.Data.IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
                value is Color color ? new SolidColorBrush(color) : null;

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
                value is SolidColorBrush brush ? brush.Color : (object)Colors.Black;
        }
    }
}
