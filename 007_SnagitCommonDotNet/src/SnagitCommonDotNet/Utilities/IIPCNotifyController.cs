/*
 * Sends a notification to the capture or editor process with either a string or an int payload;
 * callers choose whether to start the target if it is not running and whether to wait until it is
 * processed.
 */
namespace SnagitCommonDotNet.Utilities
{
    public enum IPCNotifyProcess
    {
        /// <summary>
        /// Values are set explicitly, so inserting a member does not renumber the others.
        /// </summary>
        processSnagItCapture = 0,
        processSnagItEditor = 1,
    }

    public enum IPCNotifyWhich
    {
        /// <summary>
        /// These values are explicit too, so each notification keeps its number when members are
        /// added.
        /// </summary>
        ipcColorPickerReloadMyColors = 0,
        ipcGoPreviousImage = 1,
        ipcGoNextImage = 2,
        ipcChangeVfiBackgroundColor = 3,
    }

    public interface IIPCNotifyController
    {
        void SendIPCNotify(
            IPCNotifyProcess process,
            IPCNotifyWhich notify,
            string data,
            bool bStartProcessIfNotRunning,
            bool bWaitForMessageToBeProcessed = false);

        void SendIPCNotify(
            IPCNotifyProcess process,
            IPCNotifyWhich notify,
            int data,
            bool bStartProcessIfNotRunning,
            bool bWaitForMessageToBeProcessed = false);
    }
}
