using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>Lets the UI thread's dispatcher run what is queued.</summary>
    public static class UIMessageProcessor
    {
        /// <summary>Processes the queued dispatcher work of the current thread, down to background priority.</summary>
        public static void DoEvents()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(f =>
            {
                ((DispatcherFrame)f).Continue = false;
                return null;
            }), frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
