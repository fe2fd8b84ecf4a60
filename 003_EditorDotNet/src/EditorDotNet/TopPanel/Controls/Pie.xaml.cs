/*
 * Draws a pie sector into the XAML's path element, with its sweep set by the fraction in Value,
 * starting at the top and running clockwise. Every assignment to Value goes through the coercion
 * callback, which redraws the sector and returns the value unchanged. Loaded and SizeChanged
 * redraw as well, because the drawing reads ActualHeight and ActualWidth, which stay zero until
 * layout has run. The other dependency properties only hold brushes, an opacity and a margin with
 * defaults, and this code-behind reads none of them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace EditorDotNet.TopPanel.Controls {
    /// <summary>
    /// Interaction logic for Pie.xaml
    /// </summary>
    public partial class Pie : UserControl {
        public static readonly DependencyProperty BgOpacityProperty =
            DependencyProperty.Register("BgOpacity", typeof(double), typeof(Pie), new PropertyMetadata(1.0));

        public static readonly DependencyProperty BgBrushProperty =
            DependencyProperty.Register("BgBrush", typeof(Brush), typeof(Pie), new PropertyMetadata(Brushes.Gainsboro));

        public static readonly DependencyProperty HoleBrushProperty =
            DependencyProperty.Register("HoleBrush", typeof(Brush), typeof(Pie), new PropertyMetadata(Brushes.White));

        public static readonly DependencyProperty HoleMarginProperty =
            DependencyProperty.Register("HoleMargin", typeof(Thickness), typeof(Pie), new PropertyMetadata(new Thickness(6)));
       
        public static readonly DependencyProperty FgBrushProperty =
            DependencyProperty.Register("FgBrush", typeof(Brush), typeof(Pie), new PropertyMetadata(new BrushConverter().ConvertFrom("#FF005A8C")));

        /// <summary>
        /// Value has a coercion callback rather than a change callback, so the sector is redrawn on
        /// every set, even when the new value equals the old one.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
          DependencyProperty.Register("Value", typeof(double), typeof(Pie), new FrameworkPropertyMetadata(0.0,null,new CoerceValueCallback(CoerceValue)));

      
        /// <summary>
        /// This property is write-only and is not a dependency property, so it cannot be a binding
        /// target; it pushes the brush straight to lblValue.Foreground.
        /// </summary>
        public Brush FontBrush {
            set { lblValue.Foreground = value; }
        }

        public double BgOpacity {
            get { return (double)GetValue(BgOpacityProperty); }
            set { this.SetValue(BgOpacityProperty, value); }
        }
        public Brush BgBrush {
            get { return (Brush)GetValue(BgBrushProperty); }
            set { this.SetValue(BgBrushProperty, value); }
        }
        public Brush HoleBrush {
            get { return (Brush)GetValue(HoleBrushProperty); }
            set { this.SetValue(HoleBrushProperty, value); }
        }
        public Thickness HoleMargin {
            get { return (Thickness)GetValue(HoleMarginProperty); }
            set { this.SetValue(HoleMarginProperty, value); }
        }
        public Brush FgBrush {
            get { return (Brush)GetValue(FgBrushProperty); }
            set { this.SetValue(FgBrushProperty, value); }
        }

        public double Value {
            get { return (double)GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }
        /// <summary>
        /// The sector is drawn as a side effect, and the value is returned as is, so nothing is
        /// clamped; a value below 0 or above 1 reaches drawSector untouched.
        /// </summary>
        private static object CoerceValue(DependencyObject d, object value) {
            var pie = (Pie)d;
            var val = (double)value;
            pie.drawSector(val);
            return val;
        }

        /// <summary>
        /// Builds one figure: a line from the centre to the top, then one quarter arc for each
        /// quadrant boundary the value has passed (right, bottom, left), then a closing arc to the
        /// end point and a line back to the centre. Each arc spans at most a quarter turn, so none
        /// needs IsLargeArc. Example with height 40 and value 0.6: r is 20 and the angle is 126.
        /// The figure goes to (20,0), arcs to (40,20) and (20,40), then arcs to about (8.3,36.3).
        /// </summary>
        private void drawSector(double value) {
            //clear old drawing
            path.SetValue(Path.DataProperty, null);

            PathGeometry pathGeometry = new PathGeometry();
            PathFigure pathFigure = new PathFigure();

            // A zero value leaves the path cleared, and the geometry objects created above are
            // dropped.
            if(value == 0) {
                return;
            }
            
            double height = this.ActualHeight;
            double width = this.ActualWidth;
            // The centre and radius come from the height alone, while the first quarter arc ends
            // at the width, so the shape is only round when the control is square.
            double r = height / 2.0;

            double doubleAngle = 360.0 * value - 90; // - 90 start from up (12 ->)

            double centerX = r;
            double centerY = r;
            
            // At exactly 1 the angle moves one degree further, so the closing arc ends just past
            // the top instead of on it.
            if(value == 1) {
                doubleAngle ++;
            }

            double PointX = centerX + r * System.Math.Cos((doubleAngle * 0.0174));
            double PointY = centerY + r * System.Math.Sin((doubleAngle * 0.0174));
            
            pathFigure.StartPoint = new Point(r, r);
            LineSegment l1 = new LineSegment(new Point(r, 0), true);

            pathFigure.Segments.Add(l1);

            if(value > 0.25) {
                ArcSegment arcSegment2 = new ArcSegment();
                arcSegment2.Point = new Point(width, r);
                arcSegment2.SweepDirection = System.Windows.Media.SweepDirection.Clockwise;
                arcSegment2.IsStroked = true;
                arcSegment2.Size = new Size(r, r);
                pathFigure.Segments.Add(arcSegment2);
            }
            if(value > 0.5) {
                ArcSegment arcSegment2 = new ArcSegment();
                arcSegment2.Point = new Point(r, height);
                arcSegment2.SweepDirection = System.Windows.Media.SweepDirection.Clockwise;
                arcSegment2.IsStroked = true;
                arcSegment2.Size = new Size(r, r);
                pathFigure.Segments.Add(arcSegment2);
            }
            if(value > 0.75) {
                ArcSegment arcSegment2 = new ArcSegment();
                arcSegment2.Point = new Point(0, r);
                arcSegment2.SweepDirection = System.Windows.Media.SweepDirection.Clockwise;
                arcSegment2.IsStroked = true;
                arcSegment2.Size = new Size(r, r);
                pathFigure.Segments.Add(arcSegment2);
            }

            ArcSegment arcSegment = new ArcSegment();
            arcSegment.Point = new Point(PointX, PointY);
            arcSegment.SweepDirection = System.Windows.Media.SweepDirection.Clockwise;
            arcSegment.IsStroked = true;
            arcSegment.Size = new Size(r, r);

            pathFigure.Segments.Add(arcSegment);

            LineSegment l = new LineSegment(new Point(r, r), true);
            pathFigure.Segments.Add(l);

            pathGeometry.Figures.Add(pathFigure);
            path.SetValue(Path.DataProperty, pathGeometry);
        }

        public Pie() {
            InitializeComponent();
        }

        private void UserControl_Loaded_1(object sender, RoutedEventArgs e) { 
            drawSector(Value);
        }

        private void UserControl_SizeChanged_1(object sender, SizeChangedEventArgs e) {
            // Copies Width into Height so the height-based circle matches the width, then redraws
            // for the new size.
            this.Height = this.Width;
            drawSector(Value);
        }
    }
}
