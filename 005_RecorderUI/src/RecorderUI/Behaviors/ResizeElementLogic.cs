/*
 * Implements drag-to-move and drag-to-resize through an IResizeElementBehavior, with every
 * coordinate in screen pixels. MouseDown records the press position and the starting rectangle,
 * and notes whether a border zone or the interior was hit. MouseMove then either shifts that
 * rectangle or resizes it from the fixed opposite corner or edge, applying ratio locks, min/max
 * limits, an optional scaled minimum and even-snapping. MouseUp clears the drag state and reports
 * the final bounds. Outside a drag, MouseMove only updates the hover cursor. Every new rectangle
 * passes through ScreenBoundsHelper.FitInsideVirtualScreenPixels before it is written.
 */
using System;
using System.Windows;
using System.Windows.Input;
using RecorderUI.Utilities;
using WPFCommonControls;

namespace RecorderUI.Behaviors
{
    public class ResizeElementLogic
    {
        private readonly IResizeElementBehavior _behavior;
        private readonly ScreenBoundsHelper _screenBounds;
        private Point _mouseStartPosition;
        /// <summary>
        /// The start rectangle and direction are meaningful only between MouseDown and MouseUp;
        /// Undefined marks that no drag is active.
        /// </summary>
        private Rect _startResizeRect = Rect.Empty;
        private Direction _resizeDirection = Direction.Undefined;

        public ResizeElementLogic(IResizeElementBehavior behavior, ScreenBoundsHelper screenBoundsHelper)
        {
            _behavior = behavior;
            _screenBounds = screenBoundsHelper;
        }

        public void MouseDown()
        {
            _mouseStartPosition = _behavior.GetMousePostion();
            _startResizeRect = _behavior.ElementPosition;
            _resizeDirection = GetResizeDirection(_mouseStartPosition, _startResizeRect);
            // A press in the interior (Center) starts a move, which does not count as resizing.
            _behavior.IsResizing = _resizeDirection != Direction.Center;
            _behavior.CaptureMouse();
            _behavior.FireDragStarted();
        }

        public void MouseUp()
        {
            _behavior.CursorOverride = null;
            // Back at Undefined, later MouseMove calls only update the cursor.
            _resizeDirection = Direction.Undefined;
            _behavior.IsResizing = false;
            _behavior.ReleaseMouseCapture();
            _behavior.FireDragCompleted(_behavior.ElementPosition);
        }

        public void MouseLeave()
        {
            _behavior.CursorOverride = null;
        }

        public void MouseMove()
        {
            var mousePosition = _behavior.GetMousePostion();
            var rectangle = _behavior.ElementPosition;

            if (_resizeDirection == Direction.Undefined)
            {
                UpdateCursor(mousePosition, rectangle);
                return;
            }

            // Offsets are measured from the press, not the previous move, so each move recomputes
            // from the starting rectangle and rounding never accumulates.
            var mouseMovement = mousePosition - _mouseStartPosition;
            if (_resizeDirection == Direction.Center)
            {
                var newRect = new Rect(_startResizeRect.TopLeft + mouseMovement,
                    new Size(_startResizeRect.Width, _startResizeRect.Height));

                _behavior.ElementPosition = _screenBounds.FitInsideVirtualScreenPixels(newRect);
                return;
            }


            // Anchor is the corner opposite the grabbed zone and stays fixed while size follows
            // the mouse; Right, Bottom and BottomRight use the default TopLeft.
            Point top;
            switch (_resizeDirection)
            {
                case Direction.TopLeft:
                    top = _startResizeRect.BottomRight;
                    break;

                case Direction.Left:
                case Direction.BottomLeft:
                    top = _startResizeRect.TopRight;
                    break;

                case Direction.Top:
                case Direction.TopRight:
                    top = _startResizeRect.BottomLeft;
                    break;
                default:
                    top = _startResizeRect.TopLeft;
                    break;
            }

            double ratio = 0;
            bool useRatio = false;

            // Checked in this order, so if two ratios share the same modifier setting, 4:3 wins
            // over 1:1 and 1:1 over 16:9.
            if (_behavior.Force4X3Ratio)
            {
                ratio = 4.0 / 3.0;
                useRatio = true;
            }
            else if (_behavior.Force1X1Ratio)
            {
                ratio = 1.0;
                useRatio = true;
            }
            else if (_behavior.Force16X9Ratio)
            {
                ratio = 16.0 / 9.0;
                useRatio = true;
            }

            // Size is the distance from anchor to mouse in either direction, so dragging past the
            // anchor flips the rectangle instead of giving a negative size.
            double width = Math.Abs(top.X - mousePosition.X);
            double height = Math.Abs(top.Y - mousePosition.Y);

            // Edge drags change one dimension; the other keeps its starting value unless a ratio
            // is locked, in which case it is derived from the dragged one.
            if ((_resizeDirection == Direction.Top) || (_resizeDirection == Direction.Bottom))
            {
                width = useRatio ? height * ratio : _startResizeRect.Width;
            }
            else if ((_resizeDirection == Direction.Left) || (_resizeDirection == Direction.Right))
            {
                height = useRatio ? width / ratio : _startResizeRect.Height;
            }
            // in bottom right, bottom left, top right, or top left corners
            else if (useRatio)
            {
                // Changing the width causes havoc with the scroll bar, the scroll bar should disappear when image is fully visible, but the scroll bar width is added to our width
                // then we know 1 pixel too large and we force the scrollbar visible again.  Stop this by basing the size checks on height rather than width.
                if (Math.Abs(width / height) > ratio)
                {
                    height = width / ratio;
                }
                else
                {
                    width = height * ratio;
                }
            }

            // Before enforcing scaling limitations, ensure that the width/height of the element is contained with behavior.MinWidth/Height and behavior.MaxWidth/Height
            width = Math.Max(Math.Min(width, _behavior.MaxWidth), _behavior.MinWidth);
            height = Math.Max(Math.Min(height, _behavior.MaxHeight), _behavior.MinHeight);

            if (_behavior.EnableScalingRestriction)
            {
                // The size may need to be changed to fit greater than the minimum resolution
                // Need to ensure that this is done before checking for odd/even dimensions.
                var size = _screenBounds.EnforceScaledSizeMinimumPixels(new Size(width, height));

                height = size.Height;
                width = size.Width;
            }

            if (_behavior.SnapToEvenDimensions)
            {
                // Fix case where size is 95.999999999999996, make sure round goes up and then 95.999999999999996 + 0.499 / 2 * 2 still equal 96 so that it rounds up correctly        Bug #5367 - Ghosting of Region Capture being reproduced
                width = (Math.Round(0.499 + width / 2.0) * 2.0);
                // Adding 0.499 to the half size rounds odd sizes up: 97 gives 48.999, then 49,
                // then 98, while 96 gives 48.499, then 48, then 96.
                height = (Math.Round(0.499 + height / 2.0) * 2.0);
            }

            // Edge drags along one axis keep the starting position on the other axis.
            double left = _startResizeRect.Left;
            double top1 = _startResizeRect.Top;

            if ((_resizeDirection != Direction.Top) && (_resizeDirection != Direction.Bottom))
            {
                // Left of the anchor, the rectangle extends leftward from it, otherwise rightward;
                // using the final width keeps the anchored side exactly in place.
                left = mousePosition.X < top.X ? top.X - width : top.X;
            }

            if ((_resizeDirection != Direction.Left) && (_resizeDirection != Direction.Right))
            {
                top1 = mousePosition.Y < top.Y ? top.Y - height : top.Y;
            }

            var newRectangle = new Rect(left, top1, width, height);
            _behavior.ElementPosition = _screenBounds.FitInsideVirtualScreenPixels(newRectangle);
        }

