// Stand-in for the maker's WPFCommonControls.CustomShapes.PointingSquaredRectangle (library not available):
// a popup background rectangle with a small pointer on one side, pointing at the element the popup belongs to.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFCommonControls.CustomShapes
{
    public class PointingSquaredRectangle : SquaredRectangle
    {
        public static readonly DependencyProperty PointerSideProperty = DependencyProperty.Register(
            nameof(PointerSide), typeof(Dock), typeof(PointingSquaredRectangle),
            new FrameworkPropertyMetadata(Dock.Left, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty PointerSizeProperty = DependencyProperty.Register(
            nameof(PointerSize), typeof(double), typeof(PointingSquaredRectangle),
            new FrameworkPropertyMetadata(8.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty PointerOffsetProperty = DependencyProperty.Register(
            nameof(PointerOffset), typeof(double), typeof(PointingSquaredRectangle),
            new FrameworkPropertyMetadata(16.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public PointingSquaredRectangle()
        {
            Focusable = true;
        }

        public Dock PointerSide
        {
            get => (Dock)GetValue(PointerSideProperty);
            set => SetValue(PointerSideProperty, value);
        }

        public double PointerSize
        {
            get => (double)GetValue(PointerSizeProperty);
            set => SetValue(PointerSizeProperty, value);
        }

        /// <summary>Distance of the pointer's centre from the start of its side.</summary>
        public double PointerOffset
        {
            get => (double)GetValue(PointerOffsetProperty);
            set => SetValue(PointerOffsetProperty, value);
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                var size = PointerSize;
                double w = ActualWidth, h = ActualHeight, o = PointerOffset;
                var body = new Rect(
                    PointerSide == Dock.Left ? size : 0, PointerSide == Dock.Top ? size : 0,
                    System.Math.Max(0, w - (PointerSide == Dock.Left || PointerSide == Dock.Right ? size : 0)),
                    System.Math.Max(0, h - (PointerSide == Dock.Top || PointerSide == Dock.Bottom ? size : 0)));
                Point a, tip, b;
                switch (PointerSide)
                {
                    case Dock.Top: a = new Point(o - size, size); tip = new Point(o, 0); b = new Point(o + size, size); break;
                    case Dock.Right: a = new Point(w - size, o - size); tip = new Point(w, o); b = new Point(w - size, o + size); break;
                    case Dock.Bottom: a = new Point(o - size, h - size); tip = new Point(o, h); b = new Point(o + size, h - size); break;
                    default: a = new Point(size, o - size); tip = new Point(0, o); b = new Point(size, o + size); break;
                }

                var pointer = new PathGeometry(new[] { new PathFigure(a, new PathSegment[] { new LineSegment(tip, true), new LineSegment(b, true) }, true) });
                return new CombinedGeometry(GeometryCombineMode.Union, new RectangleGeometry(body, CornerRadius, CornerRadius), pointer);
            }
        }
    }
}
