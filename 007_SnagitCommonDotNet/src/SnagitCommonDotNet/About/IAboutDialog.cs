using System;

namespace SnagitCommonDotNet.About
{
    /// <summary>
    /// Interface to communicate when the IAboutDialog view model is showing an
    /// about dialog.
    /// </summary>
    public interface IAboutDialog
    {
        /// <summary>
        /// Show the about dialog with a parent handle.
        /// </summary>
        /// <param name="parentHandle">Window for the the about dialog's parent</param>
        void ShowAboutDialog(IntPtr parentHandle);
    }
}
