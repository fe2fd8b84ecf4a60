/*
 * WPF behavior that lets a user drag to move or resize a FrameworkElement placed on a Canvas, with
 * its limits and options exposed as bindable dependency properties. It forwards every mouse event
 * to a ResizeElementLogic. That logic calls back through IResizeElementBehavior to read the mouse
 * position and element bounds in screen pixels, write new bounds, capture the mouse and set the
 * cursor. Mouse handlers are subscribed on attach, switched on and off by CanResize, and removed
 * when the element unloads. Drag start and completion are reported through two ICommand
 * properties.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using RecorderUI.Utilities;
using WPFCommonControls;

namespace RecorderUI.Behaviors
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    internal class ResizeElementBehavior : Behavior<FrameworkElement>, IResizeElementBehavior
    {
        /// <summary>
        /// The logic compares these limits against pixel sizes, after any ratio lock and before
        /// even-snapping; the default minimum is 64 x 64.
        /// </summary>
        public static readonly DependencyProperty MinWidthProperty = DependencyProperty.Register("MinWidth", typeof(int), typeof(ResizeElementBehavior), new PropertyMetadata(64));
        public static readonly DependencyProperty MinHeightProperty = DependencyProperty.Register("MinHeight", typeof(int), typeof(ResizeElementBehavior), new PropertyMetadata(64));

        /// <summary>
        /// By default the element is capped at 1920 x 1200 pixels.
        /// </summary>
        public static readonly DependencyProperty MaxWidthProperty = DependencyProperty.Register("MaxWidth", typeof(int), typeof(ResizeElementBehavior), new PropertyMetadata(1920));
        public static readonly DependencyProperty MaxHeightProperty = DependencyProperty.Register("MaxHeight", typeof(int), typeof(ResizeElementBehavior), new PropertyMetadata(1200));

        /// <summary>
        /// Width in pixels of the border band that starts an edge or corner resize; the logic caps
        /// it at half the element's width or height.
        /// </summary>
        public static readonly DependencyProperty ResizeMarginProperty = DependencyProperty.Register("ResizeMargin", typeof(int), typeof(ResizeElementBehavior), new PropertyMetadata(15));

        /// <summary>
        /// Executed with a null parameter on every mouse down over the element, whether the press
        /// starts a move or a resize.
        /// </summary>
        public static readonly DependencyProperty DragStartedCommandProperty = DependencyProperty.Register("DragStartedCommand", typeof(ICommand), typeof(ResizeElementBehavior), new PropertyMetadata());
        /// <summary>
        /// Executed on mouse up with the element's final bounds converted back to
        /// device-independent units.
        /// </summary>
        public static readonly DependencyProperty DragCompletedCommandProperty = DependencyProperty.Register("DragCompletedCommand", typeof(ICommand), typeof(ResizeElementBehavior), new PropertyMetadata());

        /// <summary>
        /// When true, the logic rounds each new width and height up to an even pixel count.
        /// </summary>
        public static readonly DependencyProperty SnapToEvenDimensionsProperty = DependencyProperty.Register("SnapToEvenDimensions", typeof(bool), typeof(ResizeElementBehavior), new PropertyMetadata(true));
        /// <summary>
        /// Written by the logic: true only during a drag that began in the border band, false for
        /// moves and after mouse up.
        /// </summary>
        public static readonly DependencyProperty IsResizingProperty = DependencyProperty.Register("IsResizing", typeof(bool), typeof(ResizeElementBehavior), new PropertyMetadata(false));
        /// <summary>
        /// Each change subscribes or unsubscribes the mouse handlers through OnCanResizeChanged.
        /// </summary>
        public static readonly DependencyProperty CanResizeProperty = DependencyProperty.Register("CanResize", typeof(bool), typeof(ResizeElementBehavior), new PropertyMetadata(true, OnCanResizeChanged));

        /// <summary>
        /// Modifier combination that locks a 1:1 ratio while resizing; the default None turns the
        /// lock off, and the same rule applies to the two properties below.
        /// </summary>
        public static readonly DependencyProperty Force1X1ModifiersProperty = DependencyProperty.Register("Force1X1Modifiers", typeof(ModifierKeys),
                                                                                                           typeof(ResizeElementBehavior), new PropertyMetadata(ModifierKeys.None));

        public static readonly DependencyProperty Force16X9ModifiersProperty = DependencyProperty.Register("Force16X9Modifiers", typeof(ModifierKeys),
                                                                                                            typeof(ResizeElementBehavior), new PropertyMetadata(ModifierKeys.None));

        public static readonly DependencyProperty Force4X3ModifiersProperty = DependencyProperty.Register("Force4X3Modifiers", typeof(ModifierKeys),
                                                                                                           typeof(ResizeElementBehavior), new PropertyMetadata(ModifierKeys.None));

        /// <summary>
        /// When true, the logic passes the clamped size through
        /// ScreenBoundsHelper.EnforceScaledSizeMinimumPixels before even-snapping.
        /// </summary>
        public static readonly DependencyProperty EnableScalingRestrictionProperty = DependencyProperty.Register("EnableScalingRestriction", typeof(bool), typeof(ResizeElementBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Holds all drag state; it is built with this instance as its IResizeElementBehavior, so
        /// it reads settings and writes bounds through this class.
        /// </summary>
        private readonly ResizeElementLogic _logic;

        /// <summary>
        /// Records whether the four mouse handlers are subscribed, so SetMouseActivity never adds
        /// them twice or removes them when they are absent.
        /// </summary>
        private bool _listeningToMouseActivity;

        public ResizeElementBehavior()
        {
            _logic = new ResizeElementLogic(this, new ScreenBoundsHelper());
        }


        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject. 
        /// </summary>
        protected override void OnAttached()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            SetMouseActivity(true);
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
        }


        // separated method to allow unsubscribing to false events - 60803
        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            // Detaches on unload so the element's mouse events stop reaching the logic; a later
            // OnDetaching finds the handlers already gone and only clears the cursor again.
            OnDetaching();
        }

        /// <summary>
        /// Called when the behavior is getting detached from its AssociatedObject, but before it has actually occurred.  
        /// </summary>
        protected override void OnDetaching()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            // Mouse.OverrideCursor is application-wide, so it is cleared here; otherwise a resize
            // cursor would remain after the element goes away.
            CursorOverride = null;
            SetMouseActivity(false);
            AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
        }

        private void SetMouseActivity(bool listen)
        {
            if (listen && !_listeningToMouseActivity)
            {
                AssociatedObject.MouseDown += AssociatedObject_MouseDown;
                AssociatedObject.MouseMove += AssociatedObject_MouseMove;
                AssociatedObject.MouseUp += AssociatedObject_MouseUp;
                AssociatedObject.MouseLeave += AssociatedObject_MouseLeave;
                _listeningToMouseActivity = true;
            }
            else if (!listen && _listeningToMouseActivity)
            {
                AssociatedObject.MouseDown -= AssociatedObject_MouseDown;
                AssociatedObject.MouseMove -= AssociatedObject_MouseMove;
                AssociatedObject.MouseUp -= AssociatedObject_MouseUp;
                AssociatedObject.MouseLeave -= AssociatedObject_MouseLeave;
                _listeningToMouseActivity = false;
            }
        }

        /// <summary>
        /// Each mouse handler ignores its event arguments and forwards to the logic, which reads
        /// the mouse position again through GetMousePostion.
        /// </summary>
        private void AssociatedObject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _logic.MouseDown();
        }

        private void AssociatedObject_MouseLeave(object sender, MouseEventArgs e)
        {
            _logic.MouseLeave();
        }

        private void AssociatedObject_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _logic.MouseUp();
        }

        private void AssociatedObject_MouseMove(object sender, MouseEventArgs e)
        {
            _logic.MouseMove();
        }

        public int MinWidth
        {
            get { return this.GetValue<int>(MinWidthProperty); }
            set { SetValue(MinWidthProperty, value); }
        }

        public int MinHeight
        {
            get { return this.GetValue<int>(MinHeightProperty); }
            set { SetValue(MinHeightProperty, value); }
        }

        public int MaxWidth
        {
            get { return this.GetValue<int>(MaxWidthProperty); }
            set { SetValue(MaxWidthProperty, value); }
        }

        public int MaxHeight
        {
            get { return this.GetValue<int>(MaxHeightProperty); }
            set { SetValue(MaxHeightProperty, value); }
        }

        public int ResizeMargin
        {
            get { return this.GetValue<int>(ResizeMarginProperty); }
            set { SetValue(ResizeMarginProperty, value); }
        }

        public ICommand DragStartedCommand
        {
            get { return (ICommand) GetValue(DragStartedCommandProperty); }
            set { SetValue(DragStartedCommandProperty, value); }
        }

        public ICommand DragCompletedCommand
        {
            get { return (ICommand) GetValue(DragCompletedCommandProperty); }
            set { SetValue(DragCompletedCommandProperty, value); }
        }

        public bool SnapToEvenDimensions
        {
            get { return this.GetValue<bool>(SnapToEvenDimensionsProperty); }
            set { SetValue(SnapToEvenDimensionsProperty, value); }
        }

        public bool IsResizing
        {
            get { return this.GetValue<bool>(IsResizingProperty); }
            set { SetValue(IsResizingProperty, value); }
        }

        public bool CanResize
        {
            get { return this.GetValue<bool>(CanResizeProperty); }
            set { SetValue(CanResizeProperty, value); }
        }

        private static void OnCanResizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Before attach there is no element to subscribe on, so a change does nothing at that
            // point.
            var behavior = (ResizeElementBehavior) d;
            if (behavior?.AssociatedObject != null)
            {
                behavior.SetMouseActivity((bool) e.NewValue);
            }
        }


        public Cursor CursorOverride
        {
            // Uses the application-wide Mouse.OverrideCursor rather than the element's Cursor, so
            // a set cursor shows wherever the pointer is until it is set to null.
            get { return Mouse.OverrideCursor; }
            set { Mouse.OverrideCursor = value; }
        }

        public ModifierKeys Force1X1Modifiers
        {
            get { return this.GetValue<ModifierKeys>(Force1X1ModifiersProperty); }
            set { SetValue(Force1X1ModifiersProperty, value); }
        }

        public ModifierKeys Force16X9Modifiers
        {
            get { return this.GetValue<ModifierKeys>(Force16X9ModifiersProperty); }
            set { SetValue(Force16X9ModifiersProperty, value); }
        }

        public ModifierKeys Force4X3Modifiers
        {
            get { return this.GetValue<ModifierKeys>(Force4X3ModifiersProperty); }
            set { SetValue(Force4X3ModifiersProperty, value); }
        }

        public bool EnableScalingRestriction
        {
            get { return this.GetValue<bool>(EnableScalingRestrictionProperty); }
            set { SetValue(EnableScalingRestrictionProperty, value); }
        }

        public bool Force1X1Ratio
        {
            // Read by the logic on each mouse move, so pressing or releasing the keys mid-drag
            // changes the lock at once.
            get { return ModifiersPressed(Force1X1Modifiers); }
        }

        public bool Force16X9Ratio
        {
            get { return ModifiersPressed(Force16X9Modifiers); }
        }

        public bool Force4X3Ratio
        {
            get { return ModifiersPressed(Force4X3Modifiers); }
        }

        private bool ModifiersPressed(ModifierKeys keys)
        {
            // Requires an exact match: with the setting Control, holding Control+Shift does not
            // match, and a setting of None never matches.
            return keys != ModifierKeys.None &&
                   Keyboard.Modifiers == keys;
        }


        public Point GetMousePostion()
        {
            // PointToScreen returns device pixels in screen coordinates, the same units
            // ElementPosition produces for the logic.
            return AssociatedObject.PointToScreen(Mouse.GetPosition(AssociatedObject));
        }

        public Rect ElementPosition
        {
            get
            {
                // Position comes from the Canvas attached properties and size from
                // ActualWidth/ActualHeight, in device-independent units, and the rectangle is
                // converted to pixels.
                var pixels = new Rect(AssociatedObject.GetValue<double>(Canvas.LeftProperty),
                    AssociatedObject.GetValue<double>(Canvas.TopProperty),
                    AssociatedObject.ActualWidth, AssociatedObject.ActualHeight);
                return TechSmith.Win32.ScaleUI.PointToPixelTransform.TransformBounds(pixels);
            }
            set
            {
                // Pixel bounds from the logic go back to device-independent units; explicit
                // Width/Height are set here, while the getter reads ActualWidth/ActualHeight,
                // which follow after layout.
                var rectPoints = TechSmith.Win32.ScaleUI.PixelToPointTransform.TransformBounds(value);
                AssociatedObject.SetValue(Canvas.LeftProperty, rectPoints.Left);
                AssociatedObject.SetValue(Canvas.TopProperty, rectPoints.Top);
                AssociatedObject.Width = rectPoints.Width;
                AssociatedObject.Height = rectPoints.Height;
            }
        }

        public void CaptureMouse()
        {
            // Capturing keeps MouseMove and MouseUp arriving while the pointer is dragged outside
            // the element.
            AssociatedObject?.CaptureMouse();
        }

        public void ReleaseMouseCapture()
        {
            AssociatedObject?.ReleaseMouseCapture();
        }

        public void FireDragStarted()
        {
            DragStartedCommand?.Execute(null);
        }

        public void FireDragCompleted(Rect rect)
        {
            // The logic works in pixels, so the final rectangle is converted back to
            // device-independent units before the command receives it.
            DragCompletedCommand?.Execute(TechSmith.Win32.ScaleUI.PixelToPointTransform.TransformBounds(rect));
        }
    }
}
