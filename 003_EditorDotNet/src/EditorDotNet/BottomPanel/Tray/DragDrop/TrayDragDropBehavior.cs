using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using EditorDotNet.BottomPanel.Tray.Controls;
using EditorDotNet.Utils;
using Microsoft.Xaml.Behaviors;
using SnagitCommonDotNet.Utilities;
using WPFCommonControls.ExtensionMethods;
using DataFormats = System.Windows.DataFormats;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = System.Windows.DragEventArgs;

namespace EditorDotNet.BottomPanel.Tray.DragDrop
{
    /// <summary>
    /// Handles reordering items by dragging within the tray and dropping files from outside. It
    /// draws an insert marker and auto-scrolls near the edges.
    /// </summary>
    internal sealed class TrayDragDropBehavior : Behavior<TrayControl>
    {
        public static readonly DependencyProperty InsertPlaceholderBrushProperty = DependencyProperty.Register(nameof(InsertPlaceholderBrush), typeof(Brush), typeof(TrayDragDropBehavior), new PropertyMetadata(null));
        public static readonly DependencyProperty TrayItemRectProperty = DependencyProperty.Register(nameof(TrayItemRect), typeof(Rect), typeof(TrayDragDropBehavior), new PropertyMetadata(Rect.Empty));
        /// <summary>
        /// Ticks every 250 ms while the cursor is within half a cell of either edge. Each tick
        /// scrolls one cell.
        /// </summary>
        private readonly DispatcherTimer _autoScrollTimer;
        private readonly IParentWindowWrapper _parentWindow;
        private readonly ITrayDragDropController _controller;
        private readonly ComDragDrop _comDragDrop;
        private TrayInsertAdorner _insertAdorner;
        /// <summary>
        /// The index where a drop inserts, from 0 to the item count. A value of -1 hides the
        /// marker.
        /// </summary>
        private int _dragInsertIndex;
        private double _autoScrollOffset;
        private Point _mouseDownPoint;
        private bool _preparingToDrag;
        /// <summary>
        /// Set only while the controller's DoDragDrop call runs. Drag events seen during that call
        /// are treated as a move within the tray.
        /// </summary>
        private bool _draggingFromTray;
        private DragDropEffects _currentDragOperation = DragDropEffects.None;

        public Brush InsertPlaceholderBrush
        {
            get => (Brush)GetValue(InsertPlaceholderBrushProperty);
            set => SetValue(InsertPlaceholderBrushProperty, value);
        }

        public Rect TrayItemRect
        {
            get => (Rect)GetValue(TrayItemRectProperty);
            set => SetValue(TrayItemRectProperty, value);
        }

        /// <summary>
        /// True once DragEnter has found a supported effect. None means there is no drag, or the
        /// data is unsupported.
        /// </summary>
        public bool IsDragging => _currentDragOperation != DragDropEffects.None;

        public TrayDragDropBehavior()
        {
            _autoScrollTimer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(250)
            };
            _autoScrollTimer.Tick += DoAutoScroll;
            _parentWindow = TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<IParentWindowWrapper>();
            _controller = TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<ITrayDragDropController>();
            _comDragDrop = new ComDragDrop();
        }

        protected override void OnAttached()
        {
            // Without AllowDrop, WPF raises none of the drag events subscribed below.
            AssociatedObject.AllowDrop = true;
            AssociatedObject.DragEnter += OnDragEnter;
            AssociatedObject.DragOver += OnDragOver;
            AssociatedObject.DragLeave += OnDragLeave;
            AssociatedObject.Drop += OnDrop;
            AssociatedObject.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
            AssociatedObject.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
            AssociatedObject.PreviewMouseMove += OnPreviewMouseMove;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DragEnter -= OnDragEnter;
            AssociatedObject.DragOver -= OnDragOver;
            AssociatedObject.DragLeave -= OnDragLeave;
            AssociatedObject.Drop -= OnDrop;
            AssociatedObject.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
            AssociatedObject.PreviewMouseLeftButtonUp -= OnPreviewMouseLeftButtonUp;
            AssociatedObject.PreviewMouseMove -= OnPreviewMouseMove;
            // Stops the timer so it does not keep scrolling a control this behavior no longer
            // serves.
            _autoScrollTimer.Stop();

            if (_insertAdorner != null)
            {
                AdornerLayer.GetAdornerLayer(AssociatedObject.TrayListBox)?.Remove(_insertAdorner);
            }
        }

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            e.Handled = true;

