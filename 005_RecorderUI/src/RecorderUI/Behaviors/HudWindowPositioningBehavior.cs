using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using Microsoft.Win32;
using WPFCommonControls.ExtensionMethods;
using WPFCommonControls.ViewModels;
using RecorderUI.Utilities;
using System.Windows.Threading;
using System.Windows.Media;
using TechSmith.Win32;

namespace RecorderUI.Behaviors
{
    internal sealed class HudWindowPositioningBehavior : Behavior<Window>
    {
        public static readonly DependencyProperty SelectionRectProperty = DependencyProperty.Register("SelectionRect", typeof(RectangleViewModel),
            typeof(HudWindowPositioningBehavior), new PropertyMetadata(null, SelectionRectChanged));
        public RectangleViewModel SelectionRect
        {
            get { return (RectangleViewModel)GetValue(SelectionRectProperty); }
            set { SetValue(SelectionRectProperty, value); }
        }
        private static void SelectionRectChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            (sender as HudWindowPositioningBehavior)?.SelectionRectChanged(args.OldValue as RectangleViewModel, args.NewValue as RectangleViewModel);
        }


        public static readonly DependencyProperty ShowingMiniHudProperty = DependencyProperty.Register("ShowingMiniHud", typeof(bool),
            typeof(HudWindowPositioningBehavior), new PropertyMetadata(false));
        public bool ShowingMiniHud
        {
            get { return (bool)GetValue(ShowingMiniHudProperty); }
            set { SetValue(ShowingMiniHudProperty, value); }
        }


