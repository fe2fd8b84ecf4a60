/*
 * Tracks a rubber-band rectangle from a fixed anchor to the pointer while dragging, optionally
 * locked to an aspect ratio and snapped to a nearby guideline resolution. On each pointer update
 * it rebuilds the rect from anchor and point, applies ratio locking, then guideline snapping, then
 * a one-pixel minimum, and publishes the result in both window and screen coordinates. Snapping
 * uses hysteresis: a guideline locks within 4 and releases only beyond 20. Finishing reports the
 * screen rect, and cancelling returns to SelectionAutodetectRegionState.
 */
using System;
using System.Windows;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.Command;

using Size = System.Windows.Size;
using Selection.UI;

namespace Selection.State
{
    public class SelectionDraggingRegionState : SelectionState
    {
        private SelectionDraggingRegionViewModel _viewModel;
        public SelectionDraggingRegionViewModel ViewModel => _viewModel;

        /// <summary>
        /// Distances compared against the values returned by the guideline's DistanceFrom; the gap
        /// between 4 and 20 stops the rect from flickering between snapped and free near the
        /// threshold.
        /// </summary>
        private const int lockingThreshold = 4;
        private const int unlockingThreshold = 20;
        /// <summary>
        /// Passed unchanged to FindClosestResolutionByDistance when no aspect ratio is locked.
        /// </summary>
        private const double thresholdPercent = 0.2;
        private Guidelines _guidelines = new Guidelines();
        /// <summary>
        /// Expressed in screen units and converted to window coordinates on every update, so the
        /// minimum is one screen pixel whatever the window scaling.
        /// </summary>
        private static readonly Size MinimumSize = new Size(1, 1);

        public SelectionDraggingRegionState(RegionSelectionProvider context, Point selectionAnchorPoint)
            : base(context)
        {
            _viewModel = new SelectionDraggingRegionViewModel
            {
                Common = context.CommonViewModel,
                SelectionAnchorPoint = selectionAnchorPoint,
                SelectionArea = new RectangleViewModel(new Rect(selectionAnchorPoint, selectionAnchorPoint)),
                UpdateSelectionAreaCommand = new RelayCommand<Point>(UpdateSelectionArea),
                FinishRegionSelectionCommand = new RelayCommand(FinishRegionSelection),
                CancelRegionSelectionCommand = new RelayCommand(CancelRegionSelection),
                UpdateRegionLockingAspectRatioCommand = new RelayCommand<AspectRatio>(UpdateRegionLockingAspectRatio),
            };
        }

        public override void EnterState()
        {
            Context.SelectionWindow.DataContext = _viewModel;
        }

        public override void LeaveState()
        {
        }


        /// <summary>
        /// Order matters: locking runs before guideline search so the guideline matches the locked
        /// shape, and the minimum size is applied last so a zero-length drag still yields a visible
        /// 1x1 rect.
        /// </summary>
        private void UpdateSelectionArea(Point pt)
        {
            // The two-point Rect constructor normalizes direction; anchor (100,100) and pointer
            // (40,70) give X 40, Y 70, width 60, height 30.
            Rect rectInWindowCoords = new Rect(_viewModel.SelectionAnchorPoint, pt);
            AdjustSelectionAreaForAspectRatioLocking(ref rectInWindowCoords, _viewModel.SelectionAnchorPoint, pt);
            UpdateGuidelines(ref rectInWindowCoords, _viewModel.SelectionAnchorPoint, pt);
            Size minSizeInWindowCoords = Context.SelectionWindow.ScreenToWindow(MinimumSize);
            rectInWindowCoords.Width = Math.Max(minSizeInWindowCoords.Width, rectInWindowCoords.Width);
            rectInWindowCoords.Height = Math.Max(minSizeInWindowCoords.Height, rectInWindowCoords.Height);
            Rect selectionRectInScreenCoords = Context.SelectionWindow.WindowToScreen(rectInWindowCoords);

            _viewModel.SelectionArea = new RectangleViewModel(rectInWindowCoords);
            _viewModel.SelectionAreaInPixels = new RectangleViewModel(selectionRectInScreenCoords);
        }

        /// <summary>
        /// The longer side drives and the other is derived from Ratio(); if Ratio() returned 2, a
        /// 200x50 drag would become 200x100 and a 50x200 drag would become 400x200.
        /// </summary>
        private void AdjustSelectionAreaForAspectRatioLocking(ref Rect rect, Point anchorPoint, Point pt)
        {
            if (_viewModel.RegionLockingAspectRatio != AspectRatio.None)
            {
                if (rect.Width > rect.Height)
                {
                    rect.Height = rect.Width / _viewModel.RegionLockingAspectRatio.Ratio();
                    var dragToAbove = pt.Y < anchorPoint.Y;
                    // Growing the height moves the bottom edge away from the anchor, so on an
                    // upward drag Y is recomputed to keep the bottom edge on the anchor.
                    if (dragToAbove)
                    {
                        rect.Y = anchorPoint.Y - rect.Height;
                    }
                }
                else
                {
                    rect.Width = rect.Height * _viewModel.RegionLockingAspectRatio.Ratio();
                    var dragToLeft = pt.X < anchorPoint.X;
                    // Same correction horizontally: on a leftward drag the right edge is kept on
                    // the anchor.
                    if (dragToLeft)
                    {
                        rect.X = anchorPoint.X - rect.Width;
                    }
                }
            }
        }

