// Stand-in for the maker's WPFCommonControls.ShadowPicker (library not available): picks one of the eight
// compass directions (Center optional) from a 3x3 grid of buttons; Direction is two-way bindable.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WPFCommonControls
{
    public class ShadowPicker : CodeBuiltControl
    {
        public static readonly DependencyProperty DirectionProperty = DependencyProperty.Register(
            nameof(Direction), typeof(Direction), typeof(ShadowPicker),
            new FrameworkPropertyMetadata(Direction.BottomRight, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDirectionChanged));

        public static readonly DependencyProperty AllowCenterProperty = DependencyProperty.Register(
            nameof(AllowCenter), typeof(bool), typeof(ShadowPicker), new PropertyMetadata(false, (d, e) => ((ShadowPicker)d).UpdateButtons()));

        private readonly UniformGrid _grid = new UniformGrid { Rows = 3, Columns = 3 };

        public ShadowPicker()
        {
            for (var i = 0; i < 9; i++)
            {
                var direction = (Direction)i;
                var button = new ToggleButton { Tag = direction, Width = 16, Height = 16, Margin = new Thickness(1) };
                button.Click += (s, e) => Direction = direction;
                _grid.Children.Add(button);
            }

            HostChild(_grid);
            UpdateButtons();
        }

        public Direction Direction
        {
            get => (Direction)GetValue(DirectionProperty);
            set => SetValue(DirectionProperty, value);
        }

        public bool AllowCenter
        {
            get => (bool)GetValue(AllowCenterProperty);
            set => SetValue(AllowCenterProperty, value);
        }

        private static void OnDirectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((ShadowPicker)d).UpdateButtons();

        private void UpdateButtons()
        {
            foreach (ToggleButton button in _grid.Children)
            {
                var direction = (Direction)button.Tag;
                button.IsChecked = direction == Direction;
                button.IsEnabled = direction != Direction.Center || AllowCenter;
            }
        }
    }
}
