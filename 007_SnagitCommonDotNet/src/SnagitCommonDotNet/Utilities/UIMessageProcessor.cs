using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>Lets the UI thread process what is queued (layout, rendering, input) before going on.</summary>
    public static class UIMessageProcessor
    {
        /// <summary>Runs the current dispatcher until every queued item down to background priority has run.</summary>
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
