/*
 * Lets the user press and drag on PositionCanvas to pick a watermark position, stored as
 * percentage distances from the canvas's right and bottom edges. Mouse down sets the position and
 * captures the mouse. Moves then keep updating while the left button is held, even outside the
 * canvas. Mouse up raises PositionChanged once and releases capture. The offset properties
 * therefore change throughout a drag, but the event marks only its end.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Interaction logic for WatermarkPositionPicker.xaml
    /// </summary>
    public partial class WatermarkPositionControl : UserControl
    {
        #region Routed Events

        /// <summary>
        /// Bubbles, so an ancestor element can handle the end of a drag without subscribing to this
        /// control directly.
        /// </summary>
        public static readonly RoutedEvent PositionChangedEvent =
            EventManager.RegisterRoutedEvent("PositionChanged", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(WatermarkPositionControl));

        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty HorizontalOffsetProperty =
            DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(WatermarkPositionControl),
                new PropertyMetadata(0.0));

        /// <summary>
        /// Like HorizontalOffset, this is a percentage from 0 to 100, measured from the bottom edge
        /// rather than the top.
        /// </summary>
        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyProperty.Register("VerticalOffset", typeof(double), typeof(WatermarkPositionControl),
                new PropertyMetadata(0.0));

        #endregion

        public event RoutedEventHandler PositionChanged
        {
            add
            {
                AddHandler(PositionChangedEvent, value);
            }
            remove
            {
                RemoveHandler(PositionChangedEvent, value);
            }
        }

        public double HorizontalOffset
        {
            get
            {
                return (double)GetValue(HorizontalOffsetProperty);
            }
            set
            {
                SetValue(HorizontalOffsetProperty, value);
            }
        }

        public double VerticalOffset
        {
            get
            {
                return (double)GetValue(VerticalOffsetProperty);
            }
            set
            {
                SetValue(VerticalOffsetProperty, value);
            }
        }

        #region Construction

        public WatermarkPositionControl()
        {
            InitializeComponent();
        }

        #endregion

        private void OnLeftMouseDown(object sender, MouseButtonEventArgs e)
        {
            UpdatePositionToMousePosition();
            // Capture comes after the first update so that later moves outside the canvas still
            // reach OnMouseMove.
            Mouse.Capture(PositionCanvas);
        }

        private void OnLeftMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The event is raised before capture is released, once for each mouse-up handled here.
            RaiseEvent(new RoutedEventArgs(PositionChangedEvent));
            PositionCanvas.ReleaseMouseCapture();
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Both checks are needed: capture alone could remain after the button was released
            // outside the window.
            if (PositionCanvas.IsMouseCaptured && e.LeftButton == MouseButtonState.Pressed)
            {
                UpdatePositionToMousePosition();
            }
        }

        private void UpdatePositionToMousePosition()
        {
            Point mousePosition = Mouse.GetPosition(PositionCanvas);
            // Clamping keeps each distance within the canvas. With width 200: X=50 gives 150
            // (75%), X=-20 gives 220, clamped to 200 (100%), and X=250 gives -50, clamped to 0
            // (0%).
            double distanceFromRight = Math.Min(Math.Max(PositionCanvas.ActualWidth - mousePosition.X, 0.0), PositionCanvas.ActualWidth);
            double distanceFromBottom = Math.Min(Math.Max(PositionCanvas.ActualHeight - mousePosition.Y, 0.0), PositionCanvas.ActualHeight);
            HorizontalOffset = distanceFromRight / PositionCanvas.ActualWidth * 100.0;
            VerticalOffset = distanceFromBottom / PositionCanvas.ActualHeight * 100.0;
        }
    }
}
