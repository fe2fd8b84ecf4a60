/*
 * Drives the hover stage of a selection: as the pointer moves, it highlights the object or window
 * under it (or a whole screen) and completes with either a plain or a scrolling selection. The
 * constructor wires the view model's commands to the private methods here. EnterState binds and
 * shows the window and creates a 250 ms timer only when a scroll detector or object finder exists.
 * Each change of hovered window handle restarts that timer, so scroll detection and the
 * object-cache refresh run only once the pointer has stayed on one window for 250 ms. Starting a
 * drag hands control to SelectionDraggingRegionState, and LeaveState detaches the timer.
 */
using Selection.UI;
using System;
using System.Windows;
using System.Windows.Threading;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.Command;

namespace Selection.State
{
    public class SelectionAutodetectRegionState : SelectionState
    {
        private readonly SelectionAutodetectRegionViewModel _viewModel;
        public SelectionAutodetectRegionViewModel ViewModel => _viewModel;

        /// <summary>
        /// Stays null when neither a scroll detector nor an object finder is present; every use
        /// below is null-checked or null-conditional for that reason.
        /// </summary>
        private DispatcherTimer _deferredWindowChangedTimer;

        /// <summary>
        /// Fullscreen and scrolling permissions are read from SelectionWindowSettings once, here,
        /// and are not re-read later.
        /// </summary>
        public SelectionAutodetectRegionState(RegionSelectionProvider context) 
            : base(context)
        {
            _viewModel = new SelectionAutodetectRegionViewModel()
            {
                Common = context.CommonViewModel,
                EnableFullscreenControls = context.SelectionWindowSettings.IsFullscreenAllowed,
                UpdateSelectionAreaForWindowAtPointCommand = new RelayCommand<Point>(UpdateSelectionAreaForWindowAtPoint),
                UpdateSelectionAreaForScreenCommand = new RelayCommand(UpdateSelectionAreaForScreen),
                EnterDraggingRegionSelectionCommand = new RelayCommand<DragThresholdEventArgs>(EnterDraggingRegionSelection),
                FinishSelectWindowCommand = new RelayCommand<bool>(FinishSelectWindow),
                CancelSelectionCommand = new RelayCommand(CancelSelection),
            };
            
            // The scroll commands and the permission flag live on the nested Scrolling object, so
            // they are set after the initializer has created the view model.
            _viewModel.Scrolling.ScrollCommand = new RelayCommand<ScrollDirections>(Scroll);
            _viewModel.Scrolling.UpdateHighlightingScrollDirectionCommand = new RelayCommand<ScrollDirections>(UpdateHighlightingScrollDirection);
            _viewModel.Scrolling.IsAllowed = context.SelectionWindowSettings.IsScrollingSelectionAllowed;
        }


        public override void EnterState()
        {
            Context.SelectionWindow.DataContext = _viewModel;
            Context.SelectionWindow.Show();

            if (Context.ScrollDetector != null || Context.ObjectFinder != null)
            {
                // A new timer is created on each entry, and the handler is attached only here, so
                // LeaveState can detach exactly this subscription.
                _deferredWindowChangedTimer = new DispatcherTimer();
                _deferredWindowChangedTimer.Interval = TimeSpan.FromMilliseconds(250.0);
                _deferredWindowChangedTimer.Tick += _deferredWindowChangedTimer_Tick;
            }
        }

        /// <summary>
        /// Runs after the pointer has rested on one window for the interval. Stopping first makes
        /// it fire once per window change, because UpdateSelectionAreaForWindowAtPoint restarts it
        /// on the next change.
        /// </summary>
        private async void _deferredWindowChangedTimer_Tick(object sender, EventArgs e)
        {
            _deferredWindowChangedTimer?.Stop();

            // The handle is captured before any await; comparing it with the live handle
            // afterwards tells whether the pointer moved to another window while detection was
            // running.
            var detectHandle = _viewModel.SelectionWindowHandle;

            var detect = ScrollDirections.None;
            
            if (Context.ScrollDetector != null)
            {
                try
                {
                    ScrollDirections newScroll = await Context.ScrollDetector.GetWindowScrollDirections(detectHandle);
                    detect = newScroll;

                    // Results for a window that is no longer hovered are discarded, so a slow
                    // detection cannot mark the wrong window as scrollable.
                    if (_viewModel.SelectionWindowHandle == detectHandle) 
                    {
                        _viewModel.Scrolling.Scrollable = detect;
                    }
                }
                catch (OperationCanceledException)
                {
                    // Eat this exception - can occur if a new window detection fired
                    // while scroll detection for a window was still
                    // running.
                }
            }

            // Also skips the cache refresh when the pointer left the window during scroll
            // detection.
            if (Context.ObjectFinder != null && _viewModel.SelectionWindowHandle == detectHandle)
            {
                var result = await Context.ObjectFinder.UpdateCacheForWindow(detectHandle);
                    
                // When the object cache changed, the hit test is repeated at the current pointer
                // position so the highlight can pick up newly found objects without waiting for a
                // mouse move.
                if (result)
                {
                    UpdateSelectionAreaForWindowAtPoint(Context.CommonViewModel.SelectionPoint);
                }
            }
        }


        public override void LeaveState()
        {
            if (_deferredWindowChangedTimer != null)
            {
                _deferredWindowChangedTimer.Stop();
                _deferredWindowChangedTimer.Tick -= _deferredWindowChangedTimer_Tick;
            }
        }

