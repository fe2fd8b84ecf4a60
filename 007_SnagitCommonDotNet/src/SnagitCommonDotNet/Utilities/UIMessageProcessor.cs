using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>Lets the UI thread's dispatcher run what is queued (layout, rendering) before going on.</summary>
    public static class UIMessageProcessor
    {
        public static void DoEvents()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new DispatcherOperationCallback(f =>
                {
                    ((DispatcherFrame)f).Continue = false;
                    return null;
                }), frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
