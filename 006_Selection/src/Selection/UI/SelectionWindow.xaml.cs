/*
 * Covers the whole virtual screen and turns pointer and key input into commands on whatever view
 * model is its DataContext, looked up by property name, so each state's view model answers only
 * the commands it defines. A left-button press starts collecting points, and once a move passes
 * the system drag distance the enter-dragging command runs once with them. Release or Enter tries
 * both finish commands, and whichever the view model has acts. It also converts between window
 * units and screen pixels through the device transform and the window's Left and Top.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Selection.UI
{
    /// <summary>
    /// The transparent window over the whole virtual screen. It turns the pointer and keys into the
    /// commands of the current state's view model (its DataContext).
    /// </summary>
    public partial class SelectionWindow : Window, ISelectionWindow
    {
        private readonly List<Point> _dragPoints = new List<Point>();
        /// <summary>
        /// Set on press and cleared on release; while null, moves are not collected and a release
        /// does nothing.
        /// </summary>
        private Point? _buttonDownPoint;
        /// <summary>
        /// Becomes true once the threshold is passed, so the enter-dragging command runs at most
        /// once per press.
        /// </summary>
        private bool _dragging;

        public SelectionWindow()
        {
            InitializeComponent();
            Left = SystemParameters.VirtualScreenLeft;
            Top = SystemParameters.VirtualScreenTop;
            Width = SystemParameters.VirtualScreenWidth;
            Height = SystemParameters.VirtualScreenHeight;
        }

        private SelectionStateViewModel ViewModel => DataContext as SelectionStateViewModel;

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            _buttonDownPoint = e.GetPosition(this);
            _dragPoints.Clear();
            _dragPoints.Add(_buttonDownPoint.Value);
            _dragging = false;
            // Capture keeps moves and the release coming here even if the pointer leaves the
            // window mid-drag.
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point point = e.GetPosition(this);
            // Setting this makes RegionSelectionProvider recompute the monitor under the pointer.
            if (ViewModel?.Common != null)
                ViewModel.Common.SelectionPoint = point;

            if (_buttonDownPoint.HasValue && !_dragging)
            {
                _dragPoints.Add(point);
                Vector moved = point - _buttonDownPoint.Value;
                // Either axis alone is enough: with a minimum of 4, a move of (4, 0) starts a drag
                // but (3, 3) does not.
                if (System.Math.Abs(moved.X) >= SystemParameters.MinimumHorizontalDragDistance ||
                    System.Math.Abs(moved.Y) >= SystemParameters.MinimumVerticalDragDistance)
                {
                    _dragging = true;
                    // DragThresholdEventArgs copies the list, so clearing it on the next press
                    // leaves earlier args intact.
                    Execute("EnterDraggingRegionSelectionCommand", new DragThresholdEventArgs(_buttonDownPoint.Value, _dragPoints));
                }
            }

            // On the window's own controls the highlight is the screen (full screen) or stays (scroll).
            if (FullScreenButton.IsMouseOver)
                Execute("UpdateSelectionAreaForScreenCommand", null);
            else if (!ScrollButton.IsMouseOver)
                Execute("UpdateSelectionAreaForWindowAtPointCommand", point);
            // Runs on every move, dragging or not; only view models with this command react.
            Execute("UpdateSelectionAreaCommand", point);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // Capture is released even when no press was recorded here.
            ReleaseMouseCapture();
            if (!_buttonDownPoint.HasValue)
                return;
            _buttonDownPoint = null;
            Finish();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Without this, holding a key would toggle guidelines or cancel again and again.
            if (e.IsRepeat)
                return;
            switch (e.Key)
            {
                case Key.Escape:
                    // Both are tried because auto-detect and freehand name cancel differently from
                    // the region states; no view model here has both.
                    Execute("CancelSelectionCommand", null);
                    Execute("CancelRegionSelectionCommand", null);
                    break;
                case Key.Enter:
                    Finish();
                    break;
                case Key.G:
                    if (ViewModel?.Common != null)
                        ViewModel.Common.IsGuidelinesEnabled = !ViewModel.Common.IsGuidelinesEnabled;
                    break;
                default:
                    // 0 unlocks the dragged region's aspect ratio; 1 to 6 lock it to 1:1, 4:3, 3:2, 16:10, 16:9, 21:9.
                    if (e.Key >= Key.D0 && e.Key <= Key.D6)
                        Execute("UpdateRegionLockingAspectRatioCommand", (AspectRatio)(e.Key - Key.D0));
                    break;
            }
        }

        private void Finish()
        {
            // Like cancel, finish is named differently per state; each view model has at most one
            // of these two.
            Execute("FinishSelectWindowCommand", false);
            Execute("FinishRegionSelectionCommand", null);
        }

        // Runs the named command of the current view model, when it has one.
        private void Execute(string commandName, object parameter)
        {
            object viewModel = DataContext;
            var command = viewModel?.GetType().GetProperty(commandName)?.GetValue(viewModel) as ICommand;
            // CanExecute gets the same parameter, so a command can refuse a value it cannot use.
            if (command != null && command.CanExecute(parameter))
                command.Execute(parameter);
        }

        // Window units to pixels; before the window is shown, the DPI scale it will get.
        private Matrix ToDevice
        {
            get
            {
                // The composition target exists only once the window has a presentation source.
                var target = PresentationSource.FromVisual(this)?.CompositionTarget;
                if (target != null)
                    return target.TransformToDevice;
                DpiScale dpi = VisualTreeHelper.GetDpi(this);
                // Only scale is kept: a scale of 1.5 maps 100 window units to 150 pixels.
                return new Matrix(dpi.DpiScaleX, 0, 0, dpi.DpiScaleY, 0, 0);
            }
        }

        private Vector Origin => new Vector(Left, Top);

        public Point WindowToScreen(Point point)
        {
            // The origin is added in window units before scaling: with Left at -1280 and scale
            // 1.5, point (100, 0) becomes (-1770, 0).
            return ToDevice.Transform(point + Origin);
        }

        public Rect WindowToScreen(Rect rect)
        {
            // Rect.Empty has infinite coordinates, so it is passed through instead of transformed.
            return rect.IsEmpty ? rect : new Rect(WindowToScreen(rect.TopLeft), WindowToScreen(rect.Size));
        }

        public Size WindowToScreen(Size size)
        {
            Matrix m = ToDevice;
            return new Size(size.Width * m.M11, size.Height * m.M22);
        }

        public Rect ScreenToWindow(Rect rect)
        {
            if (rect.IsEmpty)
                return rect;
            Matrix m = ToDevice;
            m.Invert();
            // The inverse removes the scale, then the origin is taken off, reversing
            // WindowToScreen(Point).
            return new Rect(m.Transform(rect.TopLeft) - Origin, ScreenToWindow(rect.Size));
        }

        public Size ScreenToWindow(Size size)
        {
            Matrix m = ToDevice;
            // Sizes only scale; no origin applies.
            return new Size(size.Width / m.M11, size.Height / m.M22);
        }
    }
}