        public static readonly DependencyProperty IsMinimizableProperty = DependencyProperty.Register("IsMinimizable", typeof(bool),
            typeof(HudWindowPositioningBehavior), new PropertyMetadata(false, IsMinimizableChanged));
        private static void IsMinimizableChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            (sender as HudWindowPositioningBehavior)?.MinimizeableChanged();
        }
        private void MinimizeableChanged()
        {
            // If we're not minimizable, make sure we're not showing the minimized hud anymore.
            ShowingMiniHud = IsMinimizable && ShowingMiniHud;
            // We probably just changed visibility of our HUD, so make sure we do the right thing for whatever the new size is.
            AssociatedObject?.UpdateLayout();
            UpdatePosition(true);
        }
        public bool IsMinimizable
        {
            get { return (bool)GetValue(IsMinimizableProperty); }
            set { SetValue(IsMinimizableProperty, value); }
        }


        public static readonly DependencyProperty CustomPositionProperty =
            DependencyProperty.Register("CustomPosition", typeof(Point?), typeof(HudWindowPositioningBehavior), new PropertyMetadata(null, CustomPositionChanged));
        public Point? CustomPosition
        {
            get { return (Point?)GetValue(CustomPositionProperty); }
            set { SetValue(CustomPositionProperty, value); }
        }

        readonly ControlPositioner _positioner = new ControlPositioner(new ScreenRectanglesRetriever());

        /// <summary>
        /// The selection rectangle we were last run against.
        /// </summary>
        Rect _rectCurrentlyPositionedAgainst = new Rect();
        /// <summary>
        /// A crude flag to avoid re-entrancy.
        /// </summary>
        bool _updatingPosition = false;

        private void SelectionRectChanged(RectangleViewModel oldValue, RectangleViewModel newValue)
        {
            if (oldValue != null)
            {
                oldValue.PropertyChanged -= UpdatePositionHandler;
            }
            if (newValue != null)
            {
                newValue.PropertyChanged += UpdatePositionHandler;
                // make sure we start in the correct position
                UpdatePosition();
            }
        }

        private static void CustomPositionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            (sender as HudWindowPositioningBehavior)?.UpdatePosition();
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            if (AssociatedObject == null) { return; }
            AssociatedObject.LocationChanged += AssociatedObject_LocationChanged;
            AssociatedObject.SizeChanged += OnSizeChanged;
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;

            SystemEvents.DisplaySettingsChanged += UpdatePositionHandler;

            // make sure we start in the correct position
            UpdatePosition();
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // only reposition the window if its size actually changed.
            if (Math.Abs(e.PreviousSize.Width - e.NewSize.Width) > 1
                || Math.Abs(e.PreviousSize.Height - e.NewSize.Height) > 1)
            { 
                UpdatePosition(true);
            }
        }

        private void AssociatedObject_LocationChanged(object sender, EventArgs e)
        {
            // don't move the hud when you move the window to start recording - only move it when you're dragging it
            if (_updatingPosition || AssociatedObject == null || !AssociatedObject.IsMouseOver || Mouse.LeftButton != MouseButtonState.Pressed) { return; }

            // double-check that it's actually moving from the drag affordance...
            var newPosition = new Point(AssociatedObject.Left, AssociatedObject.Top);
            //  take the window's measured size into account
            if (!double.IsNaN(AssociatedObject.ActualHeight) && !double.IsNaN(AssociatedObject.ActualWidth))
            {
                newPosition += new Vector(AssociatedObject.ActualWidth/2, AssociatedObject.ActualHeight / 2);
            }
            CustomPosition = newPosition;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            SystemEvents.DisplaySettingsChanged -= UpdatePositionHandler;
            if (AssociatedObject == null) { return; }
            AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
            AssociatedObject.SizeChanged -= OnSizeChanged;
        }
        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            OnDetaching();
        }
        private void UpdatePositionHandler(object sender, EventArgs e)
        {
            UpdatePosition();
        }

        /// <summary>
        /// DPI scale for when the HUD is on its current monitor.
        /// </summary>
        private double GetHudDpiScale()
        {
            return PresentationSource.FromVisual(AssociatedObject)?.CompositionTarget?.TransformToDevice.M11 ?? 1.0;
        }

        void UpdatePosition(bool hudSizeChanged=false)
        {
            if(_updatingPosition || AssociatedObject == null || SelectionRect == null 
                || double.IsNaN(AssociatedObject.ActualWidth) || double.IsNaN(AssociatedObject.ActualHeight)) { return; }

            if(!hudSizeChanged && SelectionRect.Rect == _rectCurrentlyPositionedAgainst)
            { 
                // if we're not changing the HUD size, and the position and size of the HotRectangle didn't change, then there's no need to re-run.
                return;
            }
            _rectCurrentlyPositionedAgainst = SelectionRect.Rect;

            if(CustomPosition != null)
            {
                _updatingPosition = true;
                AssociatedObject.Left = CustomPosition.Value.X - AssociatedObject.ActualWidth / 2;
                AssociatedObject.Top = CustomPosition.Value.Y - AssociatedObject.ActualHeight / 2;
                _updatingPosition = false;
                return;
            }

            var hudDpiScale = GetHudDpiScale();
            // the size and position we'll give the hud window (if it fits)
            var processPosition = new Size(AssociatedObject.ActualWidth, AssociatedObject.ActualHeight);
            var targetRect = SelectionRect.Rect;
            ScaleUI.ConvertPointsToPixels(ref targetRect);
            // Try where we hope it fits
            Point position = _positioner.GetIdealPosition(targetRect, processPosition, 0, out bool tooTall, IsMinimizable);
            // No ideal position; minimize it and try to find a minimized position.
            if (tooTall)
            {
                // minimize it.
                ShowingMiniHud = true;
                // size it.
                AssociatedObject.UpdateLayout();
                // get the size.
                Dispatcher.Invoke(() => { }, DispatcherPriority.Normal);
                // Where we'll pretend the hud is, in pixels.
                var pixelPosition = new Size { Height = AssociatedObject.ActualHeight * hudDpiScale, Width = AssociatedObject.ActualWidth * hudDpiScale };

                position = _positioner.GetMinimizedPosition(targetRect, pixelPosition);
            }

            if (double.IsNaN(position.X) || double.IsNaN(position.Y)) { return; }

            _updatingPosition = true;
            AssociatedObject.MoveWindow(position.X, position.Y);
            // try to make sure that we don't effectively allow another move while processing.
            AssociatedObject.UpdateLayout();
            Dispatcher.Invoke(() => { }, DispatcherPriority.Normal);

            _updatingPosition = false;
        }
    }
}