        private void UpdateSelectionAreaForScreen()
        {
            _viewModel.SelectionArea = _viewModel.Common.SelectionScreenRect;
        }

        /// <summary>
        /// Converts the point to screen coordinates and finds the window there. It prefers a
        /// detected object's rect and falls back to the whole window rect, then maps the result
        /// back to window coordinates for display.
        /// </summary>
        private void UpdateSelectionAreaForWindowAtPoint(Point pt)
        {
            Point screenPoint = Context.SelectionWindow.WindowToScreen(pt);
            WindowInfo windowInfo = Context.WindowFinder.GetWindowAtPoint(screenPoint);
            
            // Starting from Empty makes the window-rect fallback apply both when there is no
            // object finder and when it finds nothing at the point.
            Rect r = Rect.Empty;
            if(Context.ObjectFinder != null)
                r = Context.ObjectFinder.GetObjectRectAtPoint(screenPoint, windowInfo.HWnd);
            if (r.IsEmpty)
                r = windowInfo.Rect;
            
            Rect windowRect = Context.SelectionWindow.ScreenToWindow(r);

            //Work around windows that return huge bounds - at this point we return the bounds of the screen containing the mouse pointer,
            //a snap is performed at the calling method.
            if (windowRect.Width == Context.VirtualScreenSize.Width && windowRect.Height == Context.VirtualScreenSize.Height)
            {
                // For example, with two 1920x1080 monitors side by side, a window reporting
                // 3840x1080 is replaced by the 1920x1080 bounds of the monitor under the pointer.
                r = Context.ScreenFinder.GetScreenRectFromPoint(screenPoint);
                windowRect = Context.SelectionWindow.ScreenToWindow(r);
            }

            // Two rects are kept: the screen-pixel rect and the same area in window coordinates.
            _viewModel.SelectionAreaInPixels = new RectangleViewModel(r);
            _viewModel.SelectionArea = new RectangleViewModel(windowRect);

            // Acts only on a change of window, so small moves within one window keep the detected
            // scroll state. Scrollable is cleared and the timer is restarted; moving across three
            // windows within 250 ms runs detection only for the last one.
            if ((IntPtr)_viewModel.SelectionWindowHandle != windowInfo.HWnd)
            {               
                _deferredWindowChangedTimer?.Stop();
                _viewModel.SelectionWindowHandle = windowInfo.HWnd;
                _viewModel.Scrolling.Scrollable = ScrollDirections.None;
                _deferredWindowChangedTimer?.Start();
            }
        }

        private void EnterDraggingRegionSelection(DragThresholdEventArgs args)
        {
            // When region selection is disallowed, the drag is ignored and hovering continues in
            // this state.
            if(Context.CommonViewModel.IsRegionSelectionAllowed)
                Context.ChangeState(new SelectionDraggingRegionState(Context, args.DragStartPos));
        }

        /// <summary>
        /// The rect is intersected with a virtual-screen rect at origin (0,0); WPF's Rect.Intersect
        /// turns a rect that does not overlap it into Rect.Empty.
        /// </summary>
        private void CropSelectionAreaToScreen(ref Rect rectInWindowCoords)
        {
            Rect virtualScreen = new Rect(0, 0, Context.VirtualScreenSize.Width, Context.VirtualScreenSize.Height);
            rectInWindowCoords.Intersect(virtualScreen);
        }

        private void FinishSelectWindow(bool isFullscreen)
        {
            Rect rect = _viewModel.SelectionArea.Rect;
            CropSelectionAreaToScreen(ref rect);

            // A scrolling selection is produced here only when scrolling is the sole allowed mode
            // and the hovered window was found scrollable; every other case completes as a plain
            // selection carrying the fullscreen flag.
            bool scrollingSelectionOnly = Context.SelectionWindowSettings.IsScrollingSelectionAllowed && !Context.SelectionWindowSettings.IsRegionSelectionAllowed;
            if (scrollingSelectionOnly && _viewModel.Scrolling.Scrollable != ScrollDirections.None)
            {
                // BestAvailableScrollDirection is chosen by the view model from Scrollable, so no
                // direction is picked here.
                Context.OnSelectionCompleted(new SelectionScrollingEventArgs(Context.SelectionWindow.WindowToScreen(rect), _viewModel.SelectionWindowHandle, _viewModel.Scrolling.BestAvailableScrollDirection));
                return;
            }

            Context.OnSelectionCompleted(new SelectionEventArgs(Context.SelectionWindow.WindowToScreen(rect), _viewModel.SelectionWindowHandle, isFullscreen));
        }

        private void CancelSelection()
        {
            Context.OnSelectionCanceled();
        }

        private void UpdateHighlightingScrollDirection(ScrollDirections scroll)
        {
            _viewModel.Scrolling.HighlightingScrollDirections = scroll;
        }

        private bool CanScroll(ScrollDirections scroll)
        {
            // Scrollable is a flag set; a direction passes when all of its bits are present in it.
            return _viewModel.Scrolling.Scrollable.HasFlag(scroll);
        }

        private void Scroll(ScrollDirections scroll)
        {
            if (CanScroll(scroll))
            {
                // The reported rect here is the view model's area as is, without the screen
                // cropping that FinishSelectWindow applies.
                Context.OnSelectionCompleted(new SelectionScrollingEventArgs(Context.SelectionWindow.WindowToScreen(_viewModel.SelectionArea.Rect), _viewModel.SelectionWindowHandle, scroll));
            }
        }
    }
}