            // A repeated DragEnter during the same drag keeps the effect chosen at first entry
            // instead of re-checking the data.
            if (IsDragging)
            {
                e.Effects = _currentDragOperation;
                return;
            }

            // Clears leftover state from an earlier drag before choosing the effect.
            CleanupDrag();
            e.Effects = _currentDragOperation = GetSupportedDragDropEffect(e.Data);

            // The helper is told about the entry even when the effect is None, so the drag image
            // still shows.
            _comDragDrop.DragEnter(e.Data, e.Effects);

            // Hide the status border while hovering over the tray for drag and drop
            _controller.SetDraggingOverTray(true);
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            e.Handled = true;

            // Scrolling, the insert index and the marker update only for supported drags. The
            // effect is still reported on every move.
            if (IsDragging)
            {
                var mousePosition = e.GetPosition(AssociatedObject);
                AutoScrollIfDraggingAtEdges(mousePosition);
                UpdateInsertIndex(mousePosition);
                ShowInsertAdorner();
            }

            e.Effects = _currentDragOperation;

            _comDragDrop.DragOver(e.Effects);
        }

        private void OnDragLeave(object sender, DragEventArgs e)
        {
            e.Handled = true;

            // Send the drag leave event if we're not in DropOK mode. Otherwise, 
            // in the DropOK case, if we move the cursor out of the app window 
            // all the buttons under the cursor and along its path permanently 
            // appear as hover.
            if (e.Effects == DragDropEffects.None)
            {
                // Only perform the following "swallow" operation for the Tray window
                // that's already got the focus -- otherwise, when you drag from the library items
                // to a tray or library that's in a background window, and you keep the right mouse 
                // button down while making the drag movement, as soon as you drag into it and click 
                // mouse down with left button, it results in lost mouse capture and drag and drop 
                // leave triggered.
                //
                // Hack to swallow the next mouse right click event after DragLeave. Otherwise, WPF
                // triggers invisible context menu after drag-and-drop operation if the right mouse
                // button is down (like to Word window where text formatting capabilites need pop-up
                // context menus active)
                if (this._parentWindow.IsActive && NativeMethods.IsKeyPressed(NativeMethods.VirtualKeys.VK_RBUTTON))
                {
                    SwallowNextRightButtonClickEvent();
                }

                _comDragDrop.DragLeave();
                CleanupDrag();
            }
            else
            {
                // Yes, this is really needed, because the DragLeave event is not fired until
                // you drag past an edge of the Tray window, so the DragEnter event above doesn't
                // get fired until you drag out and back onto the window.  For now, this is not
                // about the Tray not being too close to the main editor window, because if you
                // drag all the way off the screen and back on, the editor window can actually
                // be hidden behind other windows and you can still drag and drop into the Tray
                // without any of the DragEnter/DragLeave being fired.  Regardless, this gives
                // us a way to see whether the mouse is still over it and re-show it if so.
                if (!IsMouseOverAttachedControl())
                {
                    _comDragDrop.DragLeave();
                    // Also brings back the status border that was hidden in DragEnter.
                    _controller.SetDraggingOverTray(false);
                    CleanupDrag();
                }
            }
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            if (IsDragging)
            {
                _comDragDrop.Drop(e.Data, e.Effects);
                if (_draggingFromTray)
                {
                    // Uses the insert index computed by the last DragOver.
                    _controller.OnDropFromTray(_dragInsertIndex);
                }
                else
                {
                    // A drop from outside only acts when the data carries a file list. Any other
                    // format is ignored.
                    var files = e.Data.GetData(DataFormats.FileDrop) as string[];
                    if (files != null)
                    {
                        _controller.OnDropFromOutsideEditor(files.ToList(), _dragInsertIndex);
                    }
                }

                CleanupDrag();
            }
        }
        
        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A drag can only start from a press over the list box, not elsewhere in the control.
            if (AssociatedObject.TrayListBox.IsMouseOver)
            {
                _preparingToDrag = true;
                _mouseDownPoint = e.GetPosition(AssociatedObject);
            }
            else
            {
                _preparingToDrag = false;
            }
        }
        
        private void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _preparingToDrag = false;
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A drag already running, a released left button, no press over the list, or no tray
            // view model each cancel the pending drag.
            if (IsDragging || e.LeftButton != MouseButtonState.Pressed || _preparingToDrag == false || !(AssociatedObject.DataContext is TrayViewModel vm))
            {
                _preparingToDrag =  false;
                return;
            }

            // Get the current mouse position
            Point mousePos = e.GetPosition(AssociatedObject);

            // If the mouse has moved more than the minimum allowed amount to be considered a drag...
            if (Math.Abs(mousePos.X - _mouseDownPoint.X) >= SystemParameters.MinimumHorizontalDragDistance ||
                Math.Abs(mousePos.Y - _mouseDownPoint.Y) >= SystemParameters.MinimumVerticalDragDistance)
            {
                // Cleared first so that later moves during this drag cannot start a second one.
                _preparingToDrag = false;
                // Uses the press point, not the current point, so the item that was pressed is the
                // one dragged. A press past the last item gives an index at or above the count,
                // which is rejected below.
                var itemIndex = GetItemIndexUnderMouse(_mouseDownPoint, out _);
                if (itemIndex < vm.Items.Count)
                {
                    var item = vm.Items[itemIndex];
                    // Dragging a selected item takes the whole selection. Dragging an unselected
                    // item takes only that item and leaves the selection unchanged.
                    var selectedItems = vm.SelectedItems.Contains(item)
                        ? vm.SelectedItems.Cast<TrayItemInterop>().ToList()
                        : new List<TrayItemInterop>
                        {
                            (TrayItemInterop)item,
                        };
                    _draggingFromTray = true;
                    _controller.DoDragDrop(selectedItems);
                    _draggingFromTray = false;
                }
            }
        }

        /// <summary>
        /// After this, IsDragging is false. The insert index is left as is, since the next DragOver
        /// recomputes it.
        /// </summary>
        private void CleanupDrag()
        {
            _currentDragOperation = DragDropEffects.None;
            _autoScrollTimer.Stop();
            _insertAdorner?.Hide();
        }

        private bool IsMouseOverAttachedControl()
        {
            // Uses the live cursor position. The root window under the cursor must be the parent
            // window, then the cursor must lie inside the control shrunk by 1 px on each side.
            NativeMethods.GetCursorPos(out var cursorPos);

            var hostingWindow = NativeMethods.GetAncestor(NativeMethods.WindowFromPoint(cursorPos), NativeMethods.GetAncestorFlags.GetRoot);
            if (hostingWindow != this._parentWindow.Handle)
            { 
                return false;
            }

            var controlRectWithOverlap = new Rect(
                new Point(0, 0),
                new Size(AssociatedObject.ActualWidth, AssociatedObject.ActualHeight));
            // HACK: To fix a problem where the drag visual tooltip keeps getting hidden by us but we can't know because
            // our drop doesn't get triggered if the mouse and drag tooltip isn't over the tray control.
            // The inflation in this case is negative, shrinking the dimensions of the control by 1 px each.
            controlRectWithOverlap.Inflate(-1, -1);

            var relativeMousePos = AssociatedObject.GetRelativeMousePosition();
            return controlRectWithOverlap.Contains(relativeMousePos);
        }

        private void AutoScrollIfDraggingAtEdges(Point mousePosition)
        {
            // Example: with an item width of 100 and a margin of 10, a cell is 110 and the edge
            // zone is 55. In a 600 px control, x below 55 scrolls left and x above 545 scrolls
            // right, 110 per tick.
            var autoScrollDistance = TrayItemRect.Width + TrayViewModel.TrayItemHorizontalMargin;
            var halfAutoScrollDistance = autoScrollDistance / 2.0;

            var x = mousePosition.X;

            if (x < halfAutoScrollDistance)
            {
                _autoScrollOffset = -autoScrollDistance;
                _autoScrollTimer.Start();
            }
            else if (x > AssociatedObject.ActualWidth - halfAutoScrollDistance)
            {
                _autoScrollOffset = autoScrollDistance;
                _autoScrollTimer.Start();
            }
            else
            {
                _autoScrollTimer.Stop();
            }
        }

        private void DoAutoScroll(object sender, EventArgs e)
        {
            // The ScrollViewer clamps offsets past either end, so ticks at the ends do nothing.
            AssociatedObject.TrayScrollViewer.ScrollToHorizontalOffset(AssociatedObject.TrayScrollViewer.HorizontalOffset + _autoScrollOffset);
        }

        private void ShowInsertAdorner()
        {
            // Created on the first supported DragOver and reused across drags. It is removed only
            // in OnDetaching.
            if (_insertAdorner == null)
            {
                // Add insert placeholder adorner
                _insertAdorner = new TrayInsertAdorner(AssociatedObject.TrayListBox);
                AdornerLayer.GetAdornerLayer(AssociatedObject.TrayListBox)?.Add(_insertAdorner);
            }

            if (_dragInsertIndex != -1)
            {
                _insertAdorner.ShowAtIndex(_dragInsertIndex, TrayItemRect.Size, InsertPlaceholderBrush);
            }
            else
            {
                _insertAdorner.Hide();
            }
        }

        private int GetItemIndexUnderMouse(Point mousePosition, out double horizontalPercentageOverItem)
        {
            // Converts the control x into content x, then into cells. Example: cell 110, scroll
            // offset 220, mouse x 50 gives 270 / 110 = 2.45, so index 2 and fraction 0.45.
            var mouseAdjustedForScroll = mousePosition.X + AssociatedObject.TrayScrollViewer.HorizontalOffset;

            double cellWidth = TrayItemRect.Width + TrayViewModel.TrayItemHorizontalMargin;
            var mouseAdjustedForScrollInCells = mouseAdjustedForScroll / cellWidth;

            // Truncation goes toward zero, so a slightly negative x still gives index 0. The
            // result has no upper bound; callers must check it against the count.
            var rawItemIndex = (int)mouseAdjustedForScrollInCells;
            horizontalPercentageOverItem = mouseAdjustedForScrollInCells - rawItemIndex;

            return rawItemIndex;
        }

        private void UpdateInsertIndex(Point mousePositionInControl)
        {
            var itemIndex = GetItemIndexUnderMouse(mousePositionInControl, out var horizontalPercentageOverItem);

            if (itemIndex == -1)
            {
                _dragInsertIndex = -1;
            }
            else if (horizontalPercentageOverItem <= 0.5)
            {
                _dragInsertIndex = itemIndex;
            }
            else
            {
                _dragInsertIndex = itemIndex + 1;
            }

            // Positions past the last item insert at the end.
            _dragInsertIndex = Math.Min(AssociatedObject.TrayListBox.Items.Count, _dragInsertIndex);
        }

        private DragDropEffects GetSupportedDragDropEffect(IDataObject data)
        {
            // During a reorder within the tray, the data object is not inspected.
            if (_draggingFromTray)
            {
                return DragDropEffects.Move;
            }

            // Outside data is accepted only as a file list whose types the controller allows.
            // Anything else gives None, and the drag is ignored until it leaves and re-enters.
            if (data.GetDataPresent(DataFormats.FileDrop) && data.GetData(DataFormats.FileDrop) is string[] files && _controller.ContainsValidFileTypesForDragDrop(files.ToList()))
            {
                return DragDropEffects.Copy;
            }

            return DragDropEffects.None;
        }

        /// <summary>
        /// Hack to swallow the next 'right mouse click' event that WPF LaunchClickTimer generates in DoDragDrop later.
        /// Otherwise, the invisible context menu pops up on top of the image, like to the Word window with text formatting operations,
        /// after the drag-and-drop operation, if the right mouse button is still pressed down.
        /// </summary>
        private void SwallowNextRightButtonClickEvent()
        {
            // Capturing the mouse routes the next right-button down and up to this control. Each
            // handler unsubscribes itself, so only one press and one release are swallowed.
            AssociatedObject.CaptureMouse();
            AssociatedObject.PreviewMouseRightButtonDown += OnHandleMouseRightButtonDown;
            AssociatedObject.PreviewMouseRightButtonUp += OnHandleMouseRightButtonUp;
        }

        private void OnHandleMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // We swallow the next single mouse right button down here, then expect to see the mouse right button up event and swallow that, too
            AssociatedObject.PreviewMouseRightButtonDown -= OnHandleMouseRightButtonDown;
        }

        private void OnHandleMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Capture may already have been lost, so it is released only if still held.
            if (AssociatedObject.IsMouseCaptured)
            {
                AssociatedObject.ReleaseMouseCapture();
            }

            e.Handled = true; 
            AssociatedObject.PreviewMouseRightButtonUp -= OnHandleMouseRightButtonUp;
        }

    }
}
