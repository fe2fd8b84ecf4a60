namespace SnagitCommonDotNet.Utilities
{
    public interface IWindowUtil
    {
        /// <summary>
        /// Attempts to determine whether any main windows are open for the invoking process.
        /// </summary>
        bool AreWindowsOpen();

        /// <summary>
        /// Checked separately from AreWindowsOpen, which only reports main windows.
        /// </summary>
        bool IsModalWindowActive();
    }

}
