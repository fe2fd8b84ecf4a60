/*
 * Reports whether any window of the current WPF application is visible and whether the UI thread
 * is inside a modal loop. Both checks run on the UI thread through UtilityMethods.CallOnUIThread,
 * and both answer false when no Application exists in the process.
 */
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>Answers the host whether this process's WPF windows are open or a modal one is running.</summary>
    internal sealed class WindowUtil : IWindowUtil
    {
        public bool AreWindowsOpen()
        {
            var application = Application.Current;
            if (application == null)
            {
                return false;
            }
            var open = false;
            // Only visible windows count, so windows that have been created but are hidden or not
            // yet shown leave the answer false.
            UtilityMethods.CallOnUIThread(() => open = application.Windows.Cast<Window>().Any(x => x.IsVisible), true);
            return open;
        }

        public bool IsModalWindowActive()
        {
            var application = Application.Current;
            if (application == null)
            {
                return false;
            }
            var modal = false;
            // ComponentDispatcher state belongs to a thread, so the UI thread must be asked, not
            // the calling thread.
            UtilityMethods.CallOnUIThread(() => modal = ComponentDispatcher.IsThreadModal, true);
            return modal;
        }
    }
}
