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
        public object DragData { get; private set; }
    }
}