        // Only display the closest guideline resolution if:
        //   1) Guidelines are enabled, or;
        //   2) A specific region aspect ratio locking is enabled
        // Either (1) or (2) is handled first simply to prevent a
        // needless calculation if neither condition is true. 
        // The second part of the condition, guidelines are allowed, covers the case
        // where the user wants to force lock to a specific aspect ratio, but the
        // current selection method doesn't allow guide lines, so don't
        // show the user the lines (even though locking may be in effect).
        private void UpdateGuidelines(ref Rect selectionRect, Point anchorPoint, Point pt)
        {
            if ((!Context.CommonViewModel.IsGuidelinesEnabled && _viewModel.RegionLockingAspectRatio == AspectRatio.None) 
                || !Context.SelectionWindowSettings.IsGuidelinesAllowed)
            {
                _viewModel.Guidelines.ClosestResolution = null;
                return;
            }

            GuidelineResolution possibleGuideline = null;
            // Guideline resolutions are compared in screen units, so the dragged size is converted
            // first.
            Size selectionDraggedSize = Context.SelectionWindow.WindowToScreen(selectionRect.Size);

            if(_viewModel.RegionLockingAspectRatio == AspectRatio.None) 
            {
                possibleGuideline = _guidelines.FindClosestResolutionByDistance(selectionDraggedSize, thresholdPercent);
            }
            else
            {
                // The last argument is 20 while a guideline is already locked and 0 otherwise.
                possibleGuideline = _guidelines.FindClosestResolutionForLockedAspectRatio(selectionDraggedSize,
                                                                                          _viewModel.RegionLockingAspectRatio,
                                                                                          _viewModel.Guidelines.IsLocked ? unlockingThreshold : 0);
            }

            if (possibleGuideline != null)
            {
                Size guidelineInScreenCoords = possibleGuideline.Size;
                Size guidelineInWindowCoords = Context.SelectionWindow.ScreenToWindow(guidelineInScreenCoords);

                var dragToLeft = pt.X < anchorPoint.X;
                var dragToAbove = pt.Y < anchorPoint.Y;

                // The guideline rect is anchored at the anchor and extends in the drag direction,
                // the same way as the dragged rect.
                Rect guidelineRect = new Rect(
                    dragToLeft ? anchorPoint.X - guidelineInWindowCoords.Width : anchorPoint.X,
                    dragToAbove ? anchorPoint.Y - guidelineInWindowCoords.Height : anchorPoint.Y,
                    guidelineInWindowCoords.Width, guidelineInWindowCoords.Height);

                // A guideline that would reach past the virtual screen, whose range is 0 to
                // VirtualScreenSize, is neither snapped to nor shown.
                bool guidelineIsOffscreen = guidelineRect.X < 0 || guidelineRect.Top < 0 || guidelineRect.Right > Context.VirtualScreenSize.Width || guidelineRect.Bottom > Context.VirtualScreenSize.Height;
                if (!guidelineIsOffscreen)
                {
                    var distanceFromGuideline = possibleGuideline.DistanceFrom(selectionDraggedSize);
                    // Example: while unlocked, a distance of 3 locks and snaps; once locked, a
                    // distance of 15 keeps the snap; 21 unlocks, and that update keeps the raw
                    // rect.
                    if (_viewModel.Guidelines.IsLocked)
                    {
                        if (distanceFromGuideline > unlockingThreshold)
                        {
                            _viewModel.Guidelines.IsLocked = false;
                        }
                        else
                        {
                            selectionRect = guidelineRect;
                        }
                    }
                    else
                    {
                        if (distanceFromGuideline < lockingThreshold)
                        {
                            _viewModel.Guidelines.IsLocked = true;
                            selectionRect = guidelineRect;
                        }
                    }
                    // The closest resolution's outline is published even when the selection is not
                    // snapped to it.
                    _viewModel.Guidelines.ClosestResolutionRect = new RectangleViewModel(guidelineRect);
                }
                else
                {
                    // Clearing it here means the final assignment hides an offscreen guideline.
                    possibleGuideline = null;
                }
            }
            
            _viewModel.Guidelines.ClosestResolution = possibleGuideline;
        }

        private void FinishRegionSelection()
        {
            // Reports the last published window rect converted to screen coordinates, which
            // already includes snapping and the minimum size.
            Context.OnSelectionCompleted(new SelectionEventArgs(Context.SelectionWindow.WindowToScreen(_viewModel.SelectionArea.Rect)));
        }

        private void CancelRegionSelection()
        {
            // When cancelling from the draging state show Autodetect instead, simulating an
            // initial drag threshold event does not work when hovering over a scroller, Autodtect
            // will figure that bit out.

            Context.ChangeState(new SelectionAutodetectRegionState(Context));
        }

        private void UpdateRegionLockingAspectRatio(AspectRatio aspectRatio)
        {
            // Re-running the update at the current pointer position applies the new ratio straight
            // away, without waiting for the mouse to move.
            _viewModel.RegionLockingAspectRatio = aspectRatio;
            UpdateSelectionArea(_viewModel.Common.SelectionPoint);
        }
    }
}
