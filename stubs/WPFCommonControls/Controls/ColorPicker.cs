// Stand-in for the maker's WPFCommonControls.ColorPicker (library not available): a colour button whose popup
// offers the fixed colours plus the palette of the host's default mode: the theme colours of a named set
// (ThemeColorsId), the classic colours or "My Colors". The palettes are shared statics: the tool theme manager and
// the theme editor fill the theme colour sets, the host's colour picker settings choose the palette and My Colors.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using WPFCommonControls.AttachedBehaviors;

namespace WPFCommonControls
{
    public class ColorPicker : CodeBuiltControl
    {
        /// <summary>The palettes a picker can offer after its fixed colours.</summary>
        public enum Palette
        {
            ThemeColors,
            Classic,
            MyColors
        }

        /// <summary>Number of fixed colours (black, white) that come before a set's own theme colours.</summary>
        public const int NumberFixedThemeColors = 2;

        /// <summary>The id of the theme colour set every picker shows unless it names another.</summary>
        public const string GlobalThemeColorsId = "GlobalThemeColors";

        private static readonly Dictionary<string, List<Color>> ThemeColorSets = new Dictionary<string, List<Color>>();

        /// <summary>The colours of the classic (pre-theme) palette, after the fixed colours.</summary>
        public static readonly IReadOnlyList<Color> ClassicColors = new[]
        {
            Color.FromRgb(0xEF, 0x3B, 0x3B), Color.FromRgb(0xF5, 0x8A, 0x1F), Color.FromRgb(0xFF, 0xD3, 0x00),
            Color.FromRgb(0x3D, 0xB5, 0x4A), Color.FromRgb(0x1E, 0x88, 0xE5), Color.FromRgb(0x8E, 0x44, 0xAD),
        };

        private static readonly Color[] FixedColors = { Colors.Black, Colors.White };

        private static readonly List<Color> MyColors = new List<Color>();

        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            nameof(SelectedColor), typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ColorPicker)d)._selectedSwatch.Fill = new SolidColorBrush((Color)e.NewValue)));

        public static readonly DependencyProperty IsPickerOpenProperty = DependencyProperty.Register(
            nameof(IsPickerOpen), typeof(bool), typeof(ColorPicker),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsPickerOpenChanged));

        public static readonly DependencyProperty ThemeColorsIdProperty = DependencyProperty.Register(
            nameof(ThemeColorsId), typeof(string), typeof(ColorPicker), new PropertyMetadata(GlobalThemeColorsId));

        private readonly Rectangle _selectedSwatch = new Rectangle { Width = 20, Height = 12, Fill = Brushes.Black };
        private readonly WrapPanel _swatches = new WrapPanel { Width = 8 * 18, Background = Brushes.White };
        private readonly Popup _popup = new Popup { StaysOpen = false, Placement = PlacementMode.Bottom };
        private readonly Grid _grid = new Grid();

        public ColorPicker()
        {
            var button = new Button { Content = _selectedSwatch };
            button.Click += (s, e) => IsPickerOpen = true;
            _popup.Child = new Border { Child = _swatches, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) };
            _popup.Closed += (s, e) => IsPickerOpen = false;
            EscapeClosesPopupBehavior.SetIsEnabled(_popup, true);
            _grid.Children.Add(button);
            _grid.Children.Add(_popup);
            HostChild(_grid);
        }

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

        public string ThemeColorsId
        {
            get => (string)GetValue(ThemeColorsIdProperty);
            set => SetValue(ThemeColorsIdProperty, value);
        }

        /// <summary>The palette every picker offers after its fixed colours.</summary>
        public static Palette DefaultPalette { get; set; } = Palette.ThemeColors;

        /// <summary>The colours this picker offers: the fixed colours, then the default palette (its set's theme colours for ThemeColors).</summary>
        public IReadOnlyList<Color> AvailableColors
        {
            get
            {
                switch (DefaultPalette)
                {
                    case Palette.Classic:
                        return FixedColors.Concat(ClassicColors).ToList();
                    case Palette.MyColors:
                        lock (MyColors)
                        {
                            return FixedColors.Concat(MyColors).ToList();
                        }
                    default:
                        return GetThemeColorsCopy(ThemeColorsId);
                }
            }
        }

        private static void OnIsPickerOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ColorPicker)d;
            if ((bool)e.NewValue)
            {
                picker.FillSwatches();
            }

            picker._popup.IsOpen = (bool)e.NewValue;
        }

        private void FillSwatches()
        {
            _swatches.Children.Clear();
            foreach (var color in AvailableColors)
            {
                var swatch = new Button { Width = 16, Height = 16, Margin = new Thickness(1), Background = new SolidColorBrush(color) };
                swatch.Click += (s, e) =>
                {
                    SelectedColor = color;
                    IsPickerOpen = false;
                };
                _swatches.Children.Add(swatch);
            }
        }

        /// <summary>Replaces the theme colours of set <paramref name="id"/>.</summary>
        public static void SetThemeColors(string id, List<Color> colors)
        {
            lock (ThemeColorSets)
            {
                ThemeColorSets[id] = new List<Color>(colors ?? new List<Color>());
            }
        }

        /// <summary>Replaces the "My Colors" palette.</summary>
        public static void SetMyColors(IEnumerable<Color> colors)
        {
            lock (MyColors)
            {
                MyColors.Clear();
                MyColors.AddRange(colors ?? Enumerable.Empty<Color>());
            }
        }

        /// <summary>Sets set <paramref name="id"/> back to the classic colours.</summary>
        public static void SetThemeColorsToClassicColors(string id) => SetThemeColors(id, ClassicColors.ToList());

        /// <summary>The fixed colours followed by set <paramref name="id"/>'s theme colours (a copy).</summary>
        public static List<Color> GetThemeColorsCopy(string id)
        {
            lock (ThemeColorSets)
            {
                var result = new List<Color>(FixedColors);
                if (ThemeColorSets.TryGetValue(id ?? GlobalThemeColorsId, out var colors))
                {
                    result.AddRange(colors);
                }

                return result;
            }
        }

        /// <summary>Sets swatch <paramref name="index"/> (counted with the fixed colours first) of set <paramref name="id"/>.</summary>
        public static void SetThemeColor(string id, int index, Color color)
        {
            lock (ThemeColorSets)
            {
                if (!ThemeColorSets.TryGetValue(id, out var colors))
                {
                    ThemeColorSets[id] = colors = new List<Color>();
                }

                var position = index - NumberFixedThemeColors;
                if (position < 0)
                {
                    return;
                }

                while (colors.Count <= position)
                {
                    colors.Add(Colors.Transparent);
                }

                colors[position] = color;
            }
        }
    }
}