        /// <summary>
        /// Only sets the cursor; MouseLeave is what clears it when the pointer leaves the element.
        /// </summary>
        private void UpdateCursor(Point mousePostion, Rect rectangle)
        {
            switch (GetResizeDirection(mousePostion, rectangle))
            {
                case Direction.Left:
                case Direction.Right:
                    _behavior.CursorOverride = Cursors.SizeWE;
                    break;

                case Direction.Top:
                case Direction.Bottom:
                    _behavior.CursorOverride = Cursors.SizeNS;
                    break;

                case Direction.Center:
                    _behavior.CursorOverride = Cursors.SizeAll;
                    break;

                case Direction.TopLeft:
                case Direction.BottomRight:
                    _behavior.CursorOverride = Cursors.SizeNWSE;
                    break;

                case Direction.TopRight:
                case Direction.BottomLeft:
                    _behavior.CursorOverride = Cursors.SizeNESW;
                    break;
            }
        }

        /// <summary>
        /// Sorts a point into nine zones: bands of ResizeMargin width along each edge, corners
        /// where two bands meet, and Center for the rest. The left and right bands are tested
        /// first.
        /// </summary>
        private Direction GetResizeDirection(Point absoluteMousePosition, Rect rectangle)
        {
            var mousePositionRelativeToRectangle = new Point(absoluteMousePosition.X - rectangle.Left, absoluteMousePosition.Y - rectangle.Top);

            // Capping each margin at half the size keeps the bands from overlapping: with margin
            // 15 and width 20, each side band is 10 wide and no Center column remains.
            double widthMargin = Math.Min(_behavior.ResizeMargin, rectangle.Width / 2);
            double heightMargin = Math.Min(_behavior.ResizeMargin, rectangle.Height / 2);

            if (mousePositionRelativeToRectangle.X < widthMargin)
            {
                if (mousePositionRelativeToRectangle.Y < heightMargin)
                {
                    return Direction.TopLeft;
                }
                if (mousePositionRelativeToRectangle.Y > (rectangle.Height - heightMargin))
                {
                    return Direction.BottomLeft;
                }
                return Direction.Left;
            }
            if (mousePositionRelativeToRectangle.X > (rectangle.Width - widthMargin))
            {
                if (mousePositionRelativeToRectangle.Y < heightMargin)
                {
                    return Direction.TopRight;
                }
                if (mousePositionRelativeToRectangle.Y > (rectangle.Height - heightMargin))
                {
                    return Direction.BottomRight;
                }
                return Direction.Right;
            }
            if (mousePositionRelativeToRectangle.Y < heightMargin)
            {
                return Direction.Top;
            }
            if (mousePositionRelativeToRectangle.Y > (rectangle.Height - heightMargin))
            {
                return Direction.Bottom;
            }
            return Direction.Center;
        }
    }
}
