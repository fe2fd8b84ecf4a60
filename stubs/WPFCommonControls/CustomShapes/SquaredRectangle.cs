// Stand-in for the maker's WPFCommonControls.CustomShapes.SquaredRectangle (library not available):
// the rectangle drawn behind popups (fill, stroke and corner radius set from XAML).
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WPFCommonControls.CustomShapes
{
    public class SquaredRectangle : Shape
    {
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            nameof(CornerRadius), typeof(double), typeof(SquaredRectangle),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                var half = StrokeThickness / 2;
                var rect = new Rect(half, half, System.Math.Max(0, ActualWidth - StrokeThickness), System.Math.Max(0, ActualHeight - StrokeThickness));
                return new RectangleGeometry(rect, CornerRadius, CornerRadius);
            }
        }
    }
}
