/*
 * Abstracts the element a resize drag acts on, so the resize logic can read mouse position,
 * bounds, size limits, ratio-key state and options, and can capture the mouse, set the cursor and
 * report drag start and completion.
 */
using System.Windows;
using System.Windows.Input;

namespace RecorderUI.Behaviors
{
    public interface IResizeElementBehavior
    {
        Point GetMousePostion();
        void CaptureMouse();
        void ReleaseMouseCapture();

        void FireDragStarted();
        void FireDragCompleted(Rect rect);

        int MinHeight { get; }
        int MinWidth { get; }
        int MaxHeight { get; }
        int MaxWidth { get; }

        int ResizeMargin { get; }
        bool SnapToEvenDimensions { get; }
        bool IsResizing { get; set; }
        bool CanResize { get; set; }

        Rect ElementPosition { get; set; }

        Cursor CursorOverride { get; set; }

        bool Force1X1Ratio { get; }
        bool Force16X9Ratio { get; }
        bool Force4X3Ratio { get; }

        bool EnableScalingRestriction { get; }
    }
}
