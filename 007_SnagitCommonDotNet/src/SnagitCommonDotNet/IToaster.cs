using System;
using System.Windows.Media.Imaging;

namespace SnagitCommonDotNet
{
    public interface IToaster
    {
        /// <summary>
        /// Show the WindowsStoreNotification windows
        /// </summary>
        /// <param name="title">title line</param>
        /// <param name="body">body lines</param>
        /// <param name="icon">icon to show</param>
        /// <param name="clipboardStr">Copy to clipboard</param>
        /// <param name="viewOutputAction">View output action</param>
        void ShowToaster(string title, string body, BitmapSource icon, string clipboardStr, Action viewOutputAction);
    }
}
