/*
 * Bundles what a drag-related command needs: the element that captures the mouse and an untyped
 * drag payload, both fixed at construction, plus a settable host.
 */
using System.Windows;

namespace SnagitCommonDotNet.Behaviors
{
    public class DraggableElementMouseCaptureCommandParameters
    {
        public DraggableElementMouseCaptureCommandParameters(FrameworkElement mouseCaptureElement, object dragData)
        {
            MouseCaptureElement = mouseCaptureElement;
            DragData = dragData;
        }
        public FrameworkElement MouseCaptureElement { get; private set; }
        /// <summary>
        /// Untyped, so the command must cast it to whatever it expects.
        /// </summary>
        public object DragData { get; private set; }

        /// <summary>The items control the dragged element belongs to (the toolbar being customized).</summary>
        public System.Windows.Controls.ItemsControl DraggingHost { get; set; }
    }
}
